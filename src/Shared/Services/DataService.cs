/*
 * Fetches data for the signed-in user from one web server with GET requests, each to SWebServerUrl
 * plus an endpoint and each carrying User.Token in a token header; when User is null, every method
 * returns an empty or default result without sending anything. The static properties are shared
 * state set elsewhere: SelectedProject picks the address endpoint, and AlertService and
 * NavigationManager let GetDataFromWebApiWithParams report errors and redirect. Responses are read
 * with Newtonsoft JSON. Parameters travel as headers, as a query string, or as a parenthesized key
 * list, depending on the method.
 */
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Utils;
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;

namespace DorlaBex.Shared.Services
{

    public class DataService
    {
        /// <summary>
        /// Every request URL starts with this base; the fixed paths used here begin with '/' and
        /// are appended to it directly.
        /// </summary>
        public static string SWebServerUrl = "https://api.pdmserver.example";

        /// <summary>
        /// Gate for every fetch in this class: when null no request is sent, otherwise its Token is
        /// put in the token header.
        /// </summary>
        public static Models.User? User { get; set; }
        /// <summary>
        /// When set, both address methods switch to the per-project endpoint and require its
        /// idstring.
        /// </summary>
        public static Models.SearchText? SelectedProject { get; set; }
        /// <summary>
        /// This and AlertService are used only by GetDataFromWebApiWithParams; the null-conditional
        /// calls there make both optional.
        /// </summary>
        public static NavigationManager? NavigationManager { get; set; }
        public static IAlertService? AlertService { get; set; }

        public static bool Render = true;


        /// <summary>
        /// Returns the search-text list from /project/searchtext, or an empty list when User is
        /// null.
        /// </summary>
        public static async Task<List<Models.SearchText>> GetSearchText()
        {
            // The 10 ms delay runs even when User is null, so the returned task never completes
            // synchronously.
            await Task.Delay(10);
            if (User != null)
                using (var httpClient = new HttpClient())
                {
                    string sUrl = SWebServerUrl + "/project/searchtext";
                    var postRequest = new HttpRequestMessage(HttpMethod.Get, sUrl);
                    postRequest.Headers.Add("token", User.Token);

                    var oResponse = await httpClient.SendAsync(postRequest);
                    string sResponse = await oResponse.Content.ReadAsStringAsync();

                    // The whole body is read as a JSON array of SearchText.
                    List<Models.SearchText> lProjectRoot = JsonConvert.DeserializeObject<List<Models.SearchText>>(sResponse);
                    return lProjectRoot;
                }
            else
            {
                List<Models.SearchText> lProjectRoot = new List<Models.SearchText>();
                return lProjectRoot;
            }
        }

        /// <summary>
        /// Loads all project nodes under the root given by ccrootid, or an empty list when User is
        /// null.
        /// </summary>
        public static async Task<List<Models.Project>> GetProject(int ccrootid)
        {
            await Task.Delay(10);
            if (User != null)
                using (var httpClient = new HttpClient())
                {
                    string sUrl = SWebServerUrl + "/project/allnodesforccrootneo";
                    var postRequest = new HttpRequestMessage(HttpMethod.Get, sUrl);
                    postRequest.Headers.Add("token", User.Token);
                    // The root id travels as text in a ccroot header, e.g. 42 is sent as "42".
                    postRequest.Headers.Add("ccroot", ccrootid.ToString());


                    var oResponse = await httpClient.SendAsync(postRequest);
                    string sResponse = await oResponse.Content.ReadAsStringAsync();

                    List<Models.Project> lProject = JsonConvert.DeserializeObject<List<Models.Project>>(sResponse);
                    return lProject;
                }
            else
            {
                List<Models.Project> lProject = new List<Models.Project>();
                return lProject;
            }
        }

        /// <summary>
        /// Get adresses with CancellationToken because Autocomplete may cancel request
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>

