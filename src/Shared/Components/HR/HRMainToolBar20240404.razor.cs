/*
 * Builds a DevExpress toolbar in C# code rather than Razor markup. BuildRenderTree wraps a
 * DxToolbar in a div and gives it BuildMainItems as its Items fragment. BuildMainItems adds four
 * top-level items, and two of them carry nested fragments (BuildNewItems and BuildEditItems) that
 * render their submenu entries. Each item is emitted through AddToolbarItem, which passes one of
 * the component's EventCallback parameters on as that item's Click, so the component that supplies
 * the parameters does the actual work.
 */
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
 

namespace DorlaBex.Shared.Components.HR
{
	public class HRMainToolBar20240404 : ComponentBase
	{
		/// <summary>
		/// Added as CssClass to every toolbar item, including submenu entries, so a change here
		/// restyles the whole toolbar.
		/// </summary>
		private const string ItemCssClass = "btn btn-link custom-btn-link ";

		/// <summary>
		/// Filled by dependency injection before the first render, so BuildRenderTree can use it.
		/// Its indexer returns a LocalizedString, which converts implicitly to the string text and
		/// tooltip arguments of AddToolbarItem.
		/// </summary>
		[Inject]
		private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null;

		/// <summary>
		/// Each callback parameter below belongs to exactly one toolbar item. A parameter the
		/// parent leaves unset stays a default EventCallback, so clicking that item invokes
		/// nothing.
		/// </summary>
		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackDocuments { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsWord { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsExcel { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsPDF { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsScheduler { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsMail { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsSubfolder { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackDocuments2 { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackOpen { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackReserve { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackRelease { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsLock { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsUnlock { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsProperties { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackdocumentsFollowup { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackCopyMenue { get; set; }

		[Parameter]
		public EventCallback<ToolbarItemClickEventArgs> CallbackSaveMenue { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The sequence numbers 0 to 3 are fixed literals so that Blazor's render-tree diffing
			// can match each frame to the same frame on every render.
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "Generated-DXToolbar");
			builder.OpenComponent<DxToolbar>(2);
			// The cast turns the method group into a RenderFragment, so DxToolbar calls
			// BuildMainItems whenever it renders its item list.
			builder.AddAttribute(3, "Items", (RenderFragment)BuildMainItems);
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// Sequences advance in steps of 10 because AddToolbarItem uses sequence through
		/// sequence+8. For example, the item at 10 takes 10 to 18 and stays clear of the item at
		/// 20. A smaller step would make neighbouring items share sequence numbers.
		/// </summary>
		private void BuildMainItems(RenderTreeBuilder builder)
		{
			// Passing BuildNewItems as the last argument makes this item a dropdown whose entries
			// come from that method. The Edit item on the next line works the same way with
			// BuildEditItems.
			AddToolbarItem(builder, 0, true, CallbackDocuments, "Documents", "oi oi-plus PDM_Icon_Color_NewDocuments_100_149_237 ", Localizer["MTB_New"], Localizer["TT_MTB_NewObjs"], BuildNewItems);
			AddToolbarItem(builder, 10, true, CallbackDocuments2, "Documente", "oi oi-pencil PDM_Icon_Color_ButtonEdit_255_20_0 ", Localizer["MTB_Edit"], Localizer["TT_MTB_NewObjs"], BuildEditItems);
			AddToolbarItem(builder, 20, true, CallbackCopyMenue, "Copy", "oi oi-layers PDM_Icon_Color_ButtonEdit_255_20_0 ", Localizer["MTB_Copy"], Localizer["TT_MTB_Copy"]);
			AddToolbarItem(builder, 30, true, CallbackSaveMenue, "Copy", "oi oi-box PDM_Icon_Color_ButtonSave_255_20_0 ", Localizer["MTB_Save"], Localizer["MTB_Save"]);
		}

		/// <summary>
		/// Renders inside the New item's dropdown, with its own sequence range that starts again at
		/// 0 because it is a separate fragment. The button texts here are literal strings, and only
		/// the tooltips go through the localizer.
		/// </summary>
		private void BuildNewItems(RenderTreeBuilder builder)
		{
			AddToolbarItem(builder, 0, true, CallbackdocumentsWord, "Documents", "tb-icon tb-icon-bold PDM_Icon_Color_Button2_0_0_255 ", "Word", Localizer["TT_MTB_NewWordDoc"]);
			AddToolbarItem(builder, 10, true, CallbackdocumentsExcel, "Documents", "tb-icon tb-icon-italic PDM_Icon_Color_Button3_0_128_0 ", "Excel", Localizer["TT_MTB_NewExcelDoc"]);
			AddToolbarItem(builder, 20, true, CallbackdocumentsPDF, "Documents", "tb-icon tb-icon-underline PDM_Icon_Color_Button4_220_20_60 ", "PDF", Localizer["TT_MTB_NewPDFDoc"]);
			AddToolbarItem(builder, 30, true, CallbackdocumentsScheduler, "Documents", "oi oi-clock PDM_Icon_Color_Button5_255_0_0 ", "Scheduler", Localizer["TT_MTB_NewPDFDoc"]);
			AddToolbarItem(builder, 40, true, CallbackdocumentsMail, "Documents", "oi oi-envelope-closed PDM_Icon_Color_ButtonMail_255_0_0 ", "Mail", Localizer["TT_MTB_NewPDFDoc"]);
			AddToolbarItem(builder, 50, true, CallbackdocumentsSubfolder, "Documents", "tb-icon tb-icon-underline PDM_Icon_Color_Subfolder_255_0_0 ", "Subfolder", Localizer["TT_MTB_NewSubfolder"]);
		}

		/// <summary>
		/// Items with beginGroup false (Release, Unlock and Followup) join the group opened by the
		/// item before them instead of starting a new one. This gives pairs such as Reserve/Release
		/// and Lock/Unlock.
		/// </summary>
		private void BuildEditItems(RenderTreeBuilder builder)
		{
			AddToolbarItem(builder, 0, true, CallbackOpen, "Oeffnen", "tb-icon tb-icon-bold PDM_Icon_Color_ButtonOpen_165_42_42 ", Localizer["MTB_Open"], Localizer["TT_MTB_Open"]);
			AddToolbarItem(builder, 10, true, CallbackReserve, "Group_Reservieren", "oi oi-lock-locked PDM_Icon_Color_Button8_165_42_42 ", "Reservieren", Localizer["MTB_Open"]);
			AddToolbarItem(builder, 20, false, CallbackRelease, "Group_Reservieren", "oi oi-lock-unlocked PDM_Icon_Color_Button8_188_143_143 ", Localizer["MTB_Release"], Localizer["MTB_Release"]);
			AddToolbarItem(builder, 30, true, CallbackdocumentsLock, "Group_Lock", "oi oi-lock-locked PDM_Icon_Color_ButtonLock_255_0_0 ", Localizer["MTB_Lock"], Localizer["MTB_Lock"]);
			AddToolbarItem(builder, 40, false, CallbackdocumentsUnlock, "Group_Lock", "oi oi-lock-unlocked PDM_Icon_Color_ButtonUnlock_0_100_0 ", Localizer["MTB_Unlock"], Localizer["MTB_Unlock"]);
			AddToolbarItem(builder, 50, true, CallbackdocumentsProperties, "Group_Lock", "oi oi-lock-unlocked PDM_Icon_Color_ButtonProperties_0_100_0 ", Localizer["MTB_Properties"], Localizer["MTB_Properties"]);
			AddToolbarItem(builder, 60, false, CallbackdocumentsFollowup, "Group_Lock", "oi oi-lock-unlocked PDM_Icon_Color_ButtonProperties_0_100_0 ", Localizer["MTB_SubmitFollowup"], Localizer["MTB_SubmitFollowup"]);
		}

		/// <summary>
		/// Emits one DxToolbarItem. The item's parameters take the offsets sequence+1 to
		/// sequence+7, and the optional Items fragment takes sequence+8. Every caller must
		/// therefore space its sequence values at least nine apart. The factory call turns the
		/// received EventCallback into the Click parameter, so the click is dispatched to the
		/// callback the parent supplied.
		/// </summary>
		private void AddToolbarItem(RenderTreeBuilder builder, int sequence, bool beginGroup, EventCallback<ToolbarItemClickEventArgs> click, string groupName, string iconCssClass, string text, string tooltip, RenderFragment items = null)
		{
			builder.OpenComponent<DxToolbarItem>(sequence);
			builder.AddComponentParameter(sequence + 1, "BeginGroup", beginGroup);
			builder.AddComponentParameter(sequence + 2, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, click));
			builder.AddComponentParameter(sequence + 3, "CssClass", ItemCssClass);
			builder.AddComponentParameter(sequence + 4, "GroupName", groupName);
			builder.AddComponentParameter(sequence + 5, "IconCssClass", iconCssClass);
			builder.AddComponentParameter(sequence + 6, "Text", text);
			builder.AddComponentParameter(sequence + 7, "Tooltip", tooltip);
			// With no fragment the Items parameter is never set, and the item renders as a plain
			// button without a submenu. Only the New and Edit items pass one.
			if (items != null)
			{
				builder.AddComponentParameter(sequence + 8, "Items", items);
			}
			builder.CloseComponent();
		}

		/// <summary>
		/// Returns an already completed task and ignores args. The same holds for every On… handler
		/// below, and none of them is referenced by the toolbar items built above, which use the
		/// parameter callbacks directly.
		/// </summary>
		private async Task OnCallbackDocuments(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsWord(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsExcel(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsPDF(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsScheduler(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsMail(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsSubfolder(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackDocuments2(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackOpen(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackReserve(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackRelease(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsLock(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsUnlock(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsProperties(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackdocumentsFollowup(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		private async Task OnCallbackCopyMenue(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}

		/// <summary>
		/// Like the handlers above, this one finishes immediately and has no effect on the Save
		/// item. That item's click is routed only through CallbackSaveMenue.
		/// </summary>
		private async Task OnCallbackSaveMenue(ToolbarItemClickEventArgs args)
		{
			await Task.CompletedTask;
		}
	}
}
