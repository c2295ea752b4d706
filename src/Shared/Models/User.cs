using System.Text.Json.Serialization;

namespace DorlaBex.Shared.Models
{
    /// <summary>
    /// The signed-in user: the PDM API's login reply (PDM) under the names the app reads.
    /// </summary>
    public class User : PDM
    {
        [JsonIgnore] public int Id => userId;
        [JsonIgnore] public string FirstName => userFirstNames?.ToString();
        [JsonIgnore] public string LastName => userSurName?.ToString();
        [JsonIgnore] public string Username => loginname;
        [JsonIgnore] public string Token => token;
    }
}
