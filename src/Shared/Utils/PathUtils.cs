namespace DorlaBex.Shared.Utils;

public static class PathUtils
{
    /// <summary>
    /// Joins two route segments with exactly one slash, e.g. "Projects" and "{addPath?}" give
    /// "Projects/{addPath?}".
    /// </summary>
    public static string CombinePath(string path1, string path2)
    {
        return path1.TrimEnd('/') + "/" + path2.TrimStart('/');
    }
}
