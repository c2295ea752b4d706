/*
 * Email fields shared by transfer objects: account, conversation and folder IDs, subject, plain
 * and HTML bodies, flags, sender, timestamps and categories.
 */
namespace MailServiceModels;

public class MailServiceEMailBase
{
    public string AccountId { get; set; }

    public string ConversationId { get; set; }

    public string ParentFolderId { get; set; }

    public string Subject { get; set; }

    /// <summary>
    /// Its length counts toward MailServiceEMailDTO.Size, and a null body counts as zero.
    /// </summary>
    public string Body { get; set; }

    public string BodyPreview { get; set; }

    public string HtmlBody { get; set; }

    /// <summary>
    /// These nullable flags let null stand apart from false.
    /// </summary>
    public bool? IsRead { get; set; }

    public bool? IsDraft { get; set; }

    public bool? HasAttachments { get; set; }

    public bool? IsDeliveryReceiptRequested { get; set; }

    public bool? IsReadReceiptRequested { get; set; }

    public MailServiceRecipientBase From { get; set; }

    public MailServiceRecipientBase Sender { get; set; }

    public DateTimeOffset? SentDateTime { get; set; }

    public DateTimeOffset? ReceivedDateTime { get; set; }

    public List<string> Categories { get; set; }

    /// <summary>
    /// Starts false and, unlike the nullable flags, always holds a value.
    /// </summary>
    public bool CategoriesResolved { get; set; } = false;
}
