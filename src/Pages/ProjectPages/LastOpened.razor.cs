/*
 * Code-behind for a Blazor page that lists the projects the current user last opened in a
 * DevExpress grid and opens a project tab when a row is clicked. On initialization it sets a
 * loading flag, renders, and fetches a capped list of entries for the user. It then clears the
 * flag and renders again. A row click reads the name, id string and root id from the clicked row,
 * loads that root's nodes through the web API, and publishes a ProjectTab on the subject held by
 * ProjectService. AddProject publishes a new-project tab on the same subject. Two small handlers
 * open the grid's column chooser and switch between details and card layout.
 */
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using DorlaBex.Shared;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Dynamic;

namespace DorlaBex.Pages.ProjectPages
{
	/// <summary>
	/// Razor component to represent the "LastOpened site" of this application.
	/// </summary>
	public partial class LastOpened
	{
		/// <summary>
		/// Injected by the framework; its ProjectTabSubject is the single channel through which
		/// both OnRowClick and AddProject hand tabs on.
		/// </summary>
		[Inject] public ProjectService ProjectService { get; set; } = null;
		/// <summary>
		/// Rows bound to the grid; empty until OnInitializedAsync replaces it with the fetched
		/// entries.
		/// </summary>
		private List<ProjectListEntry> _projectList = new();
		/// <summary>
		/// Loading indicator flag, true only between the start of OnInitializedAsync and the return
		/// of the fetch.
		/// </summary>
		private Boolean _bLoadingVisible = false;
		/// <summary>
		/// Grid instance on which ColumnChooserButton_Click opens the column chooser.
		/// </summary>
		private DxGrid _projectListReference = new();
		/// <summary>
		/// True (the default) selects the details layout, false the card layout; written only by
		/// ToggleProjectListView.
		/// </summary>
		private Boolean IsDetailsViewProjectList { get; set; } = true;

		#region Rendering
		protected override async Task OnInitializedAsync()
		{
			// enable loading
            _bLoadingVisible = true;
            // Rendering before the await lets the loading indicator appear while the fetch is
            // still running; without it the indicator would only show after the first await
            // yields.
            StateHasChanged();

            // The null-conditional yields a null user id when no user is set, and that null is
            // passed on to the read unchanged.
            string userid = DataService.User?.Username;

			// Reads entries of kind "LastViews" for this user, limited to the count stored under
			// the configuration key given here, and replaces the whole list.
			_projectList = await ProjectListEntry.ReadSpecialProjects(userid, "LastViews", GlobalConfiguration.GetConfiguration<int>("MaxListElements:LastOpendProjects"));

            // disable loading
            _bLoadingVisible = false;

            // the following is temporary added to test the design
            ApplyFakeSettingsForTesting();
			// Second render shows the loaded rows with the indicator hidden.
			StateHasChanged();

			await base.OnInitializedAsync();
		}
		#endregion

		#region Events
		private async Task OnItemClickIcon(ProjectListEntry item)
		{
		}

		public async Task OnRowClick(GridRowClickEventArgs args)
		{
			Subject<CommonProjectTab> projectTabSubject = ProjectService.ProjectTabSubject;
            // Cells are read by field name at VisibleIndex, the row's position among currently
            // visible rows, so sorting or filtering does not pick a wrong row. The casts throw if
            // a column holds another type, and the long cast also throws on a null cell.
            ProjectTab projectTab = new()
            {
                Name = (string)args.Grid.GetRowValue(args.VisibleIndex, "displayname"),
                IdString = (string)args.Grid.GetRowValue(args.VisibleIndex, "idstring"),
                Type = EProjectTabType.Project,
				ProjectNodes = await LastOpened.ReadProjectNodes((long)args.Grid.GetRowValue(args.VisibleIndex, "ccrootid"))
            };

			// The tab is published only after the node read has finished, so subscribers receive
			// it with its complete node list.
			projectTabSubject.Next(projectTab);
        }

		private async Task OnBookmarkClick()
		{
		}
		#endregion

