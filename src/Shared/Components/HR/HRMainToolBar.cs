/*
 * Builds a fixed, localized command toolbar: a Bootstrap card div holding one DevExpress
 * DxToolbar. The toolbar's Items fragment lays out fourteen top-level DxToolbarItem buttons in
 * three runs, each opened by BeginGroup: nine document commands, four extension commands and one
 * help entry. Nine of these buttons carry their own Items fragment, which gives them a drop-down
 * list. The other five render custom icon-and-label content and bind onclick to DummyClick. The
 * only state read is the injected localizer, queried whenever a fragment runs, so captions and
 * tooltips follow the current culture's resources, while some entries use literal German text.
 */
#nullable disable
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.HR
{
    /// <summary>
    /// It declares no [Parameter] members, so a parent can't change its content. Every render
    /// rebuilds the same tree, and only the localized strings can differ between renders. The whole
    /// layout lives in the BuildRenderTree override below.
    /// </summary>
    public class HRMainToolBar : ComponentBase
    {
        /// <summary>
        /// Blazor sets [Inject] properties before the first render whatever their accessibility, so
        /// private works here. If no IStringLocalizer&lt;Resource&gt; is registered, creating the
        /// component throws. The default! initializer only quiets the nullable warning, and the
        /// injected value replaces it before BuildRenderTree can run.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = default!;

        /// <summary>
        /// This is the target of the five onclick callbacks. Returning Task lets
        /// EventCallback.Factory.Create bind it as a Func&lt;Task&gt;. ComponentBase's event
        /// handling calls StateHasChanged once the handler returns, and calls it a second time only
        /// if the returned task was still running at that point.
        /// </summary>
        private async Task DummyClick()
        {

        }
        /// <summary>
        /// Every Open call is matched by a Close in reverse order. Attributes and parameters must
        /// be added right after their Open and before any child frame, or the builder throws.
        /// Sequence numbers are literals that ascend in source order, and the renderer pairs frames
        /// across renders by them. A new entry should therefore get fresh ascending literals; gaps
        /// are fine, but values computed at runtime are not. Numbering continues through the nested
        /// fragments even though each fragment writes through its own builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The div is a plain HTML element, so this class is an ordinary attribute. card and
            // p-2 give the Bootstrap card box and padding. The third class name is not a Bootstrap
            // class and comes from the application's own stylesheet.
            __builder.AddAttribute(1, "class", "card p-2 PDM-Toolbar-Backrground");
            // The toolbar receives a single parameter, Items, so every other DxToolbar setting
            // keeps its default.
            __builder.OpenComponent<global::DevExpress.Blazor.DxToolbar>(2);
            // Items is a RenderFragment: a delegate the toolbar invokes during its own render with
            // its own builder (__builder2), not during this component's render. The Localizer
            // lookups inside therefore run each time the toolbar renders its items.
            __builder.AddAttribute(3, "Items", (RenderFragment)((__builder2) => {
                // This is the first top-level item and the start of the first run. The next
                // top-level BeginGroup appears only on the keyword-search button, so the eight
                // buttons after this one (Edit through Refresh) stay in the same run.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(4);
                __builder2.AddComponentParameter(5, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                // Like the other top-level buttons, it passes class as a component parameter
                // rather than as an element attribute, because this frame is a component and not
                // an HTML element.
                __builder2.AddComponentParameter(6, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(7, "GroupName", "Documents");
                __builder2.AddComponentParameter(8, "IconCssClass", "oi oi-plus");
                __builder2.AddComponentParameter(9, "Name", "Button2");
                // Localizer["..."] yields a LocalizedString. TypeCheck<string> forces its implicit
                // conversion to string, so the parameter receives the localized value rather than
                // the wrapper. Every localized Text and Tooltip below uses the same pattern.
                __builder2.AddComponentParameter(10, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_New"]));
				__builder2.AddComponentParameter(11, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_NewObjs"]));
                // This nested Items fragment writes through a third builder (__builder3) and adds
                // six entries: Word, Excel, PDF, Scheduler, Mail and Unterordner. None of them
                // sets BeginGroup, so the list forms a single run.
                __builder2.AddAttribute(12, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(13);
                    __builder3.AddComponentParameter(14, "GroupName", "bold");
                    __builder3.AddComponentParameter(15, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(16, "Text", "Word");
					__builder3.AddComponentParameter(17, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_NewWordDoc"]));
                    __builder3.CloseComponent();
					// This whitespace-only markup frame sits between entries and takes a sequence
					// number of its own. That is why the Excel entry opens at 19: the Word entry
					// ends at 17, and this frame uses 18.
					__builder3.AddMarkupContent(18, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(19);
                    __builder3.AddComponentParameter(20, "GroupName", "italic");
                    __builder3.AddComponentParameter(21, "IconCssClass", "tb-icon tb-icon-italic");
                    __builder3.AddComponentParameter(22, "Text", "Excel");
					__builder3.AddComponentParameter(23, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_NewExcelDoc"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(24, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(25);
                    __builder3.AddComponentParameter(26, "GroupName", "underline");
                    __builder3.AddComponentParameter(27, "IconCssClass", "tb-icon tb-icon-underline");
                    __builder3.AddComponentParameter(28, "Text", "PDF");
                    // This tooltip is literal text, unlike the Word and Excel tooltips, so it
                    // stays the same in every culture and needs no resource entry.
                    __builder3.AddComponentParameter(29, "Tooltip", "Neues PDF-Dokument anlegen");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(30, "\r\n\t\t\t\t\t");
					// Scheduler and Mail set no Tooltip and use literal captions, so both entries
					// look the same in every culture.
					__builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(31);
					__builder3.AddComponentParameter(32, "GroupName", "underline");
					__builder3.AddComponentParameter(33, "IconCssClass", "oi oi-clock");
					__builder3.AddComponentParameter(34, "Text", "Scheduler");
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(35, "\r\n\t\t\t\t\t");
					__builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(36);
					__builder3.AddComponentParameter(37, "GroupName", "underline");
					__builder3.AddComponentParameter(38, "IconCssClass", "oi oi-envelope-closed");
					__builder3.AddComponentParameter(39, "Text", "Mail");
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(40, "\r\n\t\t\t\t\t");
					__builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(41);
					__builder3.AddComponentParameter(42, "GroupName", "underline");
					__builder3.AddComponentParameter(43, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(44, "Text", "Unterordner");
					// The caption is literal, but the tooltip reads TT_MTB_NewSubfolder, so only
					// the tooltip follows the culture.
					__builder3.AddComponentParameter(45, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_NewSubfolder"]));
					__builder3.CloseComponent();
                }
                ));
                // This closes the New item's component frame. The Items fragment passed at
                // sequence 12 is only a delegate, so none of its Open and Close calls count toward
                // this pairing.
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(46, "\r\n\r\n\t\t\t");
                // The second top-level button, Edit, has a drop-down. Its caption and tooltip both
                // come from the localizer.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(47);
                __builder2.AddComponentParameter(48, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(49, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(50, "IconCssClass", "oi oi-pencil");
                __builder2.AddComponentParameter(51, "Name", "Button3");
                __builder2.AddComponentParameter(52, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Edit"]));
                __builder2.AddComponentParameter(53, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Edit"]));
                // The list has seven entries, split by BeginGroup into four runs: Open alone (56),
                // two Reservieren entries (64, 70), two Sperren entries (75, 80) and two
                // Eigenschaften entries (86, 91). An entry without BeginGroup joins the run opened
                // by the nearest earlier entry that sets it.
                __builder2.AddAttribute(54, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(55);
                    __builder3.AddComponentParameter(56, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(57, "GroupName", "Oeffnen");
                    __builder3.AddComponentParameter(58, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(59, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Open"]));
					__builder3.AddComponentParameter(60, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Open"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(61, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(62);
                    __builder3.AddComponentParameter(63, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(64, "GroupName", "Reservieren");
                    __builder3.AddComponentParameter(65, "IconCssClass", "oi oi-lock-locked");
                    // This is the only entry in the Edit list with a literal caption; the other
                    // six read MTB_ keys.
                    __builder3.AddComponentParameter(66, "Text", "Reservieren");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(67, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(68);
                    __builder3.AddComponentParameter(69, "GroupName", "Reservieren");
                    __builder3.AddComponentParameter(70, "IconCssClass", "oi oi-lock-unlocked");
					// MTB_Release is read here and again as the caption of the top-level release
					// button, so editing that one resource changes both texts.
					__builder3.AddComponentParameter(71, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Release"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(72, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(73);
                    __builder3.AddComponentParameter(74, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(75, "GroupName", "Sperren");
                    __builder3.AddComponentParameter(76, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(77, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Lock"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(78, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(79);
                    __builder3.AddComponentParameter(80, "GroupName", "Sperren");
                    __builder3.AddComponentParameter(81, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(82, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Unlock"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(83, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(84);
                    __builder3.AddComponentParameter(85, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(86, "GroupName", "Eigenschaften");
                    __builder3.AddComponentParameter(87, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(88, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Properties"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(89, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(90);
                    __builder3.AddComponentParameter(91, "GroupName", "Eigenschaften");
                    __builder3.AddComponentParameter(92, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(93, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_SubmitFollowup"]));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(94, "\r\n\r\n\t\t\t");
                // The third top-level button holds copy and transfer commands. Its caption and
                // tooltip come from MTB_Copy and TT_MTB_Copy.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(95);
                __builder2.AddComponentParameter(96, "class", " btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(97, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(98, "IconCssClass", "oi oi-layers");
                __builder2.AddComponentParameter(99, "Name", "Button3");
                __builder2.AddComponentParameter(100, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Copy"]));
                __builder2.AddComponentParameter(101, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Copy"]));
                // The five entries form two runs. Three share GroupName Copy, starting with
                // BeginGroup at 104; two share GroupName Duplizieren, starting at 120. No entry in
                // this list sets a Tooltip.
                __builder2.AddAttribute(102, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(103);
                    __builder3.AddComponentParameter(104, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(105, "GroupName", "Copy");
                    __builder3.AddComponentParameter(106, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(107, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Open"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(108, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(109);
                    __builder3.AddComponentParameter(110, "GroupName", "Copy");
                    __builder3.AddComponentParameter(111, "IconCssClass", "oi oi-lock-locked");
					__builder3.AddComponentParameter(112, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Cut"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(113, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(114);
                    __builder3.AddComponentParameter(115, "GroupName", "Copy");
                    __builder3.AddComponentParameter(116, "IconCssClass", "oi oi-lock-unlocked");
					__builder3.AddComponentParameter(117, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Paste"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(118, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(119);
                    __builder3.AddComponentParameter(120, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(121, "GroupName", "Duplizieren");
                    __builder3.AddComponentParameter(122, "IconCssClass", "tb-icon tb-icon-underline");
                    // The Duplizieren caption is literal, while the Download entry after it reads
                    // MTB_Download.
                    __builder3.AddComponentParameter(123, "Text", "Duplizieren");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(124, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(125);
                    __builder3.AddComponentParameter(126, "GroupName", "Duplizieren");
                    __builder3.AddComponentParameter(127, "IconCssClass", "tb-icon tb-icon-underline");
					__builder3.AddComponentParameter(128, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Download"]));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(129, "\r\n\r\n\t\t\t");
                // The fourth top-level button is a save menu. Its caption and tooltip come from
                // MTB_Save and TT_MTB_Save.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(130);
                __builder2.AddComponentParameter(131, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(132, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(133, "IconCssClass", "oi oi-box");
                __builder2.AddComponentParameter(134, "Name", "Button3");
                __builder2.AddComponentParameter(135, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Save"]));
				__builder2.AddComponentParameter(136, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Save"]));
                // The four entries form one run: only the first (139) sets BeginGroup, and all
                // four share GroupName Speichern. Captions and tooltips all read TT_-prefixed
                // keys, so these eight keys must exist in the resources: NewVersion and
                // SaveNewVersion, Link and SaveLink, PDF and SaveAsPDF, ZIP and SaveAsZIP.
                __builder2.AddAttribute(137, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(138);
                    __builder3.AddComponentParameter(139, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(140, "GroupName", "Speichern");
                    __builder3.AddComponentParameter(141, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(142, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_NewVersion"]));
					__builder3.AddComponentParameter(143, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SaveNewVersion"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(144, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(145);
                    __builder3.AddComponentParameter(146, "GroupName", "Speichern");
                    __builder3.AddComponentParameter(147, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(148, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Link"]));
					__builder3.AddComponentParameter(149, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SaveLink"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(150, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(151);
                    __builder3.AddComponentParameter(152, "GroupName", "Speichern");
                    __builder3.AddComponentParameter(153, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(154, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_PDF"]));
					__builder3.AddComponentParameter(155, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SaveAsPDF"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(156, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(157);
                    __builder3.AddComponentParameter(158, "GroupName", "Speichern");
                    __builder3.AddComponentParameter(159, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(160, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_ZIP"]));
					__builder3.AddComponentParameter(161, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SaveAsZIP"]));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(162, "\r\n\r\n\t\t\t");
                // The fifth top-level button is a send menu. Its caption and tooltip come from
                // MTB_Send and TT_MTB_Send.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(163);
                __builder2.AddComponentParameter(164, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(165, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(166, "IconCssClass", "oi oi-envelope-closed");
                __builder2.AddComponentParameter(167, "Name", "Button3");
                __builder2.AddComponentParameter(168, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Send"]));
                __builder2.AddComponentParameter(169, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Send"]));
                // The four entries form two runs. Three share GroupName Senden (BeginGroup at
                // 172), and the options entry opens its own run at 189. Only the first entry is
                // localized; the three after it use literal captions and set no tooltip.
                __builder2.AddAttribute(170, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(171);
                    __builder3.AddComponentParameter(172, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(173, "GroupName", "Senden");
                    __builder3.AddComponentParameter(174, "IconCssClass", "tb-icon tb-icon-bold");
					__builder3.AddComponentParameter(175, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_SendWithCoverLetter"]));
					__builder3.AddComponentParameter(176, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SendWithCoverLetter"]));
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(177, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(178);
                    __builder3.AddComponentParameter(179, "GroupName", "Senden");
                    __builder3.AddComponentParameter(180, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(181, "Text", "Per E-Mail");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(182, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(183);
                    __builder3.AddComponentParameter(184, "GroupName", "Senden");
                    __builder3.AddComponentParameter(185, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(186, "Text", "Per Messanger");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(187, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(188);
                    __builder3.AddComponentParameter(189, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(190, "GroupName", "Optionen");
                    __builder3.AddComponentParameter(191, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(192, "Text", "Versandoptionen");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(193, "\r\n\r\n\t\t\t");
                // The sixth top-level button is a print menu. Its caption and tooltip are
                // localized, but its entries are not.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(194);
                __builder2.AddComponentParameter(195, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(196, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(197, "IconCssClass", "oi oi-print");
                __builder2.AddComponentParameter(198, "Name", "Button3");
                __builder2.AddComponentParameter(199, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Print"]));
                __builder2.AddComponentParameter(200, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Print"]));
                // The four entries form two runs: the default-printer entry alone (203), then
                // three export entries starting at 209. Every caption in this list is literal
                // text, and none sets a tooltip.
                __builder2.AddAttribute(201, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(202);
                    __builder3.AddComponentParameter(203, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(204, "GroupName", "Drucken");
                    __builder3.AddComponentParameter(205, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(206, "Text", "Standarddrucker");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(207, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(208);
                    __builder3.AddComponentParameter(209, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(210, "GroupName", "Exportieren");
                    __builder3.AddComponentParameter(211, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(212, "Text", "Als TabTypeelle exportieren");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(213, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(214);
                    __builder3.AddComponentParameter(215, "GroupName", "Exportieren");
                    __builder3.AddComponentParameter(216, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(217, "Text", "Als Text exportieren");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(218, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(219);
                    __builder3.AddComponentParameter(220, "GroupName", "Exportieren");
                    __builder3.AddComponentParameter(221, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(222, "Text", "Projektattribute als Text exportieren");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(223, "\r\n\r\n\t\t\t");
                // The seventh top-level button is a release menu. It shares MTB_Release with the
                // Edit list entry above.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(224);
                __builder2.AddComponentParameter(225, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(226, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(227, "IconCssClass", "oi oi-lock-unlocked");
                __builder2.AddComponentParameter(228, "Name", "Button3");
                __builder2.AddComponentParameter(229, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Release"]));
				__builder2.AddComponentParameter(230, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Release"]));
                // BeginGroup is set on both the first (233) and second (239) entries, although
                // both use GroupName Freigeben. The fourth entry switches GroupName to NeueVersion
                // without setting BeginGroup, so it stays in the run opened at 239. BeginGroup and
                // GroupName are set independently here.
                __builder2.AddAttribute(231, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(232);
                    __builder3.AddComponentParameter(233, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(234, "GroupName", "Freigeben");
                    __builder3.AddComponentParameter(235, "IconCssClass", "oi oi-lock-unlocked");
                    __builder3.AddComponentParameter(236, "Text", "Freigeben");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(237, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(238);
                    __builder3.AddComponentParameter(239, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(240, "GroupName", "Freigeben");
                    __builder3.AddComponentParameter(241, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(242, "Text", "Alle Freigeben");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(243, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(244);
                    __builder3.AddComponentParameter(245, "GroupName", "Freigeben");
                    __builder3.AddComponentParameter(246, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(247, "Text", "Auswahl Freigeben");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(248, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(249);
                    __builder3.AddComponentParameter(250, "GroupName", "NeueVersion");
                    __builder3.AddComponentParameter(251, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(252, "Text", "Freigeben als neue Version");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(253, "\r\n\r\n\t\t\t");
                // The eighth top-level button is a delete menu. Its caption and tooltip come from
                // MTB_Delete and TT_MTB_Delete.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(254);
                __builder2.AddComponentParameter(255, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(256, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(257, "IconCssClass", "oi oi-x");
                __builder2.AddComponentParameter(258, "Name", "Button3");
                __builder2.AddComponentParameter(259, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Delete"]));
				__builder2.AddComponentParameter(260, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Delete"]));
                // The four entries form two runs: three share GroupName Loeschen (BeginGroup at
                // 263), and the last opens a new run at 279. All captions here are literal text.
                __builder2.AddAttribute(261, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(262);
                    __builder3.AddComponentParameter(263, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(264, "GroupName", "Loeschen");
                    __builder3.AddComponentParameter(265, "IconCssClass", "oi oi-x");
                    __builder3.AddComponentParameter(266, "Text", "Loeschen");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(267, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(268);
                    __builder3.AddComponentParameter(269, "GroupName", "Loeschen");
                    __builder3.AddComponentParameter(270, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(271, "Text", "Wiederherstellen");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(272, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(273);
                    __builder3.AddComponentParameter(274, "GroupName", "Loeschen");
                    __builder3.AddComponentParameter(275, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(276, "Text", "Aus Papierkorb löschen");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(277, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(278);
                    __builder3.AddComponentParameter(279, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(280, "GroupName", "Leeren");
                    __builder3.AddComponentParameter(281, "IconCssClass", "tb-icon tb-icon-bold");
                    __builder3.AddComponentParameter(282, "Text", "Papierkorb leeren");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(283, "\r\n\r\n\t\t\t");
                // Refresh is the last button of the first run. Unlike the buttons above, it sets
                // no Items, Text or IconCssClass. Its appearance comes from ChildContent and its
                // action from onclick.
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(284);
                __builder2.AddComponentParameter(285, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(286, "GroupName", "Dokumente");
                __builder2.AddComponentParameter(287, "Name", "Button3");
				// EventCallback.Factory.Create takes this as the receiver, so the re-render after
				// DummyClick happens on this component rather than on the toolbar item.
				__builder2.AddComponentParameter(288, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
				__builder2.AddComponentParameter(289, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Refresh"]));
                // ChildContent is a RenderFragment<IToolbarItemInfo>: the toolbar calls it with
                // item info as context and renders what the inner builder adds. The context is
                // never read, so the content is the same whatever state the toolbar passes in.
                __builder2.AddAttribute(290, "ChildContent", (RenderFragment<global::DevExpress.Blazor.IToolbarItemInfo>)((context) => (__builder3) => {
                    // The icon span is aria-hidden, so screen readers read only the localized
                    // label that follows. &emsp; adds a fixed em-space gap between icon and text.
                    __builder3.AddMarkupContent(291, "<span aria-hidden=\"true\" class=\"oi oi-loop-circular\"></span>&emsp;");
                    // AddContent writes the localized string as a text frame, so its characters
                    // are HTML-encoded. The preceding AddMarkupContent, by contrast, is inserted
                    // as raw markup. Resource values therefore show up as text and can't add tags
                    // here.
                    __builder3.AddContent(292, RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Refresh"]));
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(293, "\r\n\r\n\t\t\t");
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(294);
                // BeginGroup here opens the second top-level run. The four buttons from keyword
                // search through grid reset share GroupName Erweiterungen, and each combines
                // ChildContent with an onclick bound to DummyClick.
                __builder2.AddComponentParameter(295, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddComponentParameter(296, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(297, "GroupName", "Erweiterungen");
                __builder2.AddComponentParameter(298, "Name", "Button3");
				__builder2.AddComponentParameter(299, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
				__builder2.AddComponentParameter(300, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_KeywordSearch"]));
                __builder2.AddAttribute(301, "ChildContent", (RenderFragment<global::DevExpress.Blazor.IToolbarItemInfo>)((context) => (__builder3) => {
                    // This uses the same hidden-icon-plus-label layout as Refresh; only the icon
                    // class and the MTB_KeywordSearch and TT_MTB_KeywordSearch keys differ.
                    __builder3.AddMarkupContent(302, "<span aria-hidden=\"true\" class=\"oi oi-magnifying-glass\"></span>&emsp;");
                    __builder3.AddContent(303, RuntimeHelpers.TypeCheck<string>(Localizer["MTB_KeywordSearch"]));
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(304, "\r\n\r\n\t\t\t");
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(305);
                __builder2.AddComponentParameter(306, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(307, "GroupName", "Erweiterungen");
                __builder2.AddComponentParameter(308, "Name", "Button3");
				__builder2.AddComponentParameter(309, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
				__builder2.AddComponentParameter(310, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_OutlookImport"]));
                __builder2.AddAttribute(311, "ChildContent", (RenderFragment<global::DevExpress.Blazor.IToolbarItemInfo>)((context) => (__builder3) => {
                    // This uses the same layout with the envelope-open icon. Its label and tooltip
                    // read MTB_OutlookImport and TT_MTB_OutlookImport.
                    __builder3.AddMarkupContent(312, "<span aria-hidden=\"true\" class=\"oi oi-envelope-open\"></span>&emsp;");
                    __builder3.AddContent(313, RuntimeHelpers.TypeCheck<string>(Localizer["MTB_OutlookImport"]));
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(314, "\r\n\t\t\t");
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(315);
                __builder2.AddComponentParameter(316, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(317, "GroupName", "Erweiterungen");
                __builder2.AddComponentParameter(318, "Name", "Button3");
				__builder2.AddComponentParameter(319, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
				__builder2.AddComponentParameter(320, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_SaveGridSettings"]));
                __builder2.AddAttribute(321, "ChildContent", (RenderFragment<global::DevExpress.Blazor.IToolbarItemInfo>)((context) => (__builder3) => {
                    // This button and the next form a pair, saving and resetting grid settings.
                    // Each uses its own icon and its own pair of label and tooltip keys.
                    __builder3.AddMarkupContent(322, "<span aria-hidden=\"true\" class=\"oi oi-grid-four-up\"></span>&emsp;");
                    __builder3.AddContent(323, RuntimeHelpers.TypeCheck<string>(Localizer["MTB_SaveGridSettings"]));
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(324, "\r\n\r\n\t\t\t");
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(325);
                __builder2.AddComponentParameter(326, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(327, "GroupName", "Erweiterungen");
                __builder2.AddComponentParameter(328, "Name", "Button3");
				__builder2.AddComponentParameter(329, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DummyClick));
				__builder2.AddComponentParameter(330, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_ResetGridSettings"]));
                __builder2.AddAttribute(331, "ChildContent", (RenderFragment<global::DevExpress.Blazor.IToolbarItemInfo>)((context) => (__builder3) => {
                    // This is the reset half of the pair, with the three-up grid icon instead of
                    // the four-up one used for saving.
                    __builder3.AddMarkupContent(332, "<span aria-hidden=\"true\" class=\"oi oi-grid-three-up\"></span>&emsp;");
                    __builder3.AddContent(333, RuntimeHelpers.TypeCheck<string>(Localizer["MTB_ResetGridSettings"]));
                }
                ));
                __builder2.CloseComponent();
				__builder2.AddMarkupContent(334, "\r\n\r\n\t\t\t");
                __builder2.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(335);
                // BeginGroup opens the third and last top-level run, which holds only the Help
                // button.
                __builder2.AddComponentParameter(336, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddComponentParameter(337, "class", "btn btn-link custom-btn-link");
                __builder2.AddComponentParameter(338, "GroupName", "Hilfe");
                __builder2.AddComponentParameter(339, "IconCssClass", "oi oi-question-mark");
                __builder2.AddComponentParameter(340, "Name", "Button3");
                __builder2.AddComponentParameter(341, "Text", RuntimeHelpers.TypeCheck<string>(Localizer["MTB_Help"]));
				__builder2.AddComponentParameter(342, "Tooltip", RuntimeHelpers.TypeCheck<string>(Localizer["TT_MTB_Help"]));
                // The two entries share one run, opened at 345: Programminformationen and
                // Fernwartung. Both have literal captions and no tooltip.
                __builder2.AddAttribute(343, "Items", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(344);
                    __builder3.AddComponentParameter(345, "BeginGroup", RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddComponentParameter(346, "GroupName", "Hilfe");
                    __builder3.AddComponentParameter(347, "IconCssClass", "oi oi-info");
                    __builder3.AddComponentParameter(348, "Text", "Programminformationen");
                    __builder3.CloseComponent();
					__builder3.AddMarkupContent(349, "\r\n\t\t\t\t\t");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxToolbarItem>(350);
                    __builder3.AddComponentParameter(351, "GroupName", "Hilfe");
                    __builder3.AddComponentParameter(352, "IconCssClass", "oi oi-cog");
                    __builder3.AddComponentParameter(353, "Text", "Fernwartung");
                    __builder3.CloseComponent();
                }
                ));
                // This closes Help, the last top-level item. After it, __builder2 has no open
                // frames when the Items fragment returns, which the fragment requires.
                __builder2.CloseComponent();
            }
            ));
            // Closing in this order, DxToolbar (opened at 2) before the div (opened at 0), keeps
            // the toolbar component nested inside the card div.
            __builder.CloseComponent();
            __builder.CloseElement();
        }
	}
}
