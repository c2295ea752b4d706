namespace MailServiceModels;

/// <summary>
/// Body of POST /odata/MailAccounts: the mailbox the service is to read for the owner.
/// </summary>
public class MailAccountDescription
{
    public MailAccountDescription(string ownerId, string userName, string password, string provider, string type)
    {
        OwnerId = ownerId;
        UserName = userName;
        Password = password;
        Provider = provider;
        Type = type;
    }

    public string OwnerId { get; }

    public string UserName { get; }

    public string Password { get; }

    public string Provider { get; }

    public string Type { get; }
}