        public static async Task<ObservableCollection<ProjectAdress>> GetAdressesCt(CancellationToken ct)
        {
            // Starts empty, so an empty collection is returned when User is null or when the
            // request ends in one of the caught exceptions before the assignment below.
            ObservableCollection<ProjectAdress> lAddress = new ObservableCollection<ProjectAdress>();
            if (User != null)
                using (var httpClient = new HttpClient())
                {
                    string? sResponse = "";
                    var getRequest = new HttpRequestMessage();


                    getRequest.Method = HttpMethod.Get;
                    getRequest.Headers.Add("token", DataService.User.Token);
                    // No selected project means all addresses; a selected project means the
                    // per-project endpoint plus a projectid header taken from idstring.
                    if (DataService.SelectedProject == null)
                    {

                        getRequest.RequestUri = new Uri(DataService.SWebServerUrl + "/project/addresses");
                    }
                    else
                    {
                        getRequest.RequestUri = new Uri(DataService.SWebServerUrl + "/project/ProjectAdresses");
                        if (DataService.SelectedProject.idstring != null)
                        {
                            getRequest.Headers.Add("projectid", DataService.SelectedProject.idstring);
                        }
                        else
                        {
                            // A selected project without idstring is logged and thrown before any
                            // request and outside the try, so the caller receives this exception.
                            Logger.Info("Something has gone wrong - no project id although a project is selected!");
                            throw new Exception("Something has gone wrong - no project id although a project is selected");
                        }
                    }
                    try
                    {
                        var oResponse = await httpClient.SendAsync(getRequest);

                        // The cancellation token is handed to the body read only.
                        sResponse = await oResponse.Content.ReadAsStringAsync(ct);
                        // Math.Min keeps Substring in range: a 100-character body logs its first
                        // 35 characters, a 10-character body logs all 10.
                        if (sResponse != null) Logger.Info("GetAdressesCt Result: >>" + sResponse.Substring(0, Math.Min(sResponse.Length, 35)) + "<<");

                        lAddress = JsonConvert.DeserializeObject<ObservableCollection<ProjectAdress>>(sResponse);
                    }
                    catch (JsonException ex)
                    {
                        // On malformed JSON the full body is logged and the empty collection stays
                        // the result.
                        Logger.Info("Error deserializing JSON: " + ex.Message + "s_Response: >>>" + sResponse.ToString() + "<<<");
                    }
                    catch (TaskCanceledException ex)
                    {
                        // A cancelled request, as the autocomplete caller may cause, is logged and
                        // the empty collection is returned.
                        Logger.Info("TaskCanceledException PGPGPG: " + ex.Message);
                    }
                }

            return lAddress;
        }

        /// <summary>
        /// Same endpoint choice and projectid rule as GetAdressesCt, without a cancellation token
        /// and returning a List; a JsonException leaves the empty list.
        /// </summary>
        public static async Task<List<ProjectAdress>> GetAdresses()
        {
            List<ProjectAdress> lAddress = new List<ProjectAdress>();
            if (User != null)
                using (var httpClient = new HttpClient())
                {
                    var getRequest = new HttpRequestMessage();


                    getRequest.Method = HttpMethod.Get;
                    getRequest.Headers.Add("token", User.Token);
                    if (SelectedProject == null)
                    {
                        getRequest.RequestUri = new Uri(SWebServerUrl + "/project/addresses");
                    }
                    else
                    {
                        getRequest.RequestUri = new Uri(SWebServerUrl + "/project/ProjectAdresses");
                        if (SelectedProject.idstring != null)
                        {
                            getRequest.Headers.Add("projectid", SelectedProject.idstring);
                        }
                        else
                        {
                            Logger.Info("Something has gone wrong - no project id although a project is selected!");
                            // Thrown outside the try, so it reaches the caller.
                            throw new Exception("Something has gone wrong - no project id although a project is selected");
                        }
                    }
                    try
                    {
                        var oResponse = await httpClient.SendAsync(getRequest);

                        string? sResponse = await oResponse.Content.ReadAsStringAsync();
                        if (sResponse != null) Logger.Info("Result: >>" + sResponse.Substring(0, Math.Min(sResponse.Length, 35)) + "<<");

                        lAddress = JsonConvert.DeserializeObject<List<ProjectAdress>>(sResponse);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Info("Error deserializing JSON: " + ex.Message);
                    }

                }

            return lAddress;
        }

