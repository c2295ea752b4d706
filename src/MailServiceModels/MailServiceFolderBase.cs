namespace MailServiceModels;

/// <summary>
/// A mail folder as the service lists it: flat, each folder naming its parent by Id.
/// </summary>
public class MailServiceFolderBase
{
    public string Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Null or empty for a top-level folder.
    /// </summary>
    public string ParentId { get; set; }
}
