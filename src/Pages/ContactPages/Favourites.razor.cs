/*
 * Fetches project addresses from the web API and lists them in a focusable, single-selection grid
 * under a blocking loading panel. Beside the grid, a ContactDetails panel shows the focused row.
 * isLoading starts true, so the panel covers the grid from the first render, and
 * OnInitializedAsync clears it once the request returns. When rows arrive, the panel stays up for
 * a further 1.5 seconds. OnFocusedRowChanged stores the focused item in SingleContactReference,
 * and the render that follows the event hands it to ContactDetails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using pdmBusinessLogic.Views.Projects;
using DorlaBex.Shared.Components.Contacts;
using Microsoft.AspNetCore.Components.Web;

namespace DorlaBex.Pages.ContactPages
{
    public class Favourites : ComponentBase
    {
        [Inject] public ContactService ContactService { get; set; } = null!;

        /// <summary>
        /// True from construction, so the panel is visible on the first render, before any data
        /// exists.
        /// </summary>
        bool isLoading = true;
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Starts as an empty ProjectAdress, so ContactDetails gets a non-null object before any
        /// row is focused.
        /// </summary>
        ProjectAdress SingleContactReference = new ProjectAdress();

        [Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;
        IGrid? GridReference { get; set; }

        List<ProjectAdress>? AddressData { get; set; }

        protected override async Task OnInitializedAsync()
        {
            isLoading = true;

            // Blazor renders for the first time when the method yields at the await below, so the
            // grid is first drawn with this empty list.
            AddressData = new List<ProjectAdress>();

            // The result may be null; the log line and the check below both allow for that.
            AddressData = await DataService.GetDataFromWebApiWithParams<List<ProjectAdress>>("/project/addresses");

            // The ?. makes the count text null when there is no list, and string concatenation
            // turns it into an empty suffix.
            Logger.Info("------> OnInitializedAsync Contacts.razor (before checking AddressData on null and > 0): " + AddressData?.Count.ToString());

            // On a null or empty result the loading panel is lifted at once, leaving the grid
            // empty but usable.
            if (AddressData is not null && AddressData.Count > 0)
            {
                Logger.Info("------> OnInitializedAsync Contacts.razor (before trying to select row): " + AddressData.Count.ToString());
                // Keeps the panel up 1500 ms after the rows arrive before lifting it.
                // StateHasChanged then redraws at once with isLoading false.
                await Task.Delay(1500);
                isLoading = false;
                StateHasChanged();
            }
            else
            {
                // No explicit redraw is needed here, because Blazor renders again after
                // OnInitializedAsync completes.
                isLoading = false;
            }

            await base.OnInitializedAsync();
        }


         /// <summary>
         /// Runs when grid focus moves; because the EventCallback targets this component, a
         /// re-render follows and ContactDetails receives the new item.
         /// </summary>
         private void OnFocusedRowChanged(GridFocusedRowChangedEventArgs e)
         {
            Logger.Info("------> OnFocusedRowChanged:  before if ");
            // Both checks guard the case where focus leaves every row, so the previous contact
            // stays shown.
            if (e is not null && e.DataItem is not null)
             {
                // DataItem is the row object taken from AddressData.
                SingleContactReference = e.DataItem as ProjectAdress;
                 Logger.Info("------> OnFocusedRowChanged:  e.DataItem" + SingleContactReference.ci_namestring + "================++++++++++++++++++++++++");
             }
         }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ViewLayout>(0);
            builder.AddComponentParameter(1, "OffsetY", (double?)8);
            builder.AddComponentParameter(2, "ViewHeaderInline", true);
            builder.AddComponentParameter(3, "ViewHeadline", (string)Localizer["Favourites"]);
            builder.AddAttribute(4, "ViewActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<DxButton>(5);
                actions.AddComponentParameter(6, "IconCssClass", "ph-thin ph-plus");
                actions.AddComponentParameter(7, "IconPosition", ButtonIconPosition.BeforeText);
                actions.AddComponentParameter(8, "RenderStyle", ButtonRenderStyle.Primary);
                actions.AddComponentParameter(9, "Text", (string)Localizer["AddContact"]);
                actions.CloseComponent();
            }));
            builder.AddAttribute(10, "ViewBody", (RenderFragment)(body =>
            {
                body.OpenComponent<DxLoadingPanel>(11);
                body.AddComponentParameter(12, "ApplyBackgroundShading", true);
                body.AddComponentParameter(13, "IndicatorAreaVisible", false);
                body.AddComponentParameter(14, "IsContentBlocked", true);
                body.AddComponentParameter(15, "Text", (string)Localizer["AddressesAreLoading"]);
                body.AddComponentParameter(16, "Visible", isLoading);
                // Lets the panel write its visibility back into isLoading, keeping the field and
                // the panel in step.
                body.AddComponentParameter(17, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => isLoading = value));
                body.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<DxGrid>(19);
                    content.AddComponentParameter(20, "AllowSelectRowByClick", true);
                    content.AddComponentParameter(21, "CssClass", "pdm-grid");
                    // Bound to the current list each render, so replacing AddressData replaces the
                    // grid's rows.
                    content.AddComponentParameter(22, "Data", AddressData);
                    content.AddComponentParameter(23, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
                    content.AddComponentParameter(24, "FocusedRowChanged", EventCallback.Factory.Create<GridFocusedRowChangedEventArgs>(this, OnFocusedRowChanged));
                    content.AddComponentParameter(25, "FocusedRowEnabled", true);
                    content.AddComponentParameter(26, "PageSize", 10);
                    content.AddComponentParameter(27, "SelectionMode", GridSelectionMode.Single);
                    // A null list gives null > 10, which is false. With 11 rows virtual scrolling
                    // is on; with 10 or fewer it is off and PageSize paging applies.
                    content.AddComponentParameter(28, "VirtualScrollingEnabled", AddressData?.Count > 10);
                    content.AddAttribute(29, "Columns", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<DxGridDataColumn>(30);
                        columns.AddComponentParameter(31, "Caption", "Vorname");
                        columns.AddComponentParameter(32, "FieldName", "ci_firstnames");
                        columns.AddComponentParameter(33, "Width", "10rem");
                        columns.CloseComponent();
                        columns.AddMarkupContent(34, "\r\n\r\n\t\t\t\t\t");
                        columns.OpenComponent<DxGridDataColumn>(35);
                        columns.AddComponentParameter(36, "Caption", "Firma/Name");
                        columns.AddComponentParameter(37, "FieldName", "ci_namestring");
                        columns.AddComponentParameter(38, "Width", "100%");
                        columns.CloseComponent();
                        columns.AddMarkupContent(39, "\r\n\r\n\t\t\t\t\t");
                        columns.OpenComponent<DxGridDataColumn>(40);
                        columns.AddComponentParameter(41, "Caption", "Land");
                        columns.AddComponentParameter(42, "FieldName", "country_name");
                        columns.AddComponentParameter(43, "Width", "15rem");
                        columns.CloseComponent();
                    }));
                    // The cast to DxGrid narrows the captured component to the grid type before it
                    // is stored as IGrid.
                    content.AddComponentReferenceCapture(44, reference => GridReference = (DxGrid)reference);
                    content.CloseComponent();
                }));
                body.CloseComponent();
                // The focused contact's details show beside the list.
                body.OpenComponent<ContactDetails>(45);
                // Passes whatever SingleContactReference holds at this render; it changes only in
                // OnFocusedRowChanged.
                body.AddComponentParameter(46, "SingleContact", SingleContactReference);
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