        /// <summary>
        /// Sends paraForGet as a header named fieldToMapParaTo. Returns
        /// default(T) when there is no User, on a non-success status, or on bad JSON.
        /// </summary>
        public static async Task<T?> GetDataFromWebApi<T, TInPara>(string endpoint, TInPara paraForGet, string fieldToMapParaTo)
        {
            T? result;
            result = default(T);
            if (User != null)
                using (var httpClient = new HttpClient())
                {
                    // endpoint is appended verbatim, e.g. "/project/x" is requested as the base
                    // address followed by /project/x.
                    var getRequest = new HttpRequestMessage(HttpMethod.Get, SWebServerUrl + endpoint);
                    getRequest.Headers.Add("token", User.Token);
                    // A null paraForGet is not sent as a header.
                    if (paraForGet != null)
                    {
                        // fieldToMapParaTo is the header name and the value is sent through
                        // ToString, e.g. an int 7 is sent as "7".
                        getRequest.Headers.Add(fieldToMapParaTo, paraForGet.ToString());
                    }



                    try
                    {
                        var response = await httpClient.SendAsync(getRequest);
                        if (response.IsSuccessStatusCode)
                        {
                            string responseContent = await response.Content.ReadAsStringAsync();
                            if (responseContent.Length > 0)
                            {
                                // Only nonempty bodies are logged, cut to their first 25
                                // characters.
                                Logger.Info("Result on endpoint >>" + endpoint + "<<: >>" + responseContent.Substring(0, Math.Min(responseContent.Length, 25)) + "<< Parameter for Get >>" + paraForGet.ToString() + "<<!");
                            }

                            result = JsonConvert.DeserializeObject<T>(responseContent);
                        }
                        else
                        {
                            // A non-success status is only logged and the method returns default.
                            Logger.Info("Error: " + response.StatusCode.ToString());
                        }

                    }
                    catch (JsonException ex)
                    {
                        Logger.Info("Error deserializing JSON: " + ex.Message);
                    }


                }

            return result;
        }


        /// <summary>
        /// One request parameter: the value, the name it is sent under, and an operator the builder
        /// methods use to decide whether and how to include it.
        /// </summary>
        public class DataServiceParameter
        {
            public object? VariableWhichHoldsValue { get; set; } = null;
            public string? UrlParaToMapParaTo { get; set; } = null;
            /// <summary>
            /// Nothing is the default: GetDataFromWebApiWithParams skips such parameters, the
            /// header-based method still sends them, and the file method ignores Operator.
            /// </summary>
            public DataServiceParameterOperator Operator { get; set; } = DataServiceParameterOperator.Nothing;
        }

        public enum DataServiceSyntaxMode
        {
            Webclassic,
            Odata
        }

        public enum DataServiceParameterOperator
        {
            Nothing,
            And,
            Or
        }


        /// <summary>
        /// Header-based variant: each parameter is sent as a header named UrlParaToMapParaTo,
        /// whatever its Operator, and Operator only shapes the log text.
        /// </summary>
        public static async Task<T?> GetDataFromWebApiWithParamsOld<T>(string endpoint, DataServiceParameter[] getParameters)
        {
            T? result;
            result = default(T);
            if (User != null)
                using (var httpClient = new HttpClient())
                {


                    var getRequest = new HttpRequestMessage(HttpMethod.Get, SWebServerUrl + endpoint);
                    getRequest.Headers.Add("token", User.Token);

                    // Log-only summary of the parameters: And prefixes the value with "&&", Or
                    // with "oror", e.g. And 5 then Or 7 gives "&&5oror7".
                    StringBuilder cumulatedlogstring = new StringBuilder();
                    for (int i = 0; i < getParameters.Length; i++)
                    {
                        switch (getParameters[i].Operator)
                        {
                            case DataServiceParameterOperator.And:
                                cumulatedlogstring.Append("&&");
                                cumulatedlogstring.Append(getParameters[i].VariableWhichHoldsValue.ToString());
                                break;
                            case DataServiceParameterOperator.Or:
                                cumulatedlogstring.Append("oror");
                                cumulatedlogstring.Append(getParameters[i].VariableWhichHoldsValue.ToString());
                                break;
                            case DataServiceParameterOperator.Nothing:
                                break;

                        }
                        // Every parameter becomes a header here, including those whose operator is
                        // Nothing.
                        getRequest.Headers.Add(getParameters[i].UrlParaToMapParaTo, getParameters[i].VariableWhichHoldsValue.ToString());

                    }




                    try
                    {
                        var response = await httpClient.SendAsync(getRequest);
                        if (response.IsSuccessStatusCode)
                        {
                            string responseContent = await response.Content.ReadAsStringAsync();
                            if (responseContent.Length > 0)
                            {
                                Logger.Info("Result on endpoint >>" + endpoint + "<<: >>" + responseContent.Substring(0, Math.Min(responseContent.Length, 25)) + "<< Parameter(s) for Get >>" + cumulatedlogstring.ToString() + "<<!");
                            }

                            result = JsonConvert.DeserializeObject<T>(responseContent);
                        }
                        else
                        {
                            Logger.Info("Error: " + response.StatusCode.ToString());
                        }

                    }
                    catch (JsonException ex)
                    {
                        Logger.Info("Error deserializing JSON: " + ex.Message);
                    }


                }

            return result;
        }

