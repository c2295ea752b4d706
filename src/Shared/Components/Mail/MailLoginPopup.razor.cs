/*
 * Signs a user in to a mail web API from a DevExpress popup, then returns the user's mails to the
 * parent component. OnLoginClickLocal runs three calls in a chain: login, account creation and
 * mail retrieval. Each call runs only if the one before it succeeded. All three use the entered
 * credentials and the configured GraphMailUrl. On full success the mails are converted for
 * display, the popup closes and MailAccountLoggedIn carries the result. The header and message
 * fall back to localized texts when the parent passes none.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.MailService;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace DorlaBex.Shared.Components.Mail
{
    public partial class MailLoginPopup : ComponentBase
    {

        /// <summary>
        /// Used only by ShowClick to raise a browser alert through a JavaScript function named
        /// "Alert".
        /// </summary>
        [Inject]
        public Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;

        /// <summary>
        /// Supplies the "GraphMailUrl" setting that every mail API call receives.
        /// </summary>
        [Inject]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; set; } = null!;

        /// <summary>
        /// Set to false locally when the user cancels or the popup starts closing.
        /// </summary>
        [Parameter] public bool MailLoginVisible { get; set; }
        [Parameter] public string MailLoginPopupWidth { get; set; } = null!;
        [Parameter] public string CssClassParam { get; set; } = null!;
        [Parameter] public string? Headertext { get; set; }
        [Parameter] public string? Message { get; set; }

        /// <summary>
        /// Raised only after all three API calls succeed, with Success set to true and the
        /// converted mail list.
        /// </summary>
        [Parameter]
        public EventCallback<MailResultObject> MailAccountLoggedIn { get; set; }

        /// <summary>
        /// Credentials passed unchanged to each API call; both are reset to empty in
        /// OnInitializedAsync.
        /// </summary>
        string TextValueUid = "";
        string TextValuePwd = "";
        /// <summary>
        /// Holds the text returned by account creation, then replaced by the one returned from mail
        /// retrieval.
        /// </summary>
        string errorMessage = "";


        bool PopupVisible { get; set; } = false;

        List<PDMExplorer.OutlookClasses.MailDataForView> mailDataForViewList = new List<PDMExplorer.OutlookClasses.MailDataForView>();

        bool DoNotAskAnymoreAccepted { get; set; }
        /// <summary>
        /// DevExpress popup instance that ShowClick, CloseClick and the login handler show or
        /// close.
        /// </summary>
        DevExpress.Blazor.DxPopup Popup;

        [Inject]
        private Microsoft.Extensions.Localization.IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; } = null!;

        async Task ShowClick(MouseEventArgs args)
        {
            // Showing an uninitialized popup is avoided; the user gets an alert asking to retry
            // instead.
            if (Popup.IsInitialized)
                await Popup.ShowAsync();
            else
                await JsRuntime.InvokeVoidAsync("Alert", "The component has not been initialized yet. Please try later.");
        }

        async Task CloseClick(MouseEventArgs args)
        {
            await Popup.CloseAsync();
        }

        /// <summary>
        /// A failed step ends the chain silently, so the popup stays open and no callback fires.
        /// </summary>
        async Task OnLoginClickLocal(MouseEventArgs args)
        {
            String MailApiUrl;

            MailApiUrl = this.Configuration["GraphMailUrl"];

            bool loggedIn = await DorlaBex.Shared.Services.MailApi.WebApiLoginRestSharp(TextValueUid, TextValuePwd, MailApiUrl);
            if (loggedIn)
            {
                (bool accountCreated, errorMessage) = await DorlaBex.Shared.Services.MailApi.WebApiAccountCreation(TextValueUid, TextValuePwd, MailApiUrl, EApiAccountType.Mail);
                if (accountCreated)
                {
                    (bool mailsGotten, var mailsRead, errorMessage) = await DorlaBex.Shared.Services.MailApi.WebApiGetMails(TextValueUid, TextValuePwd, MailApiUrl);

                    if (mailsGotten)
                    {   //Umwandlung Mails ==> MailForView 
                        // Turns the raw mails from WebApiGetMails into the view objects stored on
                        // the result.
                        mailDataForViewList = DorlaBex.Shared.Utils.MailApiUtils.ConvertMailsToMailData(mailsRead);
                        MailResultObject resultobject = new MailResultObject();
                        resultobject.Success = true;
                        resultobject.mailDataForView = mailDataForViewList;
                        // The popup is closed before the parent is notified, so the parent's
                        // handler runs with the dialog already gone.
                        await Popup.CloseAsync();
                        await MailAccountLoggedIn.InvokeAsync(resultobject);
                    }
                    else
                    {
                    }
                }
            }
            else
            {   //Login wurde nicht erfolgreich durchgeführt
            }
        }

        async Task ReturnMailLoginResult(bool result)
        {
        }

        async Task OnCancelLoginClickLocal(MouseEventArgs args)
        {
            MailLoginVisible = false;
        }

        void MailLoginPopupClosed(DevExpress.Blazor.PopupClosedEventArgs args)
        {
        }

        void MailLoginPopupClosing(DevExpress.Blazor.PopupClosingEventArgs args)
        {
            // Keeps the visibility flag in line with the popup however it is dismissed.
            MailLoginVisible = false;
        }

        static int OnInitializedAsync_counter = 0;
        protected override async Task OnInitializedAsync()
        {
            TextValueUid = "";
            TextValuePwd = "";
            OnInitializedAsync_counter++;
        }

        static int OnParametersSetAsync_counter = 0;
        protected override async Task OnParametersSetAsync()
        {
            // Only null triggers the fallback; an empty string from the parent is kept as is.
            if (Headertext == null)
            {
                Headertext = Localizer.GetString("MailLoginPopupHeader");
            }
            if (Message == null)
            {
                Message = Localizer.GetString("MailLoginPopupMessage");
            }

            OnParametersSetAsync_counter++;

            // Adds the component's own style class after whatever classes the parent supplied.
            CssClassParam += " MailLoginPopup-local-style";
        }
    }
}
