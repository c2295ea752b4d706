/*
 * Renders a drawer form for one absence extra cost and writes each edit straight into the
 * SelectedEntry object supplied by the parent. BuildRenderTree fills the DrawerLayout's header,
 * body and footer slots. The body is an EditForm whose editors each read one SelectedEntry
 * property and write it back through a ValueChanged callback. The amount, VAT and net unit price
 * editors also call CalculateCosts, which derives the read-only gross unit price and total costs
 * shown further down. The footer buttons hand control back to the parent through OnCancel or
 * OnAccept, and the component keeps no copy of the entry.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models.Absence;
using DorlaBex.Shared.Views.Absence;

namespace DorlaBex.Shared.Components.Drawers
{
    /// <summary>
    ///     Drawer for adding or editing an extra cost entry of an absence.
    /// </summary>
    public class AbsenceExtraCostsDrawer : ComponentBase
    {
        /// <summary>
        /// The entry being edited, owned by the parent and changed in place by every editor below,
        /// so the parent sees edits even before Accept is pressed; it must be set, since the render
        /// code reads its properties without null checks except for the Id test in the footer.
        /// </summary>
        [Parameter] public required AbsenceExtraCost SelectedEntry { get; set; }

        /// <summary>
        /// Raised by both OnAdd and OnEdit, so the parent gets the same callback for a new entry
        /// and an edited one and has to tell them apart itself, for example by the entry's Id.
        /// </summary>
        [Parameter] public EventCallback OnAccept { get; set; }

        /// <summary>
        /// Raised by the Discard button; the component does not undo changes already written into
        /// SelectedEntry, so any rollback is up to the parent.
        /// </summary>
        [Parameter] public EventCallback OnCancel { get; set; }

        /// <summary>
        /// Supplies every label, placeholder and button text; each lookup happens during rendering,
        /// so text follows the current UI culture on each render.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        /// <summary>
        /// Options for the project combo box; the box shows and stores each item's Name, so
        /// SelectedEntry.ProjectTitle holds a name string rather than a Project object.
        /// </summary>
        private readonly IEnumerable<Project> _projects = new List<Project>
            { new() { Name = "Project 1" }, new() { Name = "Project 2" }, new() { Name = "Project 3" } };

        /// <summary>
        /// Options for the extra cost type combo box; the selected string goes straight into
        /// SelectedEntry.ExtraCostType.
        /// </summary>
        private readonly IEnumerable<string> _types = new List<string>
            { "Fahrtkosten" };

        /// <summary>
        /// Options for the unit combo box; the chosen string is stored in SelectedEntry.Unit and
        /// takes no part in the cost calculation.
        /// </summary>
        private readonly IEnumerable<string> _units = new List<string>
            { "Km", "m" };

        /// <summary>
        /// Chosen as the Accept handler when the entry has no Id yet; the returned task is not
        /// awaited here.
        /// </summary>
        private void OnAdd()
        {
            OnAccept.InvokeAsync();
        }

        /// <summary>
        /// Chosen as the Accept handler when the entry already has an Id.
        /// </summary>
        private void OnEdit()
        {
            OnAccept.InvokeAsync();
        }

        /// <summary>
        /// Derives the two read-only values from the current entry state; gross must be computed
        /// first because the total uses it. Example: net price 10, VAT 19, amount 3 gives gross 10
        /// + 10 × 0.19 = 11.9 and total 3 × 11.9 = 35.7.
        /// </summary>
        private void CalculateCosts()
        {
            // VAT is a percentage in the 0 to 100 range the VAT editor allows, so it is divided by
            // 100 before scaling; VAT 0 leaves gross equal to net.
            SelectedEntry.GrossUnitPrice =
                SelectedEntry.NetUnitPrice + (SelectedEntry.NetUnitPrice * (SelectedEntry.VAT / 100));
            // An amount of 0, the editor's minimum, yields a total of 0 whatever the price.
            SelectedEntry.TotalCosts = SelectedEntry.Amount *
                                       SelectedEntry.GrossUnitPrice;
        }

        /// <summary>
        /// Each Open/Add call carries a sequence number the renderer uses to match frames between
        /// renders, so numbers must stay unique and fixed when fields are added or moved.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // DrawerLayout takes its three regions as RenderFragment parameters passed by name;
            // the names must match its parameters exactly.
            builder.OpenComponent<DrawerLayout>(0);
            builder.AddAttribute(1, "DrawerHeader", (RenderFragment)(header =>
            {
                // The header uses the same text whether the entry is new or being edited.
                header.AddContent(2, Localizer["AddEntry"].Value);
            }));
            builder.AddAttribute(3, "DrawerBody", (RenderFragment)(body =>
            {
                // The EditForm wraps the editors so their ValueExpression bindings can take part
                // in its validation context.
                body.OpenComponent<EditForm>(4);
                body.AddAttribute(5, "class", "pdm-form");
                // Passing SelectedEntry as Model makes the form's EditContext track the very
                // object the parent owns.
                body.AddAttribute(6, "Model", SelectedEntry);
                // The context argument is not used; fields bind to SelectedEntry directly rather
                // than through the EditContext.
                body.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    // Date
                    form.OpenElement(8, "div");
                    form.AddAttribute(9, "class", "form-group");
                    form.OpenElement(10, "label");
                    form.AddAttribute(11, "class", "form-label");
                    form.AddContent(12, Localizer["Date"].Value);
                    form.CloseElement();
                    // The date editor takes DateTime, not DateTime?, so an entry always carries
                    // some date value.
                    form.OpenComponent<DxDateEdit<DateTime>>(14);
                    form.AddAttribute(15, "CssClass", "pdm-form-item");
                    // Dates later than the current day cannot be picked.
                    form.AddAttribute(16, "MaxDate", DateTime.Today);
                    form.AddAttribute(17, "Date", SelectedEntry.Date);
                    // Creating the callback with this as receiver makes the component re-render
                    // after the value is stored.
                    form.AddAttribute(18, "DateChanged",
                        EventCallback.Factory.Create<DateTime>(this, value => SelectedEntry.Date = value));
                    // The expression names the bound property so the form can identify the field
                    // for validation.
                    form.AddAttribute(19, "DateExpression",
                        (Expression<Func<DateTime>>)(() => SelectedEntry.Date));
                    form.CloseComponent();
                    form.CloseElement();

                    // Extra cost type
                    form.OpenElement(21, "div");
                    form.AddAttribute(22, "class", "form-group");
                    form.OpenElement(23, "label");
                    form.AddAttribute(24, "class", "form-label");
                    form.AddContent(25, Localizer["ExtraCostType"].Value);
                    form.CloseElement();
                    // Value and item types are both string, so the chosen list entry is stored as
                    // is.
                    form.OpenComponent<DxComboBox<string, string>>(27);
                    form.AddAttribute(28, "ShowValidationIcon", true);
                    form.AddAttribute(29, "CssClass", "pdm-form-item");
                    form.AddAttribute(30, "Data", _types);
                    form.AddAttribute(31, "NullText", Localizer["PleaseSelect"].Value);
                    // AutoSearch filters the list as the user types.
                    form.AddAttribute(32, "SearchMode", ListSearchMode.AutoSearch);
                    form.AddAttribute(33, "Value", SelectedEntry.ExtraCostType);
                    form.AddAttribute(34, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, value => SelectedEntry.ExtraCostType = value));
                    form.AddAttribute(35, "ValueExpression",
                        (Expression<Func<string>>)(() => SelectedEntry.ExtraCostType));
                    form.CloseComponent();
                    form.CloseElement();

                    // Project
                    form.OpenElement(37, "div");
                    form.AddAttribute(38, "class", "form-group");
                    form.OpenElement(39, "label");
                    form.AddAttribute(40, "class", "form-label");
                    form.AddContent(41, Localizer["Project"].Value);
                    form.CloseElement();
                    // Items are Project objects while the value is a string; the text and value
                    // field names at the end of this block bridge the two.
                    form.OpenComponent<DxComboBox<Project, string>>(43);
                    form.AddAttribute(44, "ShowValidationIcon", true);
                    form.AddAttribute(45, "CssClass", "pdm-form-item");
                    form.AddAttribute(46, "Data", _projects);
                    form.AddAttribute(47, "NullText", Localizer["PleaseSelect"].Value);
                    form.AddAttribute(48, "SearchMode", ListSearchMode.AutoSearch);
                    form.AddAttribute(49, "Value", SelectedEntry.ProjectTitle);
                    form.AddAttribute(50, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, value => SelectedEntry.ProjectTitle = value));
                    form.AddAttribute(51, "ValueExpression",
                        (Expression<Func<string>>)(() => SelectedEntry.ProjectTitle));
                    // The box shows each project's name and stores it as the value.
                    form.AddAttribute(171, "TextFieldName", nameof(Project.Name));
                    form.AddAttribute(172, "ValueFieldName", nameof(Project.Name));
                    form.CloseComponent();
                    form.CloseElement();

                    // Amount and unit
                    form.OpenElement(53, "div");
                    form.AddAttribute(54, "class", "pdm-form-row");
                    form.OpenElement(55, "div");
                    form.AddAttribute(56, "class", "form-group");
                    form.OpenElement(57, "label");
                    form.AddAttribute(58, "class", "form-label");
                    form.AddContent(59, Localizer["Amount"].Value);
                    form.CloseElement();
                    // Amount is a double, so fractional quantities such as 2.5 km are accepted.
                    form.OpenComponent<DxSpinEdit<double>>(61);
                    // OnInput pushes the value into the model on each keystroke rather than only
                    // when the editor loses focus.
                    form.AddAttribute(62, "BindValueMode", BindValueMode.OnInput);
                    form.AddAttribute(63, "CssClass", "pdm-form-item");
                    // Negative amounts are blocked, so the total cannot go below zero from this
                    // field alone.
                    form.AddAttribute(64, "MinValue", 0d);
                    // The change, blur and input handlers all recompute costs so the gross and
                    // total fields stay in step with whichever event fires; each run uses the
                    // values SelectedEntry holds at that moment, and the blur run recomputes once
                    // more after editing ends.
                    form.AddAttribute(65, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(66, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, CalculateCosts));
                    form.AddAttribute(67, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(68, "ShowSpinButtons", false);
                    form.AddAttribute(69, "Value", SelectedEntry.Amount);
                    form.AddAttribute(70, "ValueChanged",
                        EventCallback.Factory.Create<double>(this, value => SelectedEntry.Amount = value));
                    form.AddAttribute(71, "ValueExpression",
                        (Expression<Func<double>>)(() => SelectedEntry.Amount));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(73, "div");
                    form.AddAttribute(74, "class", "form-group w-100");
                    form.OpenElement(75, "label");
                    form.AddAttribute(76, "class", "form-label");
                    form.AddContent(77, Localizer["Unit"].Value);
                    form.CloseElement();
                    // Unit choices are plain strings, bound like the type box above.
                    form.OpenComponent<DxComboBox<string, string>>(79);
                    form.AddAttribute(80, "ShowValidationIcon", true);
                    form.AddAttribute(81, "CssClass", "pdm-form-item");
                    form.AddAttribute(82, "Data", _units);
                    form.AddAttribute(83, "NullText", Localizer["PleaseSelect"].Value);
                    form.AddAttribute(84, "SearchMode", ListSearchMode.AutoSearch);
                    form.AddAttribute(85, "Value", SelectedEntry.Unit);
                    form.AddAttribute(86, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, value => SelectedEntry.Unit = value));
                    form.AddAttribute(87, "ValueExpression",
                        (Expression<Func<string>>)(() => SelectedEntry.Unit));
                    form.CloseComponent();
                    form.CloseElement();
                    form.CloseElement();

                    // VAT and unit prices
                    form.OpenElement(89, "div");
                    form.AddAttribute(90, "class", "pdm-form-row");
                    form.OpenElement(91, "div");
                    form.AddAttribute(92, "class", "form-group");
                    form.OpenElement(93, "label");
                    form.AddAttribute(94, "class", "form-label");
                    form.AddContent(95, Localizer["VAT"].Value);
                    // The percent sign is added as literal markup after the localized label.
                    form.AddMarkupContent(96, " (%)");
                    form.CloseElement();
                    // VAT editor: its value feeds the gross price, so it carries the same three
                    // recalculation handlers as the amount.
                    form.OpenComponent<DxSpinEdit<double>>(98);
                    form.AddAttribute(99, "BindValueMode", BindValueMode.OnInput);
                    form.AddAttribute(100, "CssClass", "pdm-form-item");
                    form.AddAttribute(101, "DisplayFormat", "{0:#\\,00%}");
                    // Bounds of 0 to 100 keep VAT a valid percentage for the division by 100 in
                    // CalculateCosts.
                    form.AddAttribute(102, "MaxValue", 100d);
                    form.AddAttribute(103, "MinValue", 0d);
                    form.AddAttribute(104, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(105, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, CalculateCosts));
                    form.AddAttribute(106, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(107, "ShowSpinButtons", false);
                    form.AddAttribute(108, "Value", SelectedEntry.VAT);
                    form.AddAttribute(109, "ValueChanged",
                        EventCallback.Factory.Create<double>(this, value => SelectedEntry.VAT = value));
                    form.AddAttribute(110, "ValueExpression",
                        (Expression<Func<double>>)(() => SelectedEntry.VAT));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(112, "div");
                    form.AddAttribute(113, "class", "form-group");
                    form.OpenElement(114, "label");
                    form.AddAttribute(115, "class", "form-label");
                    form.AddContent(116, Localizer["NetUnitPrice"].Value);
                    form.CloseElement();
                    // The net unit price has no lower or upper bound set, unlike amount and VAT,
                    // so whatever number is entered flows into the gross price.
                    form.OpenComponent<DxSpinEdit<double>>(118);
                    form.AddAttribute(119, "BindValueMode", BindValueMode.OnInput);
                    form.AddAttribute(120, "CssClass", "pdm-form-item");
                    // C2 shows the value as currency with two decimals in the current culture; the
                    // stored double keeps full precision.
                    form.AddAttribute(121, "DisplayFormat", "C2");
                    form.AddAttribute(122, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(123, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, CalculateCosts));
                    form.AddAttribute(124, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateCosts));
                    form.AddAttribute(125, "ShowSpinButtons", false);
                    form.AddAttribute(126, "Value", SelectedEntry.NetUnitPrice);
                    form.AddAttribute(127, "ValueChanged",
                        EventCallback.Factory.Create<double>(this, value => SelectedEntry.NetUnitPrice = value));
                    form.AddAttribute(128, "ValueExpression",
                        (Expression<Func<double>>)(() => SelectedEntry.NetUnitPrice));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(130, "div");
                    form.AddAttribute(131, "class", "form-group");
                    form.OpenElement(132, "label");
                    form.AddAttribute(133, "class", "form-label");
                    form.AddContent(134, Localizer["GrossUnitPrice"].Value);
                    form.CloseElement();
                    // Gross unit price is display only; its value comes from CalculateCosts, not
                    // from typing.
                    form.OpenComponent<DxSpinEdit<double>>(136);
                    form.AddAttribute(137, "BindValueMode", BindValueMode.OnInput);
                    form.AddAttribute(138, "CssClass", "pdm-form-item");
                    form.AddAttribute(139, "DisplayFormat", "C2");
                    // ReadOnly keeps the user from overriding the derived price, though the
                    // ValueChanged binding below would still store a value the editor raised.
                    form.AddAttribute(140, "ReadOnly", true);
                    form.AddAttribute(141, "ShowSpinButtons", false);
                    form.AddAttribute(142, "Value", SelectedEntry.GrossUnitPrice);
                    form.AddAttribute(143, "ValueChanged",
                        EventCallback.Factory.Create<double>(this, value => SelectedEntry.GrossUnitPrice = value));
                    form.AddAttribute(144, "ValueExpression",
                        (Expression<Func<double>>)(() => SelectedEntry.GrossUnitPrice));
                    form.CloseComponent();
                    form.CloseElement();
                    form.CloseElement();

                    // Total costs
                    form.OpenElement(146, "div");
                    form.AddAttribute(147, "class", "form-group");
                    form.OpenElement(148, "label");
                    form.AddAttribute(149, "class", "form-label");
                    form.AddContent(150, Localizer["TotalCosts"].Value);
                    form.CloseElement();
                    // Total costs is shown read-only and refreshes on the re-render after a
                    // recalculation handler runs.
                    form.OpenComponent<DxSpinEdit<double>>(152);
                    form.AddAttribute(153, "CssClass", "pdm-form-item");
                    form.AddAttribute(154, "DisplayFormat", "C2");
                    form.AddAttribute(155, "ReadOnly", true);
                    form.AddAttribute(156, "ShowSpinButtons", false);
                    // The displayed total is whatever CalculateCosts last stored, so an entry
                    // opened without editing shows its existing TotalCosts unchanged.
                    form.AddAttribute(157, "Value", SelectedEntry.TotalCosts);
                    form.AddAttribute(158, "ValueChanged",
                        EventCallback.Factory.Create<double>(this, value => SelectedEntry.TotalCosts = value));
                    form.AddAttribute(159, "ValueExpression",
                        (Expression<Func<double>>)(() => SelectedEntry.TotalCosts));
                    form.CloseComponent();
                    form.CloseElement();
                }));
                body.CloseComponent();
            }));
            // Footer with two full-width buttons: Discard first, then Accept.
            builder.AddAttribute(160, "DrawerFooter", (RenderFragment)(footer =>
            {
                footer.OpenComponent<DxButton>(161);
                footer.AddAttribute(162, "CssClass", "w-100");
                footer.AddAttribute(163, "RenderStyle", ButtonRenderStyle.Secondary);
                footer.AddAttribute(164, "Text", Localizer["Discard"].Value);
                // Discard only forwards to OnCancel; it does not reset SelectedEntry.
                footer.AddAttribute(165, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCancel.InvokeAsync()));
                footer.CloseComponent();

                footer.OpenComponent<DxButton>(166);
                // The handler is picked when the footer renders: a null or empty Id selects OnAdd,
                // any other Id selects OnEdit; the null-conditional also sends a missing entry to
                // OnAdd.
                footer.AddAttribute(167, "Click", EventCallback.Factory.Create<MouseEventArgs>(this,
                    string.IsNullOrEmpty(SelectedEntry?.Id) ? new Action(OnAdd) : new Action(OnEdit)));
                footer.AddAttribute(168, "CssClass", "w-100");
                footer.AddAttribute(169, "RenderStyle", ButtonRenderStyle.Primary);
                footer.AddAttribute(170, "Text", Localizer["Accept"].Value);
                footer.CloseComponent();
            }));
            // Closes the DrawerLayout opened at the start; the open and close calls must stay
            // balanced or rendering fails.
            builder.CloseComponent();
        }
    }
}