        /// <summary>
        /// Query-string variant with OData-style response handling: a result comes back only from a
        /// 200 response whose JSON object holds a value array and no error.
        /// </summary>
        public static async Task<T?> GetDataFromWebApiWithParams<T>(string endpoint, params DataServiceParameter[] getParameters)
        {
            Console.WriteLine("GetDataFromWebApiWithParams");
            T? result;
            result = default(T);
            if (User != null)
                using (var httpClient = new HttpClient())
                {

                    StringBuilder cumulatedUrLstring = new StringBuilder();
                    // The '?' is added whenever any parameter is passed, even if all of them are
                    // later skipped as Nothing.
                    if (getParameters.Length > 0) cumulatedUrLstring.Append('?');

                    for (int i = 0; i < getParameters.Length; i++)
                    {
                        switch (getParameters[i].Operator)
                        {
                            // And appends name=escaped value and a '&' unless it is the last
                            // parameter, e.g. top 10 then name "a b" gives "?top=10&name=a%20b".
                            case DataServiceParameterOperator.And:
                                cumulatedUrLstring.Append(getParameters[i].UrlParaToMapParaTo);
                                cumulatedUrLstring.Append('=');
                                cumulatedUrLstring.Append(Uri.EscapeDataString(getParameters[i].VariableWhichHoldsValue.ToString()));
                                if (i < (getParameters.Length - 1))
                                {
                                    cumulatedUrLstring.Append('&');
                                }
                                break;
                            case DataServiceParameterOperator.Or:
                                // Or inserts its value as ready-made query text with no name and
                                // no escaping, e.g. And a=1 then Or "$count=true" gives
                                // "?a=1&$count=true".
                                cumulatedUrLstring.Append(getParameters[i].VariableWhichHoldsValue.ToString());
                                break;
                            case DataServiceParameterOperator.Nothing:
                                break;

                        }

                    }
                    var getRequest = new HttpRequestMessage(HttpMethod.Get, SWebServerUrl + endpoint + cumulatedUrLstring.ToString());
                    getRequest.Headers.Add("token", User.Token);


                    try
                    {
                        var response = await httpClient.SendAsync(getRequest);



                        switch (response.StatusCode)
                        {
                            case System.Net.HttpStatusCode.OK:
                                string responseContent = await response.Content.ReadAsStringAsync();
                                // The body must be a JSON object: JObject.Parse throws
                                // JsonReaderException for an array or malformed text, and that is
                                // a JsonException caught below.
                                JObject jsonObject = JObject.Parse(responseContent);
                                JToken? odataErrorToken;
                                // An OData error object leaves the result at default.
                                if (jsonObject.TryGetValue("error", out odataErrorToken))
                                {
                                    Console.WriteLine("Error .");
                                }
                                else
                                {
                                    Console.WriteLine("Very good: Error not found.");
                                    JToken? odataCountToken;
                                    // The count is only written to the console and not returned.
                                    if (jsonObject.TryGetValue("@odata.count", out odataCountToken))
                                    {
                                        Console.WriteLine("odata.count " + odataCountToken.ToString());
                                    }
                                    JToken? valueToken;
                                    if (jsonObject.TryGetValue("value", out valueToken) && valueToken is JArray valueArray)
                                    {
                                        Console.WriteLine("Odata Count:value");
                                        // Only the value array is converted, so T has to be a
                                        // collection type such as a List; a body without a value
                                        // array leaves default.
                                        T? objlist = valueToken.ToObject<T>();
                                        result = objlist;
                                    }

                                }
                                break;
                            // 401 raises an error alert and redirects to /login; 404 and 500 below
                            // raise their alerts and redirect to the root page.
                            case System.Net.HttpStatusCode.Unauthorized:

                                AlertService?.AlertSubject.Next(new Models.Alert { Message = "401", Type = EAlertType.Error });
                                NavigationManager?.NavigateTo("/login", false, false);

                                break;
                            case System.Net.HttpStatusCode.NotFound:
                                AlertService?.AlertSubject.Next(new Models.Alert { Message = "404", Type = EAlertType.Error });

                                NavigationManager?.NavigateTo("/", false, false);

                                break;
                            case System.Net.HttpStatusCode.InternalServerError:
                                AlertService?.AlertSubject.Next(new Models.Alert { Message = "500", Type = EAlertType.Error });

                                NavigationManager?.NavigateTo("/", false, false);

                                break;
                            // Any other status, including other 2xx codes such as 204, is only
                            // logged and the result stays default.
                            default:
                                Logger.Info("Error: " + response.StatusCode.ToString());
                                break;
                        }

                    }
                    catch (JsonException ex)
                    {
                        Logger.Info("Error deserializing JSON: " + ex.Message);
                    }


                }
            else
            {
                // Without a User no request is sent, and the same alert and login redirect as for
                // a server 401 are raised.
                AlertService?.AlertSubject.Next(new Models.Alert { Message = "401", Type = EAlertType.Error });
                NavigationManager?.NavigateTo("/login", false, false);
            }


            return result;
        }

