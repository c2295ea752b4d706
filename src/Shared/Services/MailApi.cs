/*
 * Talks to a mail and calendar REST service through static methods that share one session held in
 * static fields. WebApiLoginRestSharp stores the token and id from the /api/login reply,
 * WebApiAccountCreation stores the id of the created account, and the calendar, folder and mail
 * queries send the token as a header and both ids as query parameters, so login and account
 * creation must run first. Because the fields are static, all callers in the process share and
 * overwrite the same session. Each query parses the JSON reply into either an error text or the
 * list held in its "value" array.
 */
using RestSharp;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using MailServiceModels;
using MailServiceModels.DTO;
using Microsoft.Extensions.Configuration;
using Microsoft.Graph.Models;
using DorlaBex.Shared.Enums;
namespace DorlaBex.Shared.Services
{
    public  class MailApi
    {
        /// <summary>
        /// Token from the last successful login, sent as the token header on account creation and
        /// every query; a later login replaces it for all callers.
        /// </summary>
        private static string adminToken = "";
        /// <summary>
        /// Id from the login reply; it prefixes the owner id of new accounts and is sent as the
        /// userId query parameter.
        /// </summary>
        private static string adminId = "";
        /// <summary>
        /// Id of the most recently created account, sent as the accountId query parameter, so
        /// queries address whichever account was created last.
        /// </summary>
        private static string userId = "";
        /// <summary>
        /// Configuration handed to the private constructor; it is kept in a static field, so each
        /// construction replaces it for the whole class.
        /// </summary>
        private static IConfiguration? _localConfiguration;
        /// <summary>
        /// Private, so instances can only be created from inside this class.
        /// </summary>
        private MailApi(IConfiguration config)
        {
            _localConfiguration = config;
        }

