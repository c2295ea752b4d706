/*
 * Outlook attachment view model pairing display strings with the Microsoft Graph attachment.
 */
using Microsoft.Graph.Models;

namespace PDMExplorer.OutlookClasses;

public class MailAttachment
{
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string FileName { get; set; } = "";

    public string DisplaySize { get; set; }

    public string FileExtension { get; set; }

    public Attachment GraphAttachment { get; set; }
}
