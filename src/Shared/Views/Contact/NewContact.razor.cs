/*
 * Builds a new-contact form in C# render code, with no markup: a page layout holding a
 * sub-navigation list and a view with header buttons and an EditForm of five cards. Each card is
 * put together from static layout helpers (BuildCard, BuildRow, BuildLabelRow) and from fragment
 * factories (Label, TextBox, Button). The editors read from and write back into the one shared
 * Model instance through change callbacks. The add and remove buttons change Model.Person.Other,
 * and the next render rebuilds the extra-attribute rows from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Views.Contact;

public class NewContact : ComponentBase
{
	[Inject]
	private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer
	{
		get;
		set;
	}

	[Inject]
	public IAlertService AlertService
	{
		get;
		set;
	}

	/// <summary>
	/// Every editor binds to this instance, and the EditForm receives it too. Rendering
	/// dereferences its nested Person, Company, Contact and Other objects without guards, so those
	/// must be non-null before the first render.
	/// </summary>
	public NewContactModel Model
	{
		get;
		set;
	} = new NewContactModel();

	/// <summary>
	/// Each Fragment string matches an element id that BuildViewBody gives a card ("person",
	/// "company" and so on), so renaming one means renaming both. Only the first entry starts with
	/// IsActive set.
	/// </summary>
	public List<DotNavigationItem> Items
	{
		get;
		set;
	} =
	[
		new DotNavigationItem { Title = "Person", Fragment = "person", IsActive = true },
		new DotNavigationItem { Title = "Company", Fragment = "company" },
		new DotNavigationItem { Title = "Contact", Fragment = "contact" },
		new DotNavigationItem { Title = "Other", Fragment = "other" },
		new DotNavigationItem { Title = "Projects", Fragment = "projects" },
	];

	public NewContactModel.LocationModel SelectedLocation;

	/// <summary>
	/// Caps the extra person attributes at five: with Count 4 a fifth entry is added, and with
	/// Count 5 (more than 4) an error alert is sent through AlertService and the list is left
	/// unchanged.
	/// </summary>
	public void AddAttribute()
	{
		if (Model.Person.Other.Count > 4)
		{
			AlertService.AlertSubject.Next(new Alert
			{
				Message = "Maximale Anzahl an Attributen erreicht",
				Type = EAlertType.Error
			});
		}
		else
		{
			Model.Person.Other.Add(new NewContactModel.KeyValuePair());
			StateHasChanged();
		}
	}

	/// <summary>
	/// The index comes from the row captured in BuildPersonBody. An index outside the list makes
	/// List.RemoveAt throw ArgumentOutOfRangeException.
	/// </summary>
	public void RemoveAttribute(int index)
	{
		Model.Person.Other.RemoveAt(index);
		StateHasChanged();
	}

	public void AddCompany()
	{
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageLayout>(0);
		// Each nested RenderFragment lambda gets its own builder, so its sequence numbers restart
		// at 0 without clashing with the outer ones.
		builder.AddAttribute(1, "SubNavigation", (RenderFragment)(subNavigation =>
		{
			subNavigation.OpenComponent<SubNavigationLayout>(0);
			subNavigation.AddAttribute(1, "BodyContent", (RenderFragment)(bodyContent =>
			{
				bodyContent.OpenComponent<DotNavigation>(0);
				bodyContent.AddAttribute(1, "Items", Items);
				bodyContent.CloseComponent();
			}));
			subNavigation.CloseComponent();
		}));
		builder.AddAttribute(2, "View", (RenderFragment)(view =>
		{
			view.OpenComponent<ViewLayout>(0);
			// The literal is cast to double? because Blazor assigns component parameters by their
			// declared type, and a boxed int is not assignable to a double? parameter.
			view.AddAttribute(1, "OffsetY", (double?)8);
			view.AddAttribute(2, "ViewHeaderInline", true);
			view.AddAttribute(3, "ViewHeadline", "NewContact");
			// Method groups are converted to RenderFragment here, so the view component calls
			// BuildViewActions and BuildViewBody each time it renders those slots.
			view.AddAttribute(4, "ViewActions", (RenderFragment)BuildViewActions);
			view.AddAttribute(5, "ViewBody", (RenderFragment)BuildViewBody);
			view.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void BuildViewActions(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-view-actions");
		builder.OpenComponent<DxButton>(2);
		builder.AddAttribute(3, "RenderStyle", ButtonRenderStyle.Secondary);
		builder.AddAttribute(4, "Text", (string)Localizer["Cancel"]);
		builder.CloseComponent();
		builder.OpenComponent<DxButton>(5);
		builder.AddAttribute(6, "RenderStyle", ButtonRenderStyle.Primary);
		builder.AddAttribute(7, "Text", (string)Localizer["Save"]);
		builder.CloseComponent();
		builder.CloseElement();
	}

	private void BuildViewBody(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EditForm>(0);
		builder.AddAttribute(1, "class", "p-5 pdm-col gap-4");
		builder.AddAttribute(2, "Model", Model);
		// The form content is a RenderFragment<EditContext>, but the context is ignored. The five
		// cards are emitted in a fixed order with sequence numbers 0 to 4, one per navigation
		// item.
		builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => form =>
		{
			BuildCard(form, 0, "person", Localizer["Person"], BuildPersonBody);
			BuildCard(form, 1, "company", Localizer["Company"], BuildCompanyBody);
			BuildCard(form, 2, "contact", Localizer["Contact"], BuildContactBody);
			BuildCard(form, 3, "other", Localizer["Other"], BuildOtherBody);
			BuildCard(form, 4, "projects", Localizer["Projects"], BuildProjectsBody);
		}));
		builder.CloseComponent();
	}

	private void BuildPersonBody(RenderTreeBuilder builder)
	{
		// Passing true to Label appends an asterisk after the text. Each TextBox gets the current
		// value, a setter lambda and a getter expression for the same field.
		BuildRow(builder, 0, Label(Localizer["Firstname"], true),
			TextBox(Localizer["Firstname"], Model.Person.Firstname, value => Model.Person.Firstname = value, () => Model.Person.Firstname), null);
		BuildRow(builder, 1, Label(Localizer["Lastname"], true),
			TextBox(Localizer["Lastname"], Model.Person.Lastname, value => Model.Person.Lastname = value, () => Model.Person.Lastname), null);
		BuildRow(builder, 2, Label(Localizer["Position/Title"], true),
			TextBox(Localizer["Position/Title"], Model.Person.Position, value => Model.Person.Position = value, () => Model.Person.Position),
			Button(Localizer["AddNameAttribute"], "ph-thin ph-plus", ButtonRenderStyle.Link, AddAttribute));
		BuildRow(builder, 3, Label(Localizer["Jobfield"], true),
			TextBox(Localizer["Jobfield"], Model.Person.Jobfield, value => Model.Person.Jobfield = value, () => Model.Person.Jobfield), null);

		// The divider heading above the extra attributes is emitted only when at least one
		// attribute exists, so an empty list shows no heading.
		if (Model.Person.Other.Count >= 1)
		{
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "d-flex gap-2 align-items-center");
			builder.AddMarkupContent(6, "<hr class=\"m-0 w-2-rem\">");
			builder.OpenElement(7, "b");
			builder.AddAttribute(8, "class");
			builder.AddContent(9, (string)Localizer["AdditionalAttributes"]);
			builder.CloseElement();
			builder.AddMarkupContent(10, "<hr class=\"m-0 w-100\">");
			builder.CloseElement();
		}

		// Builds one row per entry in Model.Person.Other, with name and value editors and a remove
		// button.
		for (int c = 0; c < Model.Person.Other.Count; c++)
		{
			// A copy is needed because the for-loop variable is shared across iterations. Without
			// it, every lambda would see its final value, Count, and index past the end.
			int index = c;
			// Every row uses sequence 11, but BuildRow wraps each in its own region. The rows have
			// no keys, so after a middle entry is removed, the rows below are matched by position
			// and rebound to the shifted entries.
			BuildRow(builder, 11,
				TextBox(Localizer["AttributeName"], Model.Person.Other[index].Key, value => Model.Person.Other[index].Key = value, () => Model.Person.Other[index].Key),
				TextBox(Localizer["AttributeValue"], Model.Person.Other[index].Value, value => Model.Person.Other[index].Value = value, () => Model.Person.Other[index].Value),
				Button(Localizer["RemoveNameAttribute"], "ph-thin ph-minus", ButtonRenderStyle.Danger, () => RemoveAttribute(index)));
		}
	}

	private void BuildCompanyBody(RenderTreeBuilder builder)
	{
		// Company name and address fields write straight into Model.Company and its LocationModel.
		// The location row below has only a label, because null center and end fragments leave
		// their slots empty.
		BuildRow(builder, 0, Label(Localizer["SelectCompany"]),
			TextBox(Localizer["SelectCompany"], Model.Company.Name, value => Model.Company.Name = value, () => Model.Company.Name),
			Button(Localizer["AddCompany"], "ph-thin ph-plus", ButtonRenderStyle.Link, AddCompany));
		BuildRow(builder, 1, Label(Localizer["SelectLocation"]), null, null);
		BuildRow(builder, 2, Label(Localizer["StreetHouseNumber"]),
			TextBox(Localizer["StreetHouseNumber"], Model.Company.LocationModel.Street, value => Model.Company.LocationModel.Street = value, () => Model.Company.LocationModel.Street), null);
		BuildRow(builder, 3, Label(Localizer["ZIP"]),
			TextBox(Localizer["ZIP"], Model.Company.LocationModel.Zip, value => Model.Company.LocationModel.Zip = value, () => Model.Company.LocationModel.Zip), null);
		BuildRow(builder, 4, Label(Localizer["City"]),
			TextBox(Localizer["City"], Model.Company.LocationModel.City, value => Model.Company.LocationModel.City = value, () => Model.Company.LocationModel.City), null);
		BuildRow(builder, 5, Label(Localizer["State"]),
			TextBox(Localizer["State"], Model.Company.LocationModel.State, value => Model.Company.LocationModel.State = value, () => Model.Company.LocationModel.State), null);
		BuildRow(builder, 6, Label(Localizer["Country"]),
			TextBox(Localizer["Country"], Model.Company.LocationModel.Country, value => Model.Company.LocationModel.Country = value, () => Model.Company.LocationModel.Country), null);
	}

	private void BuildContactBody(RenderTreeBuilder builder)
	{
		BuildRow(builder, 0, Label(Localizer["EMail"]),
			TextBox(Localizer["EMail"], Model.Contact.EMail, value => Model.Contact.EMail = value, () => Model.Contact.EMail), null);
		BuildRow(builder, 1, Label(Localizer["Phone"]),
			TextBox(Localizer["Phone"], Model.Contact.Phone, value => Model.Contact.Phone = value, () => Model.Contact.Phone), null);
		BuildRow(builder, 2, Label(Localizer["PhonePrivate"]),
			TextBox(Localizer["PhonePrivate"], Model.Contact.PhonePrivate, value => Model.Contact.PhonePrivate = value, () => Model.Contact.PhonePrivate), null);
		BuildRow(builder, 3, Label(Localizer["Mobile"]),
			TextBox(Localizer["Mobile"], Model.Contact.Mobile, value => Model.Contact.Mobile = value, () => Model.Contact.Mobile), null);
		BuildRow(builder, 4, Label(Localizer["MobilePrivate"]),
			TextBox(Localizer["MobilePrivate"], Model.Contact.MobilePrivate, value => Model.Contact.MobilePrivate = value, () => Model.Contact.MobilePrivate), null);
		BuildRow(builder, 5, Label(Localizer["Website"]),
			TextBox(Localizer["Website"], Model.Contact.Website, value => Model.Contact.Website = value, () => Model.Contact.Website), null);
	}

	private void BuildOtherBody(RenderTreeBuilder builder)
	{
		// The date editor is built inline because TextBox only handles strings. It follows the
		// same value, callback and expression pattern, using DateOnly? so an empty date stays
		// null.
		BuildRow(builder, 0, Label(Localizer["Birthday"]), dateBuilder =>
		{
			dateBuilder.OpenComponent<DxDateEdit<DateOnly?>>(0);
			dateBuilder.AddAttribute(1, "DisplayFormat", "dd.MM.yyyy");
			dateBuilder.AddAttribute(2, "CssClass", "pdm-form-item");
			dateBuilder.AddAttribute(3, "NullText", (string)Localizer["Birthday"]);
			dateBuilder.AddAttribute(4, "Date", Model.Other.Birthdate);
			dateBuilder.AddAttribute(5, "DateChanged", EventCallback.Factory.Create<DateOnly?>(this, value => Model.Other.Birthdate = value));
			dateBuilder.AddAttribute(6, "DateExpression", (Expression<Func<DateOnly?>>)(() => Model.Other.Birthdate));
			dateBuilder.CloseComponent();
		}, null);
		BuildRow(builder, 1, Label(Localizer["Note"]), memoBuilder =>
		{
			// The memo uses the same Text, TextChanged and TextExpression trio as TextBox, bound
			// to Model.Other.Note.
			memoBuilder.OpenComponent<DxMemo>(0);
			memoBuilder.AddAttribute(1, "CssClass", "form-control");
			memoBuilder.AddAttribute(2, "NullText", (string)Localizer["Note"]);
			memoBuilder.AddAttribute(3, "Text", Model.Other.Note);
			memoBuilder.AddAttribute(4, "TextChanged", EventCallback.Factory.Create<string>(this, value => Model.Other.Note = value));
			memoBuilder.AddAttribute(5, "TextExpression", (Expression<Func<string>>)(() => Model.Other.Note));
			memoBuilder.CloseComponent();
		}, null);
	}

	private void BuildProjectsBody(RenderTreeBuilder builder)
	{
		// The projects card shows only plain label rows, with no editors or bindings.
		BuildLabelRow(builder, 0, Localizer["Firstname"]);
		BuildLabelRow(builder, 1, Localizer["Firstname"]);
	}

	/// <summary>
	/// Wraps a titled Card in a div whose id is the given string. The title and body are passed to
	/// the Card as fragments, so the body is built only when the Card renders it.
	/// </summary>
	private static void BuildCard(RenderTreeBuilder builder, int sequence, string id, string title, RenderFragment body)
	{
		// A region gives the helper its own sequence-number scope, so its fixed numbers 0 to 5
		// stay separate from the caller's.
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "id", id);
		builder.OpenComponent<Card>(2);
		builder.AddAttribute(3, "CardHeight", "auto");
		builder.AddAttribute(4, "CardTitle", (RenderFragment)(titleBuilder =>
		{
			titleBuilder.OpenElement(0, "div");
			titleBuilder.AddAttribute(1, "class", "p-3");
			titleBuilder.AddContent(2, title);
			titleBuilder.CloseElement();
		}));
		builder.AddAttribute(5, "CardBody", (RenderFragment)(bodyBuilder =>
		{
			bodyBuilder.OpenElement(0, "div");
			bodyBuilder.AddAttribute(1, "class", "pdm-col gap-4 p-4 pt-0");
			bodyBuilder.AddContent(2, body);
			bodyBuilder.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Always emits three column divs (start, center, end) inside the row, even when a fragment is
	/// null. AddContent with a null RenderFragment adds nothing, so an empty slot still keeps the
	/// column in the layout.
	/// </summary>
	private static void BuildRow(RenderTreeBuilder builder, int sequence, RenderFragment start, RenderFragment center, RenderFragment end)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-row-between");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "pdm-row-start");
		builder.AddContent(4, start);
		builder.CloseElement();
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "pdm-row-center");
		builder.AddContent(7, center);
		builder.CloseElement();
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "pdm-row-end");
		builder.AddContent(10, end);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Like BuildRow, but with only the start column, holding plain text.
	/// </summary>
	private static void BuildLabelRow(RenderTreeBuilder builder, int sequence, string label)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "pdm-row-between");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "pdm-row-start");
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Returns a fragment rather than writing directly, so BuildRow can place it in its start
	/// column.
	/// </summary>
	private static RenderFragment Label(string text, bool required = false) => builder =>
	{
		builder.AddContent(0, text);
		if (required)
		{
			builder.AddContent(1, "*");
		}
	};

	/// <summary>
	/// Builds a DxTextBox fragment. The expression lets the EditForm's EditContext identify which
	/// model field the editor is bound to.
	/// </summary>
	private RenderFragment TextBox(string nullText, string text, Action<string> setText, Expression<Func<string>> textExpression) => builder =>
	{
		builder.OpenComponent<DxTextBox>(0);
		builder.AddAttribute(1, "CssClass", "pdm-form-item");
		builder.AddAttribute(2, "NullText", nullText);
		builder.AddAttribute(3, "Text", text);
		// Creating the callback with this as receiver makes the component re-render after the
		// setter runs, so the other fragments see the new value.
		builder.AddAttribute(4, "TextChanged", EventCallback.Factory.Create<string>(this, setText));
		builder.AddAttribute(5, "TextExpression", textExpression);
		builder.CloseComponent();
	};

	/// <summary>
	/// Wraps a text-mode DxButton. The plain Action is adapted to a MouseEventArgs callback, and
	/// the event arguments are discarded.
	/// </summary>
	private RenderFragment Button(string text, string iconCssClass, ButtonRenderStyle renderStyle, Action click) => builder =>
	{
		builder.OpenComponent<DxButton>(0);
		builder.AddAttribute(1, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, click));
		builder.AddAttribute(2, "IconCssClass", iconCssClass);
		builder.AddAttribute(3, "RenderStyle", renderStyle);
		builder.AddAttribute(4, "RenderStyleMode", ButtonRenderStyleMode.Text);
		builder.AddAttribute(5, "Text", text);
		builder.CloseComponent();
	};
}
