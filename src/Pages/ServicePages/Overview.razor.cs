/*
 * Page component code that requires an authorized user and injects a string localizer for
 * Resource.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages.ServicePages
{
	[Authorize]
	public partial class Overview : ComponentBase
	{
		[Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
	}
}