        /// <summary>
        /// Posts a login and, on a parseable reply with both Token and Id, stores them in the
        /// shared fields and returns true. RestSharp's ExecuteAsync reports HTTP failures in the
        /// response instead of throwing, so a non-JSON error body or a reply lacking Token or Id
        /// surfaces as an exception from the parse or GetProperty, which is logged and yields
        /// false. If Token exists but Id does not, the token is already replaced when the lookup
        /// fails.
        /// </summary>
        public static async Task<bool> WebApiLoginRestSharp(string user, string password, string url)
        {
            var retValue = false;
            var client = new RestClient(url);
            var adminLoginRequest = new RestRequest("/api/login", Method.Post);
            adminLoginRequest.AddHeader("Content-Type", "application/json");
            AdminLoginRequest oAdminLoginRequest = new AdminLoginRequest("admin", "<ADMIN_PASSWORD>");
            adminLoginRequest.AddJsonBody(oAdminLoginRequest);

            
            try
            {
                var adminLoginResponse = await client.ExecuteAsync(adminLoginRequest);
                
                // A missing body counts as a failed login and leaves the shared fields unchanged.
                if (adminLoginResponse.Content == null)
                {
                    retValue = false;
                }
                else
                {
                    var loginResult = JsonDocument.Parse(adminLoginResponse.Content);

                    adminToken = loginResult.RootElement.GetProperty("Token").GetString();
                    adminId = loginResult.RootElement.GetProperty("Id").GetString();

                    retValue = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return retValue;
        }
        /// <summary>
        /// Unlike the login, this method has no try/catch, so network or parse failures reach the
        /// caller as exceptions. A reply without "Id" (the service's error reply) gives false and
        /// the service's error text.
        /// </summary>
        public static async Task<(bool, string)> WebApiAccountCreation(string user, string password, string url, EApiAccountType accountType)
        {
            var client = new RestClient(url);
            // Maps the account type to its collection; any other value gets an empty segment here,
            // but the switch below throws before a request is sent.
            string partUrl = accountType switch
            {
                EApiAccountType.Mail => "/MailAccounts",
                EApiAccountType.Calendar => "/CalendarAccounts",
                _ => ""
            };
            var createUserRequest = new RestRequest($"/odata{partUrl}", Method.Post);
            createUserRequest.AddHeader("Content-Type", "application/json");
            // Sends the token stored by the login; a null token is sent as an empty header value.
            createUserRequest.AddHeader("token",adminToken??string.Empty);
            switch (accountType)
            {
                case EApiAccountType.Mail:
                    // The owner id is the admin id with a fixed suffix, for example admin id 7
                    // gives "7;UNASSIGNED_ID".
                    MailAccountDescription oMailAccount = new MailAccountDescription(adminId + ";UNASSIGNED_ID",user,password,"Graph","Graph");
                    createUserRequest.AddJsonBody(oMailAccount);
                    break;
                case EApiAccountType.Calendar:
                    CalendarAccountDescription oCalendarAccount = new CalendarAccountDescription(adminId + ";UNASSIGNED_ID", user, password, "Graph", "Graph");
                    createUserRequest.AddJsonBody(oCalendarAccount);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(accountType), accountType, null);
            }
            var createUserResponse = await client.ExecuteAsync(createUserRequest);
            var retValue = false;
            string errorMessage = "";
            if (createUserResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                var loginResult = JsonDocument.Parse(createUserResponse.Content);
                // A reply with Id counts as success, and its value becomes the account id used by
                // all later queries, replacing any earlier one.
                if (loginResult.RootElement.TryGetProperty("Id", out JsonElement jsonId))
                {
                    userId = jsonId.GetString();
                    retValue = true;
                }
                else if (loginResult.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    // Code and message are read with GetProperty, so an error object missing
                    // either throws; JsonElement's ToString gives a string value without quotes,
                    // so code "400" and message "Bad" give "Fehler: 400 - Bad". A reply with
                    // neither Id nor error returns false with an empty message.
                    errorMessage = $"Fehler: {jsonError.GetProperty("code")} - {jsonError.GetProperty("message")}";
                }
            }
            return (retValue, errorMessage);
        }
        /// <summary>
        /// Queries /odata/CalendarEvents for the stored ids, optionally naming one calendar. Only
        /// the deserialization is guarded: a network failure, a non-JSON body or a reply without
        /// "value" throws to the caller, while a list that does not fit CalendarEventDTO is logged
        /// and gives false with the empty initial list.
        /// </summary>
        public static async Task<(bool, List<CalendarEventDTO>, string)> WebApiGetAppointmentsRange(string user, string password, DateTime startDate, DateTime endDate, string url, Microsoft.Graph.Models.Calendar? calendar = null)
        {
            List<CalendarEventDTO> calendarEvents = new List<CalendarEventDTO>();
            string errorMessage = "";
            var client = new RestClient(url);
            // The K specifier follows DateTime.Kind: a UTC value ends in Z, a local one in its
            // offset such as +01:00, and an unspecified one gets no suffix, so the filter compares
            // whatever time the caller passed.
            var start = startDate.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK");
            var end = endDate.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK");
            var getCalendarsRequest = new RestRequest("/odata/CalendarEvents", Method.Get);
            getCalendarsRequest.AddHeader("token", adminToken ?? string.Empty);
            getCalendarsRequest.AddParameter("accountId", userId, true);
            getCalendarsRequest.AddParameter("userId", adminId, true);
            // The calendar is optional; when it is given, its Id is sent as calendarId.
            getCalendarsRequest.AddParameter("calendarId",calendar?.Id, true);
            getCalendarsRequest.AddParameter("$count", "true", true);
            // The filter keeps every event that overlaps the range, including those that cross
            // either boundary.
            getCalendarsRequest.AddParameter("$filter", $"End/DateTime gt '{start}' and Start/DateTime lt '{end}'", true);
            // The filter's comparisons are strict, so an event ending exactly at the range start
            // or starting exactly at its end is excluded.
            var getCalendarsResponse = await client.ExecuteAsync(getCalendarsRequest);
            var retValue = false;
            if (getCalendarsResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                // A reply with an "error" object wins over any data; code and message are each
                // added only if present, so an error with only message "x" gives "Fehler: x".
                // GetString throws if either is neither a JSON string nor null.
                var jsonDocument = JsonDocument.Parse(getCalendarsResponse.Content);
                // if error 
                if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    errorMessage = "Fehler: ";
                    if (jsonError.TryGetProperty("code", out JsonElement jsonCode))
                    {
                        errorMessage += jsonCode.GetString() + " - ";
                    }
                    if (jsonError.TryGetProperty("message", out JsonElement jsonMessage))
                    {
                        errorMessage += jsonMessage.GetString();
                    }
                    retValue = false;
                }
                else
                {
                    // GetProperty throws when value is missing; a JSON null value deserializes to
                    // a null list that is still returned with true.
                    var jsonCalendars = jsonDocument.RootElement.GetProperty("value");
                    try
                    {
                        calendarEvents = System.Text.Json.JsonSerializer.Deserialize<List<CalendarEventDTO>>(jsonCalendars.ToString());

                        retValue = true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        retValue = false;
                    }

                }
            }
            return (retValue, calendarEvents, errorMessage);
        }
        /// <summary>
        /// Same request and reply handling as the event query, but the value lookup sits inside the
        /// try, so a reply without value is logged and gives false instead of throwing; the raw
        /// value array is also written to the console.
        /// </summary>
        public static async Task<(bool, List<CalendarModel>, string)> WebApiGetCalendars(string user, string password, string url)
        {
            List<CalendarModel> calendars = new List<CalendarModel>();
            string errorMessage = "";
            var client = new RestClient(url);
            var getCalendarsRequest = new RestRequest("/odata/Calendars", Method.Get);
            getCalendarsRequest.AddHeader("token", adminToken ?? string.Empty);
            getCalendarsRequest.AddParameter("accountId", userId, true);
            getCalendarsRequest.AddParameter("userId", adminId, true);
            var getCalendarsResponse = await client.ExecuteAsync(getCalendarsRequest);
            var retValue = false;
            if (getCalendarsResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                var jsonDocument = JsonDocument.Parse(getCalendarsResponse.Content);
                // if error 
                if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    errorMessage = "Fehler: ";
                    if (jsonError.TryGetProperty("code", out JsonElement jsonCode))
                    {
                        errorMessage += jsonCode.GetString() + " - ";
                    }
                    if (jsonError.TryGetProperty("message", out JsonElement jsonMessage))
                    {
                        errorMessage += jsonMessage.GetString();
                    }
                    retValue = false;
                }
                else
                {
                    try
                    {
                        var jsonCalendars = jsonDocument.RootElement.GetProperty("value");
                        Console.WriteLine(jsonCalendars.ToString());
                        calendars = System.Text.Json.JsonSerializer.Deserialize<List<CalendarModel>>(jsonCalendars.ToString());

                        retValue = true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        retValue = false;
                    }

                }
            }
            return (retValue, calendars, errorMessage);
        }

