namespace MailServiceModels;

/// <summary>
/// Body of the service's admin login (POST /api/login).
/// </summary>
public class AdminLoginRequest
{
    public AdminLoginRequest(string loginName, string password)
    {
        LoginName = loginName;
        Password = password;
    }

    public string LoginName { get; }

    public string Password { get; }
}
