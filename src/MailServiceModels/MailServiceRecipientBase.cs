/*
 * Recipient holding an optional email address; the DTO subclass adds nothing.
 */
namespace MailServiceModels;

public class MailServiceRecipientBase
{
    public MailServiceEmailAddressBase? EmailAddress { get; set; }
}

public class MailServiceRecipientDTO : MailServiceRecipientBase
{
}
