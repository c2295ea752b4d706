/*
 * Page at /service/tutorial/ for authorized users; its catch-all segment binds the rest of the
 * path to SelectedTutorial.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages.ServicePages
{
	[Authorize]
	[Route("/service/tutorial/{*selectedTutorial}")]
	public partial class TutorialDetail : ComponentBase
	{
		[Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
		/// <summary>
		/// Can hold slashes, because the catch-all takes every remaining segment.
		/// </summary>
		[Parameter] public string SelectedTutorial { get; set; }
	}
}
