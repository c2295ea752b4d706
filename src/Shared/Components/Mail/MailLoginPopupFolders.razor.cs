/*
 * Logs a user into a mail web API from a popup, creates an account there and reads the mailbox
 * folders, then hands those folders to the parent component. The login click runs three MailApi
 * calls in order (login, account creation, folder read), and each one runs only when the one
 * before it succeeded. On success it builds a flat folder list and a hierarchical tree, closes the
 * popup and raises MailAccountLoggedIn with both. When the parent supplies no header or message,
 * they fall back to localized strings, and the injected configuration supplies the API URL.
 */
using DevExpress.Blazor;
using MailServiceModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Graph;
using Microsoft.JSInterop;
using PDMExplorer.OutlookClasses;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.MailService;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using pdmBusinessLogicWeb;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Shared.Components.Mail
{
    /// <summary>
    /// Component for logging into the mail service and getting its folders
    /// </summary>

    public partial class MailLoginPopupFolders
    {
        /// <summary>
        /// Carries the credentials that are passed unchanged to each of the three MailApi calls.
        /// </summary>
        public class Login
        {
            public string? email { get; set; }
            public string? password { get; set; }
        }

        // local stuff
        private int MailLoggedInCount = GlobalConfiguration.GetConfiguration<int>("LoginSettings:GraphMailCounter");

        private readonly Login LoginInfo = new();
        private string _errorMessage = "";
        private bool PopupVisible { get; set; } = false;

        private DxPopup Popup;

        /// <summary>
        /// These static counters are shared by every instance of this component in the process, and
        /// each lifecycle call adds one.
        /// </summary>
        static int OnInitializedAsync_counter = 0;
        static int OnParametersSetAsync_counter = 0;

        /// <summary>
        /// Starts empty and is replaced by the converted folders only after a successful folder
        /// read.
        /// </summary>
        List<OutlookMailFolder> mailFolderForViewList = new();


        [Parameter]
        public bool MailLoginVisible { get; set; } = false;

        [Parameter]
        public string? MailLoginPopupWidth { get; set; }

        [Parameter]
        public string? CssClassParam { get; set; }

        [Parameter]
        public string Headertext { get; set; }

        [Parameter]
        public string Message { get; set;}

        /// <summary>
        /// Raised only after all three API steps succeed, with Success set to true, the flat folder
        /// list and the folder tree.
        /// </summary>
        [Parameter]
        public EventCallback<MailFolderObject> MailAccountLoggedIn { get; set; }


        private bool DoNotAskAnymoreAccepted { get; set; }

        async Task ShowClick(MouseEventArgs args)
        {
            // Guards against a click before the popup reference is set and initialized; otherwise
            // it calls a JavaScript function registered under the name "Alert".
            if (Popup != null && Popup.IsInitialized)
                await Popup.ShowAsync();
            else await JsRuntime.InvokeVoidAsync("Alert", "The component has not been initialized yet. Please try later.");
        }

        async Task CloseClick(MouseEventArgs args)
        {
            await Popup.CloseAsync();
        }

        async Task OnLoginClickLocal(MouseEventArgs args)
        {
            // One URL, read from the "GraphMailUrl" configuration key, is used for all three API
            // calls.
            string MailApiUrl = this.Configuration["GraphMailUrl"];

            // 1. try login mail api
            bool loggedIn = await MailApi.WebApiLoginRestSharp(LoginInfo.email, LoginInfo.password, MailApiUrl);

            // If login fails, nothing else happens and the popup stays open.
            if (loggedIn)
            {
                (bool accountCreated, _errorMessage) = await MailApi.WebApiAccountCreation(LoginInfo.email, LoginInfo.password, MailApiUrl, EApiAccountType.Mail);
                if (accountCreated)
                {
                    // 7. if account created then get folders 
                    var foldersResult = await MailApi.WebApiGetFolders(LoginInfo.email, LoginInfo.password, MailApiUrl);
                    bool foldersGotten = foldersResult.Item1;
                    List<MailServiceFolderBase> foldersRead = foldersResult.Item2;
                    // Holds the error text of the account creation, then of the folder read; a
                    // failed login sets no message.
                    _errorMessage = foldersResult.Item3;

                    // If the folder read fails, the popup stays open and the parent is not
                    // notified.
                    if (foldersGotten == true)
                    {
                        mailFolderForViewList = MailApiUtils.ConvertFoldersToFolderData(foldersRead);

                        MailFolderObject resultobject = new();
                        resultobject.Success = true;
                        resultobject.outlookMailFolder = mailFolderForViewList;


                        FolderTreeBuilder builder = new FolderTreeBuilder();
                        // The tree is built from the raw service folders rather than the converted
                        // list, so the parent gets two views of the same folders.
                        List<MailFolderHierarchical> hierarchicalTree = FolderTreeBuilder.BuildTree(foldersRead);
                        resultobject.outlookMailFolderHieracical = hierarchicalTree;

                        // The popup closes before the callback runs, and only then is the local
                        // visibility flag cleared.
                        await Popup.CloseAsync();
                        await MailAccountLoggedIn.InvokeAsync(resultobject);
                        // This changes only this component's copy of the parameter, and the
                        // parent's value replaces it on the next parameter set.
                        MailLoginVisible = false;

                    }


                }
            }

        }

        async Task ReturnMailLoginResult(bool result)
        {
        }

        async Task OnCancelLoginClickLocal(MouseEventArgs args)
        {
            MailLoginVisible = false;
            
        }

         void MailLoginPopupClosed(PopupClosedEventArgs args)
        {
        }

        void MailLoginPopupClosing(PopupClosingEventArgs args)
        {
            // Clears the flag whenever the popup starts closing, whatever triggered the close.
            MailLoginVisible = false;
        }

        protected async override Task OnInitializedAsync()
        {
                // Clears the form fields before the first render, so the popup opens empty;
                // whatever the user types fills them through the text box bindings.
                LoginInfo.email = "";
                LoginInfo.password = "";
            
            OnInitializedAsync_counter = OnInitializedAsync_counter + 1;

        }



        protected async override Task OnParametersSetAsync()
        {



            // Only null falls back to the localized text, so an empty string from the parent is
            // kept.
            if (Headertext == null)
            {

                Headertext = Localizer.GetString("MailLoginPopupHeader");

            }

            if (Message == null)
            {
                Message = Localizer.GetString("MailLoginPopupMessage");
            }



            OnParametersSetAsync_counter = OnParametersSetAsync_counter + 1;


            // The suffix is appended on every parameter set: for example, "x" becomes "x
            // MailLoginPopup-local-style", and null becomes " MailLoginPopup-local-style".
            CssClassParam = CssClassParam + " MailLoginPopup-local-style";
        }





        /// <summary>
        /// Blazor fills these injected services before OnInitializedAsync runs, and the null!
        /// initializers only silence nullable warnings.
        /// </summary>
        [Inject]
        IConfiguration Configuration { get; set; } = null!;
        [Inject]
        IJSRuntime JsRuntime { get; set; } = null!;

        [Inject]
        Microsoft.Extensions.Localization.IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;


    }


}
