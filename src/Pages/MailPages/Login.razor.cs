/*
 * Keeps the mail login state as two global configuration values, a flag and a counter, which each
 * instance reads when it is created. A login result replaces both folder lists, sets the flag and
 * increments the counter. Both values are then written back as strings, so a later instance starts
 * from the updated values. A folder-list result replaces only the hierarchical list.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.MailService;
using DorlaBex.Shared.Services;
using System.Net.Http.Json;
using DevExpress.Blazor;

namespace DorlaBex.Pages.MailPages;

[Route("/mail/login")]
public partial class Login
{
	#region Fields

	private bool bMailLoggedIn = GlobalConfiguration.GetConfiguration<bool>("LoginSettings:GraphMail");
	private int MailLoggedInCount = GlobalConfiguration.GetConfiguration<int>("LoginSettings:GraphMailCounter");
	private List<PDMExplorer.OutlookClasses.OutlookMailFolder> FolderData = new ();
	private List<MailFolderHierarchical> FolderData2 = new ();

	#endregion

	#region Functions

	public void MailAccountLoggedIn(MailFolderObject mailResultObject)
	{
		this.FolderData = mailResultObject.outlookMailFolder;
		this.FolderData2 = mailResultObject.outlookMailFolderHieracical;

		this.bMailLoggedIn = true;
		GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphMail", this.bMailLoggedIn.ToString());
		// For example, a stored counter of 2 becomes 3 and is saved as "3".
		this.MailLoggedInCount++;
		GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphMailCounter", this.MailLoggedInCount.ToString());
	}

	public void FolderListGotten(MailFolderObject mailResultObject)
	{
		// The flat folder list and the login flag and counter keep their current values.
		FolderData2 = mailResultObject.outlookMailFolderHieracical;
	}
	#endregion

	#region Lifecycle-Events
	protected override async Task OnInitializedAsync()
	{
	}

	#endregion

}
