/*
 * Shows a DxPopup login form for a calendar account, but only while the LoginVisible parameter is
 * true. The login button logs in through MailApi, creates a calendar account, and reads the
 * calendars. Only when all three succeed does it close the popup and pass the calendars to
 * CalendarAccountLoggedIn. Error text from the API calls appears in a read-only footer box. The
 * header shows the header text, a configured counter and the static lifecycle counters. _popup is
 * set by a reference capture during rendering, so ShowClick and CloseClick depend on the popup
 * having been rendered.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Services;
using System;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Threading.Tasks;


namespace DorlaBex.Shared.Components.Calendar
{
	public class CalendarLoginPopup : ComponentBase
	{
		#region Fields(Static)

		/// <summary>
		/// Static counters are shared by every instance of this component in the app, not kept per
		/// popup. The header shows them.
		/// </summary>
		static int _onInitializedAsyncCounter = 0;
		static int _onParametersSetAsyncCounter = 0;

		#endregion

		#region Fields

		/// <summary>
		/// Read once when the instance is created; it is only displayed in the header.
		/// </summary>
		private int CalendarLoggedInCount = GlobalConfiguration.GetConfiguration<int>("LoginSettings:GraphCalendarCounter");
		private string _errorMessage = "";
		/// <summary>
		/// The text boxes write into this object through TextChanged, and the EditForm uses it as
		/// its Model. Both required members start empty.
		/// </summary>
		private readonly Login _loginInfo = new Login() { Email = "", Password = "" };
		/// <summary>
		/// Set by the reference capture at the end of BuildRenderTree. It stays unassigned until a
		/// render with LoginVisible true has happened.
		/// </summary>
		private DxPopup _popup = null!;

		private bool PopupVisible { get; set; } = false;

		#endregion

		#region Injections

		[Inject]
		public IJSRuntime JsRuntime { get; set; } = null!;

		[Inject]
		public IConfiguration Configuration { get; set; } = null!;

		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; } = null!;

		#endregion

		#region Methods(Private)
		/// <summary>
		/// If the popup exists but is not yet initialized, a browser function named Alert is called
		/// through JS interop instead of showing the popup.
		/// </summary>
		private async Task ShowClick(MouseEventArgs args)
		{
			if (_popup.IsInitialized)
				await _popup.ShowAsync();
			else
				await JsRuntime.InvokeVoidAsync("Alert", "The component has not been initialized yet. Please try later.");
		}

		private async Task CloseClick(MouseEventArgs args)
		{
			await _popup.CloseAsync();
		}



		private async Task OnLoginClickLocal(MouseEventArgs args)
		{
			// A missing GraphCalendarUrl key passes an empty URL to every MailApi call below.
			string calendarApiUrl = Configuration["GraphCalendarUrl"] ?? "";

			bool loggedIn = false;

			loggedIn = await MailApi.WebApiLoginRestSharp(_loginInfo.Email, _loginInfo.Password, calendarApiUrl);

			if (loggedIn)
			{
				(bool accountCreated, _errorMessage) = await MailApi.WebApiAccountCreation(_loginInfo.Email, _loginInfo.Password, calendarApiUrl, Enums.EApiAccountType.Calendar);

				// When account creation fails, the error text it returned stays in _errorMessage
				// and is shown in the footer.
				if (accountCreated)
				{
					// The tuple holds the success flag, the calendars read, and an error text.
					var calendarsTupel = await MailApi.WebApiGetCalendars(_loginInfo.Email, _loginInfo.Password, calendarApiUrl);
					bool calendarsGotten = calendarsTupel.Item1;
					var calendarsRead = calendarsTupel.Item2;
					// The calendar read's error text replaces that of the account creation. A
					// failed login leaves the previous message unchanged.
					_errorMessage = calendarsTupel.Item3;

					if (calendarsGotten)
					{
						Models.MailService.CalendarResultObject calendarResultObject = new Models.MailService.CalendarResultObject();
						calendarResultObject.Success = true;
						calendarResultObject.Calendars = calendarsRead;

						// The popup is closed first, and only then is a result with Success true
						// passed to the parent.
						await _popup.CloseAsync();
						await CalendarAccountLoggedIn.InvokeAsync(calendarResultObject);
					}
				}
			}
		}


		private async Task ReturnMailLoginResult(bool result)
		{

		}


		private async Task OnCancelLoginClickLocal(MouseEventArgs args)
		{
			LoginVisible = false;
		}


		#endregion

		#region Methods (Popup)
		private void LoginPopupClosed(PopupClosedEventArgs args)
		{
		}

		/// <summary>
		/// Clearing LoginVisible makes BuildRenderTree emit nothing on the next render.
		/// </summary>
		private void LoginPopupClosing(PopupClosingEventArgs args)
		{
			LoginVisible = false;
		}
		#endregion

		#region Methods(Override)
		protected override async Task OnInitializedAsync()
		{
			_onInitializedAsyncCounter++;
			await base.OnInitializedAsync();
		}

		/// <summary>
		/// Header and message fall back to localized texts only when the parent left them null.
		/// </summary>
		protected override async Task OnParametersSetAsync()
		{

			if (Headertext == null) Headertext = Localizer.GetString("MailLoginPopupHeader");
			if (Message == null) Message = Localizer.GetString("MailLoginPopupMessage");

			_onParametersSetAsyncCounter++;
			// The suffix is appended on every parameter set. A null CssClassParam becomes just the
			// suffix through string concatenation.
			CssClassParam += " MailLoginPopup-local-style";
			await base.OnParametersSetAsync();
		}

		/// <summary>
		/// Nothing is rendered at all while LoginVisible is false, so the popup component and its
		/// form state exist only while it is true.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			if (LoginVisible)
			{
				{
					builder.OpenComponent<DxPopup>(0);
					builder.AddComponentParameter(1, "AllowDrag", true);
					builder.AddComponentParameter(2, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, LoginPopupClosed));
					builder.AddComponentParameter(3, "CloseOnEscape", false);
					builder.AddComponentParameter(4, "CloseOnOutsideClick", false);
					builder.AddComponentParameter(5, "Closing", EventCallback.Factory.Create<PopupClosingEventArgs>(this, LoginPopupClosing));
					builder.AddComponentParameter(6, "CssClass", CssClassParam);
					builder.AddComponentParameter(7, "ShowFooter", true);
					builder.AddComponentParameter(8, "Width", LoginPopupWidth);
					// VisibleChanged writes the popup's own visibility back into LoginVisible.
					builder.AddComponentParameter(9, "Visible", LoginVisible);
					builder.AddComponentParameter(10, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoginVisible = value));

					// AddMarkupContent inserts the line breaks as raw HTML, while AddContent
					// encodes the header text and the counters.
					builder.AddAttribute(11, "HeaderContentTemplate", (RenderFragment<IPopupElementInfo>)(info => headerBuilder =>
					{
						headerBuilder.AddContent(12, Headertext);
						headerBuilder.AddMarkupContent(13, "<br>CalendarLoggedInCount: ");
						headerBuilder.AddContent(14, CalendarLoggedInCount);
						headerBuilder.AddMarkupContent(15, "<br>OnInitializedAsync_counter = ");
						headerBuilder.AddContent(16, _onInitializedAsyncCounter);
						headerBuilder.AddMarkupContent(17, "<br>OnParametersSetAsync_counter = ");
						headerBuilder.AddContent(18, _onParametersSetAsyncCounter);
						headerBuilder.AddMarkupContent(19, "<br>");
					}));

					builder.AddAttribute(20, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(info => bodyBuilder =>
					{
						bodyBuilder.OpenComponent<EditForm>(21);
						bodyBuilder.AddComponentParameter(22, "class", "pdm-form");
						bodyBuilder.AddComponentParameter(23, "Model", _loginInfo);
						bodyBuilder.AddAttribute(24, "ChildContent", (RenderFragment<EditContext>)(editContext => formBuilder =>
						{
							formBuilder.OpenElement(25, "div");
							formBuilder.AddAttribute(26, "class", "pdm-form-row");

							formBuilder.OpenComponent<DxTextBox>(27);
							formBuilder.AddComponentParameter(28, "CssClass", "cw-320");
							formBuilder.AddComponentParameter(29, "InputId", "tbUserid");
							formBuilder.AddComponentParameter(30, "NullText", "Enter Userid");
							formBuilder.AddComponentParameter(31, "Text", _loginInfo.Email);
							formBuilder.AddComponentParameter(32, "TextChanged", EventCallback.Factory.Create<string>(this, value => _loginInfo.Email = value));
							// The expression tells the form which model member this box edits.
							formBuilder.AddComponentParameter(33, "TextExpression", (Expression<Func<string>>)(() => _loginInfo.Email));
							formBuilder.CloseComponent();

							formBuilder.OpenComponent<DxTextBox>(35);
							formBuilder.AddComponentParameter(36, "CssClass", "cw-320");
							formBuilder.AddComponentParameter(37, "InputId", "tbPassword");
							formBuilder.AddComponentParameter(38, "NullText", "Enter password");
							formBuilder.AddComponentParameter(39, "Password", true);
							formBuilder.AddComponentParameter(40, "Text", _loginInfo.Password);
							formBuilder.AddComponentParameter(41, "TextChanged", EventCallback.Factory.Create<string>(this, value => _loginInfo.Password = value));
							formBuilder.AddComponentParameter(42, "TextExpression", (Expression<Func<string>>)(() => _loginInfo.Password));
							formBuilder.CloseComponent();

							formBuilder.CloseElement();

							formBuilder.OpenComponent<DxButton>(44);
							// Login runs from the button's Click handler and not from a form
							// submit callback.
							formBuilder.AddComponentParameter(45, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnLoginClickLocal));
							formBuilder.AddComponentParameter(46, "RenderStyle", ButtonRenderStyle.Secondary);
							formBuilder.AddComponentParameter(47, "Text", Localizer["CalendarLogin"].Value);
							formBuilder.CloseComponent();
						}));
						bodyBuilder.CloseComponent();
					}));

					// The error box is read-only and shows _errorMessage as of the last render.
					builder.AddAttribute(48, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(info => footerBuilder =>
					{
						footerBuilder.OpenComponent<DxTextBox>(57);
						footerBuilder.AddComponentParameter(58, "CssClass", "cw-520");
						footerBuilder.AddComponentParameter(59, "InputId", "tbError");
						footerBuilder.AddComponentParameter(60, "ReadOnly", true);
						footerBuilder.AddComponentParameter(61, "Text", _errorMessage);
						footerBuilder.CloseComponent();

						// The checkbox value is kept only in this component's private state.
						footerBuilder.OpenComponent<DxCheckBox<bool>>(49);
						footerBuilder.AddAttribute(50, "style", "margin-left: 0; margin-right: auto;");
						footerBuilder.AddComponentParameter(51, "Checked", DoNotAskAnymoreAccepted);
						footerBuilder.AddComponentParameter(52, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => DoNotAskAnymoreAccepted = value));
						footerBuilder.AddComponentParameter(53, "CheckedExpression", (Expression<Func<bool>>)(() => DoNotAskAnymoreAccepted));
						footerBuilder.AddAttribute(54, "ChildContent", (RenderFragment)(contentBuilder =>
						{
							contentBuilder.AddContent(55, Localizer["Do not ask anymore"].Value);
						}));
						footerBuilder.CloseComponent();
					}));

					builder.AddComponentReferenceCapture(56, value => _popup = (DxPopup)value);
					builder.CloseComponent();
				}
			}
		}

		#endregion

		#region Parameters
		[Parameter]
		public bool LoginVisible { get; set; }

		[Parameter]
		public string LoginPopupWidth{ get; set; }

		[Parameter]
		public string CssClassParam { get; set; }

		[Parameter]
		public string Headertext { get; set; }

		[Parameter]
		public string Message { get; set; }

		[Parameter]
		public EventCallback<Models.MailService.CalendarResultObject> CalendarAccountLoggedIn { get; set; }

		private bool DoNotAskAnymoreAccepted { get; set; }
		#endregion

		#region Classes

		/// <summary>
		/// Both members are required, so every creation must set them, as the _loginInfo
		/// initializer does with empty strings.
		/// </summary>
		public class Login
		{
			public required string Email { get; set; }

			public required string Password { get; set; }
		}

		#endregion
	}
}
