/*
 * Attachment transfer object adding database and record IDs and raw content to the shared
 * attachment fields.
 */
namespace MailServiceModels.DTO;

public class MailServiceAttachmentDTO : MailServiceAttachmentBase
{
    public string DatabaseId { get; set; }

    public string Id { get; set; }

    public byte[] ContentBytes { get; set; }

    public byte[] ContentBytesSerialized
    {
        // Content is serialized only while ChunkIDs is null.
        get => ChunkIDs == null ? ContentBytes : null;
        set => ContentBytes = value;
    }
}
