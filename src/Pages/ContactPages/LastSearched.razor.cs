/*
 * Lists the project addresses in a clickable grid behind a loading panel and turns clicks into
 * contact tabs. A row click builds a Person ContactTab from the clicked row's first names and name
 * string. The Add Contact button builds a New tab. Both tabs are pushed through
 * ContactService.ContactTabSubject.Next. The loading panel is cleared as soon as the address
 * request returns, with no added delay.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Services;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Shared.Enums;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Pages.ContactPages
{
    public class LastSearched : ComponentBase
    {
        /// <summary>
        /// Supplies ContactTabSubject, the channel both click handlers publish tabs through.
        /// </summary>
        [Inject] public ContactService ContactService { get; set; } = null!;

        /// <summary>
        /// Shown from the first render and cleared once the address request completes, whether
        /// or not rows arrive.
        /// </summary>
        bool isLoading = true;

        [Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;

        IGrid? GridReference { get; set; }

        List<ProjectAdress>? AddressData {  set; get; }

        protected override async Task OnInitializedAsync()
        {
            isLoading = true;
            // The first render happens at the await below, so the grid starts out with this empty
            // list.
            AddressData = new List<ProjectAdress>();

            // Fetches the same address endpoint as the favourites page; the result may be null.
            AddressData = await DataService.GetDataFromWebApiWithParams<List<ProjectAdress>>("/project/addresses");

            // Cleared before the row check, so the panel lifts for empty and null results as well.
            isLoading = false;

            // The explicit redraw happens only when rows arrived. Otherwise the automatic render
            // after OnInitializedAsync completes shows the lifted panel.
            if (AddressData is not null && AddressData.Count > 0)
            {
                StateHasChanged();
            }

            await base.OnInitializedAsync();
        }

        /// <summary>
        /// VisibleIndex is the row's position as the grid currently shows it, so the values read
        /// come from the row the user clicked, under any sort, filter or page.
        /// </summary>
        void OnRowClick(GridRowClickEventArgs e) {
            ContactService.ContactTabSubject.Next(new ContactTab
            {
				Type = EContactTabType.Person,
                Name = $"{e.Grid.GetRowValue(e.VisibleIndex, "ci_firstnames")} ({e.Grid.GetRowValue(e.VisibleIndex, "ci_namestring")})"
            });
        }

        /// <summary>
        /// Every click publishes a tab with the same fixed name "NewContact".
        /// </summary>
        void OnAddContact() {
            ContactService.ContactTabSubject.Next(new ContactTab
			{
				Type = EContactTabType.New,
				Name = "NewContact",
			});
		}

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ViewLayout>(0);
            builder.AddComponentParameter(1, "OffsetY", (double?)8);
            builder.AddComponentParameter(2, "ViewHeaderInline", true);
            builder.AddComponentParameter(3, "ViewHeadline", (string)Localizer["LastSearched"]);
            builder.AddAttribute(4, "ViewActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<DxButton>(5);
                // The parameterless handler is wrapped as a MouseEventArgs callback; the click's
                // event data is discarded.
                actions.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddContact));
                actions.AddComponentParameter(7, "IconCssClass", "ph-thin ph-plus");
                actions.AddComponentParameter(8, "IconPosition", ButtonIconPosition.BeforeText);
                actions.AddComponentParameter(9, "RenderStyle", ButtonRenderStyle.Primary);
                actions.AddComponentParameter(10, "Text", (string)Localizer["AddContact"]);
                actions.CloseComponent();
            }));
            builder.AddAttribute(11, "ViewBody", (RenderFragment)(body =>
            {
                body.OpenComponent<DxLoadingPanel>(12);
                body.AddComponentParameter(13, "ApplyBackgroundShading", true);
                body.AddComponentParameter(14, "IndicatorAreaVisible", false);
                body.AddComponentParameter(15, "IsContentBlocked", true);
                body.AddComponentParameter(16, "Text", (string)Localizer["AddressesAreLoading"]);
                body.AddComponentParameter(17, "Visible", isLoading);
                // Writes the panel's own visibility changes back into isLoading.
                body.AddComponentParameter(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => isLoading = value));
                body.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<DxGrid>(20);
                    content.AddComponentParameter(21, "AllowSelectRowByClick", true);
                    content.AddComponentParameter(22, "CssClass", "pdm-grid");
                    content.AddComponentParameter(23, "Data", AddressData);
                    content.AddComponentParameter(24, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
                    // Only paging is used here; unlike the favourites grid, this one sets no
                    // virtual scrolling and no focused row.
                    content.AddComponentParameter(25, "PageSize", 10);
                    // Each row click publishes a new tab; the grid's own selection is left to
                    // AllowSelectRowByClick.
                    content.AddComponentParameter(26, "RowClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, OnRowClick));
                    content.AddAttribute(27, "Columns", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<DxGridDataColumn>(28);
                        columns.AddComponentParameter(29, "Caption", "Vorname");
                        columns.AddComponentParameter(30, "FieldName", "ci_firstnames");
                        columns.AddComponentParameter(31, "Width", "10rem");
                        columns.CloseComponent();
                        columns.AddMarkupContent(32, "\r\n\r\n\t\t\t\t\t");
                        columns.OpenComponent<DxGridDataColumn>(33);
                        columns.AddComponentParameter(34, "Caption", "Firma/Name");
                        columns.AddComponentParameter(35, "FieldName", "ci_namestring");
                        columns.AddComponentParameter(36, "Width", "100%");
                        columns.CloseComponent();
                        columns.AddMarkupContent(37, "\r\n\r\n\t\t\t\t\t");
                        columns.OpenComponent<DxGridDataColumn>(38);
                        columns.AddComponentParameter(39, "Caption", "Land");
                        columns.AddComponentParameter(40, "FieldName", "country_name");
                        columns.AddComponentParameter(41, "Width", "15rem");
                        columns.CloseComponent();
                    }));
                    // The cast to DxGrid narrows the captured component to the grid type before it
                    // is stored as IGrid.
                    content.AddComponentReferenceCapture(42, reference => GridReference = (DxGrid)reference);
                    content.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
	}
}
