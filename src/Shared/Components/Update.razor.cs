/*
 * Shows one update entry passed in by the parent, along with the running application's assembly
 * version.
 */
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components;

public partial class Update
{
    [Parameter] public required UpdateEntry UpdateEntry { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    /// <summary>
    /// This is null when the assembly carries no version, through the null-conditional access.
    /// </summary>
    private readonly string _assemblyVersion = typeof(Program).Assembly.GetName().Version?.ToString();
}