        /// <summary>
        /// Requests the folders of the stored account with recursive=true. Unlike the calendar
        /// queries, deserialization is unguarded, so a value array that does not fit
        /// MailServiceFolderBase throws to the caller instead of returning false.
        /// </summary>
        public static async Task<(bool, List<MailServiceFolderBase>, string)> WebApiGetFolders(string user, string password, string url)
        {
            List<MailServiceFolderBase> folders = new List<MailServiceFolderBase>();
            string errorMessage = "";
            var client = new RestClient(url);
            var getFoldersRequest = new RestRequest("/odata/Folders", Method.Get);
            getFoldersRequest.AddHeader("token", adminToken ?? string.Empty);
            getFoldersRequest.AddParameter("accountId", userId, true);
            getFoldersRequest.AddParameter("userId", adminId, true);
            getFoldersRequest.AddParameter("$count", "true", true);
            getFoldersRequest.AddParameter("recursive", "true", true);
            var getFoldersResponse = await client.ExecuteAsync(getFoldersRequest);
            var retValue = false;
            if (getFoldersResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                var jsonDocument = JsonDocument.Parse(getFoldersResponse.Content);
                // if error 
                if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    errorMessage = "Fehler: ";
                    if (jsonError.TryGetProperty("code", out JsonElement jsonCode))
                    {
                        errorMessage += jsonCode.GetString() + " - ";
                    }
                    if (jsonError.TryGetProperty("message", out JsonElement jsonMessage))
                    {
                        errorMessage += jsonMessage.GetString();
                    }
                    retValue = false;
                }
                else
                {
                    var jsonFolders = jsonDocument.RootElement.GetProperty("value");
                    folders = JsonSerializer.Deserialize<List<MailServiceFolderBase>>(jsonFolders.ToString());

                    retValue = true;
                }
            }
            return (retValue, folders, errorMessage);
        }
        /// <summary>
        /// Like WebApiGetMails, but adds parentFolder so the request names one folder; it takes no
        /// credentials and relies only on the stored session fields.
        /// </summary>
        public static async Task<(bool, List<MailServiceEMailDTO>, string)> WebApiGetFolderMails(string folderId, string url)
        {
            List<MailServiceEMailDTO> mails = new List<MailServiceEMailDTO>();
            string errorMessage = "";
            var client = new RestClient(url);
            var getMailsRequest = new RestRequest("/odata/Mails", Method.Get);
            getMailsRequest.AddHeader("token", adminToken ?? string.Empty);
            getMailsRequest.AddParameter("accountId", userId, true);
            getMailsRequest.AddParameter("userId", adminId, true);
            getMailsRequest.AddParameter("parentFolder", folderId, true);
            var getMailsResponse = await client.ExecuteAsync(getMailsRequest);
            var retValue = false;
            if (getMailsResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                var jsonDocument = JsonDocument.Parse(getMailsResponse.Content);
                // if error 
                if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    errorMessage = "Fehler: ";
                    if (jsonError.TryGetProperty("code", out JsonElement jsonCode))
                    {
                        errorMessage += jsonCode.GetString() + " - ";
                    }
                    if (jsonError.TryGetProperty("message", out JsonElement jsonMessage))
                    {
                        errorMessage += jsonMessage.GetString();
                    }
                    retValue = false;
                }
                else
                {
                    var xxxmails = jsonDocument.RootElement.GetProperty("value");
                    mails = JsonSerializer.Deserialize<List<MailServiceEMailDTO>>(xxxmails.ToString());
                    
                    retValue = true;
                }
            }
            return (retValue, mails, errorMessage);
        }
        /// <summary>
        /// Requests mails of the stored account without a folder parameter; error and value
        /// handling match the folder query, with deserialization failures thrown to the caller.
        /// </summary>
        public static async Task<(bool, List<MailServiceEMailDTO>, string)> WebApiGetMails(string user, string password, string url)
        {
            List<MailServiceEMailDTO> mails = new List<MailServiceEMailDTO>();
            string errorMessage = "";
            var client = new RestClient(url);
            var getMailsRequest = new RestRequest("/odata/Mails", Method.Get);
            getMailsRequest.AddHeader("token", adminToken ?? string.Empty);
            getMailsRequest.AddParameter("accountId", userId, true);
            getMailsRequest.AddParameter("userId", adminId, true);
            var getMailsResponse = await client.ExecuteAsync(getMailsRequest);
            var retValue = false;
            if (getMailsResponse.Content == null)
            {
                retValue = false;
            }
            else
            {
                var jsonDocument = JsonDocument.Parse(getMailsResponse.Content);
                // if error 
                if (jsonDocument.RootElement.TryGetProperty("error", out JsonElement jsonError))
                {
                    errorMessage = "Fehler: ";
                    if (jsonError.TryGetProperty("code", out JsonElement jsonCode))
                    {
                        errorMessage += jsonCode.GetString() + " - ";
                    }
                    if (jsonError.TryGetProperty("message", out JsonElement jsonMessage))
                    {
                        errorMessage += jsonMessage.GetString();
                    }
                    retValue = false;
                }
                else
                {
                    var xxxmails = jsonDocument.RootElement.GetProperty("value");
                    mails = JsonSerializer.Deserialize<List<MailServiceEMailDTO>>(xxxmails.ToString());

                    retValue = true;
                }

            }
            return (retValue, mails, errorMessage);
        }
        
        /// <summary>
        /// Always returns false; the response is read but never used, and the body carries the
        /// given user and password.
        /// </summary>
        public static async Task<bool> WebApiLoginHttp(string user, string password, string url)
        {
            // Plain concatenation, so a base url ending in a slash produces a double slash before
            // api/login; the client below is disposed when the method returns.
            string loginurl = $"{url}" + "/api/login";
            using HttpClient httpClient = new HttpClient();
            var postRequest = new HttpRequestMessage(HttpMethod.Post, loginurl);

            // System.Text.Json keeps the anonymous type's property names, so the body fields are
            // named loginName and password exactly as spelled.
            postRequest.Content = new StringContent(JsonSerializer.Serialize(new { loginName = user, password = password }), Encoding.UTF8, "application/json");
            // Send and read failures are logged rather than thrown, and the shared session fields
            // are never touched here.
            try
            {
                HttpResponseMessage oResponseMessage = await httpClient.SendAsync(postRequest);
                string sResponseMessage = await oResponseMessage.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return false;
        }
    }
}
