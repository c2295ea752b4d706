namespace DorlaBex.Shared.Models.MailService;

using System.Diagnostics;
using PDMExplorer.OutlookClasses;

/// <summary>
/// Specifies the <see cref="MailResultObject"/> class.
/// </summary>
[DebuggerDisplay("Success (wether the operation was successful or not) = {Succcess}, List of emails = { mailDataForView}")]
public class MailResultObject
{
    /// <summary>
    /// Success bool.
    /// </summary>
    /// <value>Bool that tells if the creation of the email / writing the  email failed or not.</value>
    public bool Success { get; set; } = false;

    /// <summary>
    /// List of <see cref="MailDataForView"/>.
    /// </summary>
    /// <value>The List of mails fetched.</value>
	public List<MailDataForView>? mailDataForView { get; set; }
}
