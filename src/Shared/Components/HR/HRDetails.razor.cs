/*
 * Builds an employee details form in code instead of Razor markup. BuildRenderTree places a
 * DxFormLayout holding tab pages, then two paragraphs that echo several local fields. Each tab's
 * content method composes its layout through small static helpers, and each helper wraps its
 * component in a render-tree region, so its sequence numbers can restart at 0 on every call.
 * Editors come from TextBox and ComboBox. These return closures that read the current value at
 * render time and write edits back through an EventCallback whose receiver is this component. That
 * receiver makes the component re-render after each edit.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Shared.Components.HR;

public class HRDetails : ComponentBase
{
    [Inject]
    IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;

    [Parameter]
    public pdmBusinessLogic.Views.HR.Employee_Web SelectedEmployee { get; set; }
    /// <summary>
    /// Starting at 1 selects the second page added in BuildTabPages on first render. After that,
    /// ActiveTabIndexChanged keeps this value in step with the user's choice.
    /// </summary>
    int ActiveTabIndex { get; set; } = 1;
    string FirstName { get; set; } = "Nancy";
    string LastName { get; set; } = "Davolio";
    /// <summary>
    /// BirthDate and HireDate are computed once, when the component instance is created, from the
    /// clock at that moment, time of day included. If the instance is created on a given day,
    /// BirthDate is that same day and time 20 years earlier.
    /// </summary>
    DateTime BirthDate { get; set; } = DateTime.Now.AddYears(-20);
    string Position { get; set; } = "Sales Representative";
    string JobTitle { get; set; }
    string Department { get; set; }
    DateTime HireDate { get; set; } = DateTime.Now.AddYears(-2);
    string? Notes { get; set; } = "Education includes a BA in psychology.";
    /// <summary>
    /// Fixed option lists passed as Data to the job title and department combo boxes on the contact
    /// tab.
    /// </summary>
    IEnumerable<string> JobTitles = new List<string>() { "Bauingenieur", "Statiker", "Bauzeichner", "Vermessungstechniker" };
    IEnumerable<string> Departments = new List<string>() { "Abteilung 01", "Abteilung 02", "Abteilung 03", "Abteilung 04" };

    /// <summary>
    /// These are expression-bodied properties, so each read builds a new fragment. Every item that
    /// uses FirstNameBox shows and edits the same FirstName field, so typing in one box changes all
    /// of them on the next render. PositionBox works the same way with Position.
    /// </summary>
    RenderFragment<object> FirstNameBox => TextBox(() => FirstName, value => FirstName = value, () => FirstName);
    RenderFragment<object> PositionBox => TextBox(() => Position, value => Position = value, () => Position);

    /// <summary>
    /// The literal sequence numbers must stay fixed for each source position and must increase,
    /// because Blazor's diff matches frames by these numbers between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(0);
        builder.AddComponentParameter(1, "CssClass", "w-100");
        // The cast turns the method group into a RenderFragment. BuildTabPages therefore runs when
        // the form layout renders its child content, not at this point.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildTabPages);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "w-100 mx-0");
        builder.OpenElement(5, "p");
        builder.AddAttribute(6, "class", "demo-text col-12 mt-2");
        builder.AddContent(7, "FirstName= ");
        builder.OpenElement(8, "b");
        // AddContent with a DateTime takes the object overload, which writes the value's
        // ToString() text in the current culture.
        builder.AddContent(9, FirstName);
        builder.CloseElement();
        builder.AddContent(10, ", LastName= ");
        builder.OpenElement(11, "b");
        builder.AddContent(12, LastName);
        builder.CloseElement();
        builder.AddContent(13, ", BirthDate= ");
        builder.OpenElement(14, "b");
        builder.AddContent(15, BirthDate);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "w-100 mx-0");
        builder.OpenElement(18, "p");
        builder.AddAttribute(19, "class", "demo-text col-12 mt-2");
        builder.AddContent(20, "Position= ");
        builder.OpenElement(21, "b");
        builder.AddContent(22, Position);
        builder.CloseElement();
        builder.AddContent(23, ", HireDate= ");
        builder.OpenElement(24, "b");
        builder.AddContent(25, HireDate);
        builder.CloseElement();
        builder.AddContent(26, ", Notes= ");
        builder.OpenElement(27, "b");
        builder.AddContent(28, Notes);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    void BuildTabPages(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayoutTabPages>(0);
        builder.AddComponentParameter(1, "ActiveTabIndex", ActiveTabIndex);
        // The callback only stores the index. Because this component is the receiver, the
        // component re-renders and passes the new index back in, which completes the two-way
        // binding.
        builder.AddComponentParameter(2, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => { ActiveTabIndex = value; }));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(tabs =>
        {
            // Each page gets its own outer sequence (0 to 5). AddTabPage opens a region, so the
            // components inside the pages never collide on sequence numbers.
            AddTabPage(tabs, 0, Localizer["Contactdetails"], BuildContactDetails);
            AddTabPage(tabs, 1, Localizer["Function"], BuildFunction);
            AddTabPage(tabs, 2, Localizer["Communication"], BuildCommunication);
            AddTabPage(tabs, 3, Localizer["Bankaccounts"], BuildBankAccounts);
            AddTabPage(tabs, 4, Localizer["Notes"], BuildCompanyAssignments);
            AddTabPage(tabs, 5, Localizer["Company"], BuildCompanyAssignments);
        }));
        builder.CloseComponent();
    }

    void BuildContactDetails(RenderTreeBuilder builder)
    {
        // The first two groups use a ColSpanMd of 6, so they share one medium-width row of 12
        // columns. They keep the DevExpress default expand behaviour because showExpanded is
        // false.
        AddGroup(builder, 0, "", 6, false, group =>
        {
            // These two boxes bind directly to SelectedEmployee, and their getters dereference it
            // on every render. The parameter must therefore be set before this tab renders, or a
            // NullReferenceException is thrown.
            AddItem(group, 0, Localizer["NameWithColon"], 12, TextBox(() => SelectedEmployee.namestring, value => SelectedEmployee.namestring = value, () => SelectedEmployee.namestring));
            AddItem(group, 1, Localizer["FirstnameWithColon"], 12, TextBox(() => SelectedEmployee.firstnames, value => SelectedEmployee.firstnames = value, () => SelectedEmployee.firstnames));
            AddItem(group, 2, Localizer["SalutationWithColon"], 6, FirstNameBox);
            AddItem(group, 3, Localizer["TitleWithColon"], 6, FirstNameBox);
            AddItem(group, 4, Localizer["NameWithColon"], 12, ComboBox(JobTitles, () => JobTitle, value => JobTitle = value, () => JobTitle));
            AddItem(group, 5, Localizer["JobTitleWithColon"], 6, FirstNameBox);
            AddItem(group, 6, Localizer["DepartmentWithColon"], 12, ComboBox(Departments, () => Department, value => Department = value, () => Department));
        });

        AddGroup(builder, 1, "", 6, false, group =>
        {
            // This item is built inline and ignores the context argument. DateExpression
            // identifies the bound field in the same way TextExpression does in TextBox.
            AddItem(group, 0, Localizer["BirthDateWithColon"], 12, context => item =>
            {
                item.OpenComponent<DxDateEdit<DateTime>>(0);
                item.AddComponentParameter(1, "Date", BirthDate);
                item.AddComponentParameter(2, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => { BirthDate = value; }));
                item.AddComponentParameter(3, "DateExpression", (Expression<Func<DateTime>>)(() => BirthDate));
                item.CloseComponent();
            });
            AddItem(group, 1, Localizer["ImageWithColon"], 12, context => item =>
            {
                // AddMarkupContent inserts the HTML as-is, with no encoding. The image path is
                // relative to the app's base address.
                item.AddMarkupContent(0, "<img height=\"200px\" src=\"images/PersonPreview.png\" width=\"150px\">");
            });
        });

        // With showExpanded set, AddGroup hides the expand button and forces Expanded, so the user
        // cannot collapse the Address, Channels or Zuordnungen groups.
        AddGroup(builder, 2, Localizer["Address"], 12, true, group =>
        {
            AddItem(group, 0, Localizer["AddressAddOnWithColon"], 7, FirstNameBox);
            AddItem(group, 1, Localizer["StreetWithColon"], 7, FirstNameBox);
            AddItem(group, 2, Localizer["ZipCodeAndCityWithColon"], 7, FirstNameBox);
            AddItem(group, 3, Localizer["DistrictWithColon"], 7, FirstNameBox);
            AddItem(group, 4, Localizer["CountryWithColon"], 4, FirstNameBox);
            AddItem(group, 5, Localizer["LatitudeLongitudeWithColon"], 4, FirstNameBox);
        });

        AddGroup(builder, 3, Localizer["Channels"], 12, true, group =>
        {
            AddItem(group, 0, "Telefon:", 5, PositionBox);
            AddItem(group, 1, "Telefon-privat:", 5, PositionBox);
            AddItem(group, 2, "Telefax:", 5, PositionBox);
            AddItem(group, 3, "E-Mail:", 8, PositionBox);
            AddItem(group, 4, "Webseite:", 8, PositionBox);
            AddItem(group, 5, "Funktion:", 8, PositionBox);
            // The button is added straight into the group content after the items. Its numbers 6
            // to 9 can follow items 0 to 5 because each AddItem call uses only one outer sequence
            // number, its region.
            group.OpenComponent<DxButton>(6);
            group.AddComponentParameter(7, "RenderStyle", ButtonRenderStyle.Secondary);
            group.AddComponentParameter(8, "RenderStyleMode", ButtonRenderStyleMode.Contained);
            group.AddComponentParameter(9, "Text", "Mehr ...");
            group.CloseComponent();
        });

        AddGroup(builder, 4, "Zuordnungen", 12, true, group =>
        {
            // This grid has virtual scrolling off. Its two columns sort ascending, with Funktion
            // first and Projekt second.
            AddGrid(group, 0, false, columns =>
            {
                AddColumn(columns, 0, "Funktion", "Number", 1);
                AddColumn(columns, 1, "Projekt", "Country", 2);
            });
        });
    }

    void BuildFunction(RenderTreeBuilder builder)
    {
        // The markup string is written verbatim, line break included, above a grid that has
        // virtual scrolling on.
        builder.AddMarkupContent(0, "<br> Tätigkeiten:\r\n");
        AddGrid(builder, 1, true, columns =>
        {
            AddColumn(columns, 0, "Name", "Number", 1);
            AddColumn(columns, 1, "Rang", "Country", 2);
            // Only these two columns pass a width. AddColumn omits the Width parameter when it is
            // null, which leaves the other columns at the grid's own sizing.
            AddColumn(columns, 2, "Von", "IsPrivate", 3, "10px");
            AddColumn(columns, 3, "Bis", "IsPrivate", 4, "10px");
            AddColumn(columns, 4, "Parameter", "Remarks", 5);
        });
    }

    void BuildCommunication(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "\r\nListe der Bankverbindungen (muss sicher noch anders heißen!!!):\r\n<br>\r\nWas soll dann hierhin???\r\n");
    }

    void BuildBankAccounts(RenderTreeBuilder builder)
    {
        // The div wraps only the label, the grid and the trailing break. The six items from
        // sequence 4 on are siblings placed after the div.
        builder.OpenElement(0, "div");
        builder.AddMarkupContent(1, "\r\nListe der Bankverbindungen\r\n");
        AddGrid(builder, 2, true, columns =>
        {
            AddColumn(columns, 0, "Name", "Number", 1);
            AddColumn(columns, 1, "Nummer", "Country", 2);
            AddColumn(columns, 2, "Bemerkung", "IsPrivate", 3, "10px");
        });
        builder.AddMarkupContent(3, "\r\n<br>");
        builder.CloseElement();

        // All six bank fields use PositionBox, so they display and edit the shared Position field.
        AddItem(builder, 4, "Kreditinstitut:", 8, PositionBox);
        AddItem(builder, 5, "Bankleitzahl:", 6, PositionBox);
        AddItem(builder, 6, "Kontonummer:", 6, PositionBox);
        AddItem(builder, 7, "IBAN:", 6, PositionBox);
        AddItem(builder, 8, "BIC:", 6, PositionBox);
        AddItem(builder, 9, "Bemerkung:", 12, PositionBox);
    }

    /// <summary>
    /// Both the Notes and the Company tab pages pass this method as their content, so both render
    /// the same text and grid.
    /// </summary>
    void BuildCompanyAssignments(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class><br>\r\nBeschäftigt bei Firma:\r\n</div>\r\n");
        AddGrid(builder, 1, false, columns =>
        {
            // A null caption makes AddColumn skip the Caption parameter, which leaves the header
            // text to the grid.
            AddColumn(columns, 0, null, "Projectname", 1);
            AddColumn(columns, 1, null, "Rolle", 2);
            AddColumn(columns, 2, null, "Rolle Detail", 3);
        });
    }

    /// <summary>
    /// This method is curried. The outer call captures the getter, the setter and the expression,
    /// and the returned fragment ignores its context. Because text() is called on every render, the
    /// box always shows the field's current value.
    /// </summary>
    RenderFragment<object> TextBox(Func<string> text, Action<string> setText, Expression<Func<string>> textExpression) => context => builder =>
    {
        builder.OpenComponent<DxTextBox>(0);
        builder.AddComponentParameter(1, "Text", text());
        builder.AddComponentParameter(2, "TextChanged", EventCallback.Factory.Create<string>(this, setText));
        builder.AddComponentParameter(3, "TextExpression", textExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// This follows the same pattern as TextBox. The DxComboBox&lt;string, string&gt; type means
    /// both the data items and the bound value are strings, and value() is read again on each
    /// render.
    /// </summary>
    RenderFragment<object> ComboBox(IEnumerable<string> data, Func<string> value, Action<string> setValue, Expression<Func<string>> valueExpression) => context => builder =>
    {
        builder.OpenComponent<DxComboBox<string, string>>(0);
        builder.AddComponentParameter(1, "Data", data);
        builder.AddComponentParameter(2, "Value", value());
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddComponentParameter(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// OpenRegion gives the inner frames their own sequence space. For example, AddTabPage(tabs, 1,
    /// …) and AddTabPage(tabs, 2, …) both open their DxFormLayoutTabPage at inner sequence 0
    /// without clashing.
    /// </summary>
    static void AddTabPage(RenderTreeBuilder builder, int sequence, string caption, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxFormLayoutTabPage>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    static void AddGroup(RenderTreeBuilder builder, int sequence, string caption, int colSpanMd, bool showExpanded, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxFormLayoutGroup>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "ColSpanMd", colSpanMd);
        // When showExpanded is false, sequence numbers 3 and 4 are skipped. That is allowed
        // because the numbers only need to increase.
        if (showExpanded)
        {
            builder.AddComponentParameter(3, "ExpandButtonDisplayMode", GroupExpandButtonDisplayMode.Hidden);
            builder.AddComponentParameter(4, "Expanded", true);
        }
        builder.AddAttribute(5, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// AddItem does not call content itself. The DxFormLayoutItem calls the fragment with its own
    /// context object when it renders.
    /// </summary>
    static void AddItem(RenderTreeBuilder builder, int sequence, string caption, int colSpanMd, RenderFragment<object> content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxFormLayoutItem>(0);
        builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "ColSpanMd", colSpanMd);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    static void AddGrid(RenderTreeBuilder builder, int sequence, bool virtualScrolling, RenderFragment columns)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGrid>(0);
        builder.AddComponentParameter(1, "FilterMenuButtonDisplayMode", GridFilterMenuButtonDisplayMode.Always);
        builder.AddComponentParameter(2, "ShowGroupPanel", true);
        // Virtual scrolling is set only when it is requested, so grids built with false keep the
        // DevExpress default.
        if (virtualScrolling)
            builder.AddComponentParameter(3, "VirtualScrollingEnabled", true);
        builder.AddAttribute(4, "Columns", columns);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Every column gets Ascending order, and sortIndex sets its priority. In BuildFunction, for
    /// example, rows sort by Number (index 1) first, then by Country (index 2), then by IsPrivate.
    /// </summary>
    static void AddColumn(RenderTreeBuilder builder, int sequence, string? caption, string fieldName, int sortIndex, string? width = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        if (caption != null)
            builder.AddComponentParameter(1, "Caption", caption);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        builder.AddComponentParameter(3, "SortIndex", sortIndex);
        builder.AddComponentParameter(4, "SortOrder", GridColumnSortOrder.Ascending);
        if (width != null)
            builder.AddComponentParameter(5, "Width", width);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
