/*
 * Page at /service/tutorial for authorized users, with an injected Resource string localizer.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages.ServicePages
{
	[Authorize]
	[Route("/service/tutorial")]
	public partial class TutorialOverview : ComponentBase
	{
		/// <summary>
		/// The null! default only silences nullability warnings; injection sets the value before
		/// rendering.
		/// </summary>
		[Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
	}
}
