namespace MailServiceModels;

/// <summary>
/// Body of POST /odata/CalendarAccounts: the mailbox whose calendars the service is to read (the same
/// description as a mail account).
/// </summary>
public class CalendarAccountDescription(string ownerId, string userName, string password, string provider, string type)
    : MailAccountDescription(ownerId, userName, password, provider, type)
{
}