        /// <summary>
        /// Downloads raw bytes and returns an empty array on any failure; parameters address the
        /// resource in OData key style.
        /// </summary>
        public static async Task<byte[]> GetFileFromWebApiWithParams<T>(string endpoint, DataServiceParameter[] getParameters)
        {
            byte[] result = Array.Empty<byte>();
            if (User != null)
                using (var httpClient = new HttpClient())
                {

                    StringBuilder cumulatedUrLstring = new StringBuilder();
                    // With no parameters no request is sent and the empty array is returned.
                    if (getParameters.Length > 0)
                    {
                        cumulatedUrLstring.Append('(');

                        // Builds name=value pairs separated by commas, single-quoting string
                        // values, e.g. id 5 and name "x" give "(id=5,name='x')".
                        for (int i = 0; i < getParameters.Length; i++)
                        {
                            cumulatedUrLstring.Append(getParameters[i].UrlParaToMapParaTo);
                            cumulatedUrLstring.Append("=");
                            if ((getParameters[i].VariableWhichHoldsValue is string))
                            {
                                cumulatedUrLstring.Append('\'');
                            }
                            cumulatedUrLstring.Append(getParameters[i].VariableWhichHoldsValue.ToString());

                            if ((getParameters[i].VariableWhichHoldsValue is string))
                            {
                                cumulatedUrLstring.Append('\'');
                            }


                            if (i < (getParameters.Length - 1)) cumulatedUrLstring.Append(",");

                        }
                        cumulatedUrLstring.Append(')');
                        var getRequest = new HttpRequestMessage(HttpMethod.Get, SWebServerUrl + endpoint + cumulatedUrLstring.ToString());
                        getRequest.Headers.Add("token", User.Token);


                        try
                        {
                            var response = await httpClient.SendAsync(getRequest);
                            if (response.IsSuccessStatusCode)
                            {
                                // On success the whole body is returned unchanged as bytes.
                                result = await response.Content.ReadAsByteArrayAsync();
                            }
                            else
                            {
                                Logger.Info("Error non-success status code: " + response.StatusCode.ToString());
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Info("Error : " + ex.Message);
                        }
                    }

                }

            return result;
        }
    }
}
