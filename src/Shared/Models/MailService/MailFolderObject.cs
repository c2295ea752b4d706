using System.Diagnostics;
using PDMExplorer.OutlookClasses;

namespace DorlaBex.Shared.Models.MailService;

/// <summary>
/// Specifies the <see cref="MailFolderObject"/> class.
/// </summary>
[DebuggerDisplay("Success (wether the operation was successful or not) = {Succcess}, List of emails = { mailDataForView}")]
public class MailFolderObject
{
    /// <summary>
    /// Success bool.
    /// </summary>
    /// <value>Bool that tells if the operation failed or not.</value>
    public bool Success { get; set; } = false;

    /// <summary>
    /// OutlookMailFolder.
    /// </summary>
    /// <value>OutlookMailFolder data.</value>
	public List<OutlookMailFolder> ?outlookMailFolder { get; set; }

    /// <summary>
    /// The Mail folders in a Treeview
    /// </summary>
    /// <value>OutlookMailFolder data.</value>
	public List<MailFolderHierarchical> ?outlookMailFolderHieracical { get; set; }
}
