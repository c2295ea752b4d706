/*
 * Reads one query-string parameter from the current URL, URL-decoded. A missing key returns null.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Specialized;
using System.Web;

namespace DorlaBex.Shared.Extensions
{
    public static class ExtensionMethods
    {
        private static NameValueCollection QueryString(this NavigationManager navigationManager)
        {
            return HttpUtility.ParseQueryString(new Uri(navigationManager.Uri).Query);
        }

        public static string? QueryString(this NavigationManager navigationManager, string key)
        {
            return navigationManager.QueryString()[key];
        }
    }
}
