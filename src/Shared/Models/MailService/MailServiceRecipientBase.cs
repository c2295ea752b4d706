namespace DorlaBex.Shared.Models.MailService;

/// <summary>
/// Wraps an optional email address. The DTO subtype adds nothing.
/// </summary>
public class MailServiceRecipientBase
{
    public MailServiceModels.MailServiceEmailAddressBase? EmailAddress { get; set; }
}

public class MailServiceRecipientDTO : MailServiceRecipientBase
{
}
