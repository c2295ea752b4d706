/*
 * Attachment fields shared by transfer objects, keyed on owner and account, with an optional list
 * of chunk IDs.
 */
using System.ComponentModel.DataAnnotations;

namespace MailServiceModels;

public class MailServiceAttachmentBase
{
    /// <summary>
    /// 10 * 1024 * 1024 equals 10,485,760.
    /// </summary>
    public const int ChunkSize = 10 * 1024 * 1024;

    /// <summary>
    /// Together with AccountID this forms a composite key.
    /// </summary>
    [Key]
    public string OwnerID { get; set; }

    [Key]
    public string AccountID { get; set; }

    public string ContentType { get; set; }

    public DateTimeOffset? LastModifiedDateTime { get; set; }

    public string Name { get; set; }

    public int? Size { get; set; }

    public bool? IsInline { get; set; }

    public List<string> ChunkIDs { get; set; } = null;
}
