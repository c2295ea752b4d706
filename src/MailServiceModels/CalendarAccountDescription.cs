namespace MailServiceModels;

/// <summary>
/// Body of POST /odata/CalendarAccounts: the mailbox whose calendars the service is to read.
/// </summary>
public class CalendarAccountDescription
{
    public CalendarAccountDescription(string ownerId, string userName, string password, string provider, string type)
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
