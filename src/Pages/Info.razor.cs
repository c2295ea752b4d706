/*
 * Diagnostics page at /info that exports data as downloadable HTML through JavaScript interop.
 * WriteServicesToFileLong and WriteServicesToFileShort both route into WriteServicesToFile. That
 * method lists each service registration held by the builder reference from globalService, wraps
 * the rows between BuildReportHead and BuildReportFoot, and passes the finished text with a
 * timestamped name to the writeFile JavaScript function. The row builder and the header builder
 * apply the same flag tests to the list type, so their columns line up. WriteMemoryLogToFile sends
 * the entries of the in-memory log through the same function, and LoggingTest emits sample
 * messages through the injected logger.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using System.Text;
using WASMLocalLogger;

namespace DorlaBex.Pages
{
    [Route("/info")]
    public partial class Info : ComponentBase
    {
        [Inject]
        public IJSRuntime JSRuntime { get; set; } = null!;

        [Inject]
        public InMemoryLog mem { get; set; } = null!;

        [Inject]
        public ILogger<Info> logger { get; set; } = null!;

        [Inject]
        public IConfiguration configuration { get; set; } = null!;

        [Inject]
        public IGlobalService globalService { get; set; } = null!;

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        private async Task WriteServicesToFileLong()
        {
            await WriteServicesToFile(EServiceListType.Long);
        }

        private async Task WriteServicesToFileShort()
        {
            await WriteServicesToFile(EServiceListType.Short);
        }

        private async Task WriteServicesToFile(EServiceListType listType)
        {
            // The name combines the list type's enum name with the local time in yyyyMMdd_HHmmss
            // form, so exports made in different seconds get distinct names.
            var filename = "DorlaBex_Registered_Services_" + listType.ToString() +"_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".htm";
            var registeredServices = GetRegisteredServices(listType);
            // Rows are joined with the platform newline, which only spaces the HTML source, since
            // each row is already a complete tr element.
            var servicesAsString = string.Join(Environment.NewLine, registeredServices);
            // The count given to the footer is the number of rows, which is one row per
            // registration descriptor.
            servicesAsString = BuildReportHead(listType, filename) + servicesAsString + BuildReportFoot(listType, registeredServices.Count());
            // The whole report is built in memory first and handed over in a single interop call
            // together with the file name.
            await JSRuntime.InvokeVoidAsync("writeFile", filename, servicesAsString);
        }

        private async Task LoggingTest()
        {
            // Writes one message each at Debug, Information, Warning and Error, then one more at
            // Information; which of them appear depends on the configured minimum log level.
            logger.LogDebug("LoggingTest Debug Level 1 -  ");
            logger.LogInformation("LoggingTest Info Level 2 -  ");
            logger.LogWarning("LoggingTest Warning Level 3 -  ");
            logger.LogError("LoggingTest Error Level 4 -  ");
            logger.LogInformation("Halepunkt für Debugger -  ");
        }
        // Dump saved log
        private async Task WriteMemoryLogToFile()
        {
            var filename = "DorlaBex_InMemoryLog_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".htm";
            // Log entries are joined with bare newlines and are not wrapped in any markup.
            var InMemoryLogAsString = string.Join("\n", mem.Log);
            await JSRuntime.InvokeVoidAsync("writeFile", filename, InMemoryLogAsString);
        }

        /// <summary>
        /// Produces one HTML table row per entry in the builder's Services collection, adding each
        /// optional cell only when its HasFlag test on type passes: Short adds simple type names,
        /// Medium or Long add full names plus the factory cell, and Long alone adds the instance
        /// cell.
        /// </summary>
        private IEnumerable<string> GetRegisteredServices(EServiceListType type = EServiceListType.Long)
        {
            var result = new List<string>();
            var builder = globalService.BuilderReference;
            foreach (var service in builder.Services)
            {
                // Each row gets its own builder with room for 3000 characters reserved up front.
                StringBuilder sb = new StringBuilder(3000);
                sb.Append($"<tr>");
                // ServiceKey is null for non-keyed registrations, so this cell is then empty.
                sb.Append($"<td>{service.ServiceKey?.ToString()}</td>");
                if (type.HasFlag(EServiceListType.Short)) sb.Append($"<td>{service.ServiceType?.Name}</td>");
                if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long)) sb.Append($"<td>{service.ServiceType?.FullName}</td>");
                sb.Append($"<td>{service.Lifetime}</td>");
                // Keyed and non-keyed registrations keep their implementation type in different
                // properties, so IsKeyedService picks the property; the result is null when the
                // registration uses a factory or an instance instead.
                if (type.HasFlag(EServiceListType.Short)) sb.Append($"<td>{(service.IsKeyedService ? service.KeyedImplementationType : service.ImplementationType)?.Name}</td>");
                if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long)) sb.Append($"<td>{(service.IsKeyedService ? service.KeyedImplementationType : service.ImplementationType)?.FullName}</td>");
                if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long))
                {
                    // A delegate's ToString yields its type name, not its body, so this cell shows
                    // only the factory's delegate type, or stays empty when there is no factory.
                    sb.Append($"<td>{(service.IsKeyedService ? service.KeyedImplementationFactory?.ToString() : service.ImplementationFactory?.ToString())}</td>");
                    // Keyed instance can't be easily accessed, not with typical DI registration and the IServiceProvider
                    // see: https://learn.microsoft.com/en-us/dotnet/core/extensions/dependency-injection-usage
                    if (type.HasFlag(EServiceListType.Long))
                    {
                        sb.Append($"<td>");
                        // When no instance object is registered, the cell shows the fixed
                        // placeholder text instead of being empty.
                        string result2 = (service.IsKeyedService ? service.KeyedImplementationInstance : service.ImplementationInstance)?.ToString() ?? "=== not keyed ===";
                        sb.Append(result2);
                        sb.Append($"</td>");
                    }
                }
                sb.Append($"</tr>");
                result.Add(sb.ToString());
            }
            return result;
        }

        /// <summary>
        /// Emits the document head, styles, title, timestamp line and table header row, and leaves
        /// tbody open so the caller can append rows; its column tests must stay in step with
        /// GetRegisteredServices, or cells will shift under the wrong headers.
        /// </summary>
        public string BuildReportHead(EServiceListType type = EServiceListType.Long, string filename = "PDM_registered_services.htm")
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"<html>\n");
            sb.Append($"<head>\n");
            sb.Append($"<meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\">\n");
            sb.Append($"<meta name=\"viewport\" content=\"width = device - width, initial - scale = 1.0\">\n");
            sb.Append($"<meta name = \"description\" content = \"Produces a list of registered services\" >\n");
            sb.Append($"<meta name = \"author\" content = \"DorlaBex - Erika Muster 12.03.2024\" >\n");
            sb.Append($"<style>\n");
            // Braces are doubled because the string is interpolated, and each pair becomes a
            // single literal brace in the CSS.
            sb.Append($"h1 {{ font-size:3vw;  font-family: Arial, Helvetica, sans-serif; }}\n");
            sb.Append($"h3 {{ font-size:2vw;  font-family: Arial, Helvetica, sans-serif; }}\n");
            sb.Append($"table, th, td {{ border: 1px solid white; border-collapse: collapse; font-size:1vw; font-family: Arial, Helvetica, sans-serif; }}\n");
            sb.Append($"th, td {{ background-color: #96D4D4; }}\n");
            sb.Append($"th {{ color: red; font-size:1.2vw; }}\n");
            sb.Append($"</style>\n");
            sb.Append($"</head>\n");
            sb.Append($"<body>\n");
            sb.Append($"<h1>All Services</h1>\n");
            sb.Append($"<h3>");
            // Date and time text follow the current culture's long formats.
            sb.Append($"(listed on: " + DateTime.Now.ToLongDateString() + " at: " + DateTime.Now.ToLongTimeString());
            sb.Append($" Filename: " + filename + ")");
            sb.Append($"</h3>");
            sb.Append($"<table>\n<thead>\n");
            sb.Append($"<tr>");
            sb.Append($"<th>Key</th>");
            if (type.HasFlag(EServiceListType.Short)) sb.Append($"<th>Type (ShortName)</th>");
            if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long)) sb.Append($"<th>Type (FullName)</th>");
            sb.Append($"<th>Lifetime</th>");
            if (type.HasFlag(EServiceListType.Short)) sb.Append($"<th>Instance (ShortName)</th>");
            if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long)) sb.Append($"<th>Instance (FullName)</th>");
            if (type.HasFlag(EServiceListType.Medium) | type.HasFlag(EServiceListType.Long))
            {
                sb.Append($"<th>ImplementationFactory</th>");
                if (type.HasFlag(EServiceListType.Long))
                {
                    sb.Append($"<th>KeyedImplementationInstance</th>");
                }
            }
            sb.Append($"</tr>\n");
            sb.Append($"</thead>\n<tbody>\n");
            return sb.ToString();
        }

        /// <summary>
        /// Closes the tbody and table opened by BuildReportHead, prints the count (0 when none is
        /// given) and ends the document.
        /// </summary>
        public string BuildReportFoot(EServiceListType type = EServiceListType.Long, int count = 0)
        {
            // Foot of table
            StringBuilder sb = new StringBuilder();
            sb.Append($"</tbody>\n</table>\n");
            sb.Append($"<h3>Count: " + count.ToString() + " Services listed</h3>\n");
            sb.Append($"</body>\n");
            sb.Append($"</html>");
            return sb.ToString();
        }
    }
}