		#region Functions
		/// <summary>
		/// Reads the nodes of a project from database.
		/// </summary>
		/// <param name="ccrootid"></param>
		/// <returns>List of <see cref="Project"/></returns>
		private static async Task<List<Project>> ReadProjectNodes(Int64 ccrootid)
		{
			// All four parameters are joined with And and mapped onto URL parameters of the
			// request below. The id is passed as a number, the other values as strings.
			DataService.DataServiceParameter[] parameters = new[] {

				//Select all attributes
				new DataService.DataServiceParameter() {
					VariableWhichHoldsValue = "nodeid, nodepos, parentkey, singlekey, nodename, filetypename, filetypeid, ccnodetypename, ccnodetypeid, typestring, filerolename, fileroleid, filesjson, filerelease",
					UrlParaToMapParaTo = "$select",
					Operator = DataService.DataServiceParameterOperator.And
				},

				//Get also the Quantity to check correct Loaded nodes
				new DataService.DataServiceParameter() {
					VariableWhichHoldsValue = "true",
					UrlParaToMapParaTo = "$count",
					Operator = DataService.DataServiceParameterOperator.And
				},

                //Set correct/allowed ccrootid
                new DataService.DataServiceParameter() {
                    VariableWhichHoldsValue = ccrootid,
                    UrlParaToMapParaTo = "ccroot",
                    Operator = DataService.DataServiceParameterOperator.And
                },

                //Set current root ignoring
                new DataService.DataServiceParameter() {
                    VariableWhichHoldsValue = "false",
                    UrlParaToMapParaTo = "IgnoreTrashcan",
                    Operator = DataService.DataServiceParameterOperator.And
                }
			};

			// A null response becomes an empty list, so the loop and the Count below still work
			// and the caller gets an empty node list instead of null.
			List<Project> project = await DataService.GetDataFromWebApiWithParams<List<Project>>("/project/allnodesforccrootneo", parameters) ?? new List<Project>();
            // Parent key of the first node whose type is Wastebasket, or null when the result has
            // no such node.
            string wastebasketParentId = project.Where(x => x.ccnodetypeid == (int) ECCNodeType.Wastebasket).Select(x => x.parentkey).FirstOrDefault();
			foreach (var item in project)
			{
                // The icon is chosen from filetypeid. Each id from 1 to 74 maps to a fixed image,
                // with several ids sharing one image. Any other nonzero id gets the generic file
                // image, and id 0 falls through to a choice by ccnodetypeid. Example: an id of 51
                // gives the PDF image and 75 gives file_1.svg. An id of 0 with node type
                // EmailHolder gives email.svg.
                switch (item.filetypeid)
				{
					case 1:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 2:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 3:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 4:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 5:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 6:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 7:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 8:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 9:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 10:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 11:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 12:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 13:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 14:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 15:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 16:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 17:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 18:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 19:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 20:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 21:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 22:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                        item.icon = "/images/word-icon 1.png";
                        break;
                    case 29:
                    case 30:
                    case 31:
                        item.icon = "/images/en-gb.png";
                        break;
                    case 32:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 33:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 34:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 35:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 36:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 37:
                    case 38:
                        item.icon = "/images/en-gb.png";
                        break;
                    case 39:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 40:
                    case 41:
                        item.icon = "/images/en-gb.png";
                        break;
                    case 42:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 43:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 44:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 45:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 46:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 47:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 48:
                        item.icon = "/images/email.svg";
                        break;
                    case 49:
                    case 50:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 51:
                        item.icon = "/images/pdf-icon 1.png";
                        break;
                    case 52:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 53:
                    case 54:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 55:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 56:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 57:
                        item.icon = "/images/en-us.svg";
                        break;
                    case 58:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 59:
                    case 60:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 61:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 62:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 63:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 64:
                    case 65:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 66:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 67:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                    case 72:
                        item.icon = "/images/excel-icon 1.png";
                        break;
                    case 73:
                        item.icon = "/images/de-de.svg";
                        break;
                    case 74:
                        item.icon = "/images/de-de.svg";
                        break;
                    default:
						// Only id 0 is resolved by node type; negative ids and ids above 74 take
						// the else branch.
						if (item.filetypeid == 0) {
							switch (item.ccnodetypeid) {
								case (int) ECCNodeType.Wastebasket:
									item.icon = "/images/trash 1.png";
									break;
								case (int) ECCNodeType.PDMRoot:
								case (int) ECCNodeType.COOLRoot:
									item.icon = "/images/Folder Closed 1.png";
									break;
								case (int) ECCNodeType.FullListDefinition:
									item.icon = "/images/template.svg";
									break;
								case (int) ECCNodeType.FileCategoryDefinition:
									item.icon = "/images/category.svg";
									break;
								case (int) ECCNodeType.CreateNewFilesHolder:
									item.icon = "/images/file.svg";
									break;
								case (int) ECCNodeType.WriteNewFileDefinition:
									item.icon = "/images/fileplus.svg";
									break;
								case (int) ECCNodeType.EmailHolder:
									item.icon = "/images/email.svg";
									break;
								case (int) ECCNodeType.NodeHolder:
									item.icon = "/images/fillist.svg";
									break;
								// Id 0 with a node type not listed above, for example any type
								// outside these eight enum values, gets the generic file image.
								default:
									item.icon = "/images/file_1.svg";
									break;
							}
						} else {
							item.icon = "/images/file_1.svg";
						}
                        break;
                }

				// Es muss hier der Parentkey auf null gesetzt werden, damit die Items im Grid auf ROOT ebene erscheinen
				if (item.parentkey == wastebasketParentId) {
					item.parentkeyForDevExpress = null;
				} else {
					item.parentkeyForDevExpress = item.parentkey;
				}
            }
            Logger.Info("OnFocusedRowChanged Projects Count: " + project.Count);
            // Returns the same list instance, with icon and parentkeyForDevExpress set on every
            // node.
            return project;
		}

