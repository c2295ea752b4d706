/*
 * Serves the /config, /home and /search routes to signed-in users and renders only the
 * UnderConstruction component; LoggedIn reports whether the injected account service currently
 * holds a user.
 */
using DorlaBex.Dalrevo;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Pages;

[Authorize]
[Route("/config")]
[Route("/home")]
[Route("/search")]
public class Config : ComponentBase
{
	[Inject] private IStringLocalizer<Resource> Localizer { get; set; }
	
	[Inject] public IAccountService AccountService { get; set; }
	
	public bool LoggedIn => AccountService.User != null;

	protected override void OnInitialized()
	{
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<UnderConstruction>(0);
		builder.CloseComponent();
	}
}
