/*
 * Email transfer object adding IDs, attachment and recipient lists to the shared email fields, and
 * computing a combined size.
 */
namespace MailServiceModels.DTO;

public class MailServiceEMailDTO : MailServiceEMailBase
{
    public string DatabaseId { get; set; }

    public string Id { get; set; }

    public List<MailServiceAttachmentDTO> Attachments { get; set; }

    public List<MailServiceRecipientDTO> ToRecipients { get; set; }

    public List<MailServiceRecipientDTO> CcRecipients { get; set; }

    public List<MailServiceRecipientDTO> BccRecipients { get; set; }

    public List<MailServiceRecipientDTO> ReplyTo { get; set; }

    /// <summary>
    /// Body length plus each attachment's Size, with a null body, list, attachment or size counting
    /// as 0; e.g. a 200-character body with attachment sizes 1000 and null gives 1200.
    /// </summary>
    public int Size
    {
        get
        {
            var totalSize = Body?.Length ?? 0;
            if (Attachments != null)
            {
                foreach (var attachment in Attachments)
                {
                    totalSize += attachment?.Size ?? 0;
                }
            }
            return totalSize;
        }
    }
}
