// Stand-in for the mail/calendar service: its login, accounts, folders, mails, calendars and events.
namespace PdmServer;

public static class MailEndpoints
{
    public static void Map(WebApplication app, Store store)
    {
    }
}
