namespace MailServiceModels
{
    /// <summary>
    /// Wraps an optional email address. The DTO subtype adds nothing.
    /// </summary>
    public class MailServiceRecipientBase
    {
        public MailServiceModels.MailServiceEmailAddressBase? EmailAddress { get; set; }
    }
}

namespace MailServiceModels.DTO
{
    public class MailServiceRecipientDTO : MailServiceRecipientBase
    {
    }
}
