/*
 * Backs an authorized mail page that shows mail folders and the mails of one chosen folder. When
 * the stored GraphMail flag is set, initialization fetches folders from the configured
 * GraphMailUrl, builds a flat list and a tree, and opens one folder at once. Opening a folder
 * replaces MailData, with IsLoading set around the fetch. The login callback saves the flag and a
 * counter before loading folders the same way.
 */
using DevExpress.Blazor;
using MailServiceModels;
using MailServiceModels.DTO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using PDMExplorer.OutlookClasses;
using DorlaBex.Shared;
using DorlaBex.Shared.Components.Mail;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.MailService;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Views.Mail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Blazor;

namespace DorlaBex.Pages
{
	[Microsoft.AspNetCore.Authorization.Authorize]
	[Route("/mail")]
	public partial class Mail : ComponentBase
	{
		[Inject] public IGlobalService GlobalService { get; set; } = null!;
		[Inject] public IConfiguration Configuration { get; set; } = null!;

		public string Item { get; set; } = "";
		public bool IsLoading = true;
		public string errorMessage = "";
		private List<OutlookMailFolder> _mailFolderForViewList = new();

		private string SelectedFolder { get; set; } = "";
		private MailDataForView SelectedMailItem { get; set; } = new MailDataForView();
		private List<MailDataForView> MailData { get; set; } = new List<MailDataForView>();
		/// <summary>
		/// Read once per component instance, so a true value saved by an earlier login lets later
		/// visits load folders straight away.
		/// </summary>
		private bool _bMailLoggedIn = GlobalConfiguration.GetConfiguration<bool>("LoginSettings:GraphMail");
		private int _mailLoggedInCount = GlobalConfiguration.GetConfiguration<int>("LoginSettings:GraphMailCounter");
		private List<MailFolderHierarchical> _folders = new List<MailFolderHierarchical>();
		[Inject] IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;

		private string SearchText { get; set; }

		protected override async Task OnInitializedAsync()
		{
			if (_bMailLoggedIn)
			{
				await GetFolderData();
			}
			await base.OnInitializedAsync();
		}

		private async Task MailAccountLoggedIn(MailFolderObject mailResultObject)
		{
			{
				// This value is overwritten when GetFolderData builds a tree from the service
				// response.
				_folders = mailResultObject.outlookMailFolderHieracical;
				_bMailLoggedIn = true;
				GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphMail", _bMailLoggedIn.ToString());

				_mailLoggedInCount += 1;
				GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphMailCounter", _mailLoggedInCount.ToString());

				await GetFolderData();
			}
		}

		private async Task GetFolderData()
		{
			(var foldersGotten, var foldersRead, errorMessage) = await MailApi.WebApiGetFolders("", "", Configuration["GraphMailUrl"]);

			if (foldersGotten)
			{
				_mailFolderForViewList = MailApiUtils.ConvertFoldersToFolderData(foldersRead);
				var hierarchicalTree = FolderTreeBuilder.BuildTree(foldersRead);

				_folders = hierarchicalTree;

				// Find checks only the top-level entries of the tree, and with no match the first
				// entry opens, which needs at least one folder.
				await OnFolderClick(
					_folders.Find(folder => folder.Name == "Gesendete Elemente")
					?? _folders.First()
				);
			}
		}

		private async Task OnFolderClick(MailFolderHierarchical item)
		{
			IsLoading = true;
			Item = item.Name;
			SelectedFolder = item.Id;
			MailData = new List<MailDataForView>();
			string mailApiUrl = Configuration["GraphMailUrl"] ?? string.Empty;
			// This errorMessage is a new local, so the field keeps its value from the last folder
			// load.
			var (mailsGotten, mailsRead, errorMessage) = await MailApi.WebApiGetFolderMails(item.Id, mailApiUrl);

			// A failed fetch or an empty folder leaves MailData as the empty list set above.
			if (mailsRead != null & mailsGotten && mailsRead.Count > 0)
			{
				MailData = MailApiUtils.ConvertMailsToMailData(mailsRead);
			}

			IsLoading = false;
		}


		public void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
		{
			Logger.Info($"------> OnFocusedRowChanged:  before if ");
			// A row without data keeps the previous selection, and a data item of another type
			// makes the as cast set SelectedMailItem to null.
			if (e?.DataItem == null) return;
			SelectedMailItem = e.DataItem as MailDataForView;
			Logger.Info($"------> OnFocusedRowChanged:  e.DataItem: +++>{SelectedMailItem?.Subject}<+++");
		}
	}
}