		public async Task OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
		{
		}
		#endregion

		#region Project
		private void AddProject()
		{
			// The tab title is the localized "AddProject" text followed by the current date in the
			// current culture's long date format. The New type sets it apart from the Project tabs
			// sent by OnRowClick, and it carries no id string and no nodes.
			ProjectService.ProjectTabSubject.Next(new CommonProjectTab() { Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}", Type = EProjectTabType.New });
		}
		#endregion

		#region Details/Card View logic		
		private void ColumnChooserButton_Click()
		{
			// Needs the grid reference held in _projectListReference; the chooser lists that
			// grid's columns.
			_projectListReference.ShowColumnChooser();
		}

		private void ToggleProjectListView(Boolean isDetailsView)
		{
			// Only sets the flag; the component re-renders after the event handler returns, and
			// the markup then picks the layout from this value.
			IsDetailsViewProjectList = isDetailsView;
		}
        #endregion

        #region Dev-Feature Flag: ONLY for temp. testing purposes, DELETE BEFORE RELEASE
        /// <summary>
        /// This function ONLY applies settings needed for testing the design.
        /// Those makes no sense and should be deleted as soon as the logic kicks in.
        /// </summary>
        private void ApplyFakeSettingsForTesting()
		{
			Int32 i = 0;

			foreach (ProjectListEntry item in _projectList)
			{
				i++;

                item.icon = "/images/PersonPreview.png";

                if (i % 2 == 0)
				{
					item.icon = "/images/de-DE.svg";
				}

				if (i % 7 == 0)
				{
					item.icon = "/images/en-US.svg";
				}

				// we do not have any logo yet, so i created a random image which is also not even square
				if (i % 9 == 0)
				{
					item.icon = "/images/Obvozo_Logo.png";
				}

				if (i % 11 == 0)
				{
					item.icon = "/images/en-GB.svg";
				}

				// just another pic
				if (i % 13 == 0)
				{
					item.icon = "/images/SplashLogin.png";
				}

				// the last is a square image
				if (i % 17 == 0)
				{
					item.icon = "/images/pdm_Logo_Quadrat.png";
				}
			}

            _bLoadingVisible = false;
        }
		#endregion
	}
}
