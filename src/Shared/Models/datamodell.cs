/*
 * Data shapes for a project tree. A Project node carries a list of Filesjson entries, each
 * Filesjson lists File objects, and each File holds a Ccfile record, a file node and a
 * LinkPayload. Several members are typed object, so these classes do not fix their content and
 * callers must cast them. Project also carries the MenuItems for its node. The two Simple entry
 * classes at the end have the same three members: a created date, an id string and a modify date.
 */
namespace DorlaBex.Shared.Models;

public class Ccfile
{
    /// <summary>
    /// ccnode, contenthash and contenthashid are typed object, so any value can be stored in them.
    /// </summary>
    public object ccnode { get; set; }
    public long ccroot { get; set; }
    public string sfname { get; set; }
    public int sfsize { get; set; }
    public string wfname { get; set; }
    public int wfsize { get; set; }
    public int filerole { get; set; }
    public int ccfiletype { get; set; }
    public int cchistoryid { get; set; }
    public object contenthash { get; set; }
    public int filerelease { get; set; }
    public string driveletters { get; set; }
    public int previewpages { get; set; }
    public string transfermode { get; set; }
    public object contenthashid { get; set; }
}

public class File
{
    public Ccfile ccfile { get; set; }
    public object fileNode { get; set; }
    public LinkPayload linkPayload { get; set; }
}

public class LinkPayload
{
    public string linkFileName { get; set; }
}

public class Filesjson
{
    public int asof { get; set; }
    /// <summary>
    /// files has no initializer and stays null until assigned.
    /// </summary>
    public List< File> files { get; set; }
}

public class Project
{
    public int nodepos { get; set; }
    public string parentkey { get; set; }
    public string singlekey { get; set; }
    /// <summary>
    /// Kept next to parentkey as a separate string, so both have to be filled where each is read.
    /// </summary>
    public string parentkeyForDevExpress { get; set; }
    public string nodename { get; set; }
    public string longnodenameHTML { get; set; }
    public string filetypename { get; set; }
    public int filetypeid { get; set; }
    public string ccnodetypename { get; set; }
    public int ccnodetypeid { get; set; }
    public string typestring { get; set; }
    public string filerolename { get; set; }
    public int fileroleid { get; set; }
    public long nodeid { get; set; }
    public int nodetype { get; set; }
    public object nparent { get; set; }
    public int nlevel { get; set; }
    public int filerelease { get; set; }
    public string wfname { get; set; }
    /// <summary>
    /// files holds a plain string, while filesjson below holds the structured file lists.
    /// </summary>
    public string files { get; set; }
    public string icon { get; set; }

    public List<Filesjson> filesjson { get; set; }

    /// <summary>
    /// MenuItems has no initializer and is null until assigned, so callers must check it before
    /// iterating.
    /// </summary>
    public List<MenuItem> MenuItems { get; set; }

}

public class SimpleSpecialProjectListEntry
{
    public DateTime CreatedDate { get; set; }
    public string IdString { get; set; }
    public DateTime ModifyDate { get; set; }
}

/// <summary>
/// Same members as SimpleSpecialProjectListEntry, but the two are distinct types and cannot be used
/// in place of each other.
/// </summary>
public class SimpleSpecialProjectDictionaryEntry
{
    public DateTime CreatedDate { get; set; }
    public string IdString { get; set; }
    public DateTime ModifyDate { get; set; }
}
