/*
 * Page at /intergator that requires an authorized user and holds only an injected localizer.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages
{
	[Authorize]
	[Route("/intergator")]
	public partial class Intergator : ComponentBase
	{
		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; } = null!;
	}
}
