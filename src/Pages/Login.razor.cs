/*
 * Login page at /login whose form fills a Login model. Pressing Enter, or calling the login
 * handler directly, runs OnLoginClick, which disables submission, raises an error alert when
 * either field is empty, and otherwise calls AccountService.Login. The page also toggles password
 * visibility and switches the culture both in .NET and through JavaScript.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Account;
using System.Globalization;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Pages
{
    [Route("/login")]
    public partial class Login : ComponentBase
    {
        [Inject]
        public IAccountService AccountService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        public IAlertService AlertService { get; set; } = null!;
        [Inject]
        public IJSRuntime JsRuntime { get; set; } = null!;

        /// <summary>
        /// Form model read by OnLoginClick; it is readonly, so the bound instance is never
        /// replaced.
        /// </summary>
        private readonly Shared.Models.Account.Login _model = new();

        private void OnKeyDown(KeyboardEventArgs e)
        {
            if (e.Key == "Enter")
            {
                // Starts the same login path as a direct call to the login handler.
                OnLoginClick();
            }
        }

        /// <summary>
        /// Cleared at the start of each attempt and set back only on empty input or an exception,
        /// so after a successful Login call it stays false.
        /// </summary>
        private bool _isSubmitEnabled = true;

        private bool _isPasswordVisible;

        private void TogglePasswordVisibility()
        {
            _isPasswordVisible = !_isPasswordVisible;
            Console.WriteLine("Password visibility toggled: " + _isPasswordVisible);
        }

        private async void OnLoginClick()
        {
            _isSubmitEnabled = false;

            try
            {
                if (string.IsNullOrEmpty(_model.Password) || string.IsNullOrEmpty(_model.Username))
                {
                    AlertService.AlertSubject.Next(new Alert
                    {
                        Message = "Fehler beim Anmelden!",
                        Type = EAlertType.Error
                    });
                    _isSubmitEnabled = true;
                    // The render is requested explicitly because this async void handler's state
                    // changes are not picked up by the automatic re-render.
                    StateHasChanged();
                    return;
                }

                // Any exception from Login lands in the catch below, which re-enables submit
                // without showing an alert.
                await AccountService.Login(_model);
            }
            catch (Exception)
            {
                _isSubmitEnabled = true;
                StateHasChanged();
            }
        }

        private static void OnForgotPasswordClick()
        {
            Console.WriteLine("Passwort vergessen wurde geklickt");
        }

        private static void OnSupportClick()
        {
            Console.WriteLine("Support Button wurde geklickt");
        }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        private async Task SetCulture(string cultureName)
        {
            // The CultureInfo constructor throws for unknown names, and it does so before either
            // culture is changed.
            var culture = new CultureInfo(cultureName);
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
            // The same name is handed to the JavaScript blazorCulture.set function.
            await JsRuntime.InvokeVoidAsync("blazorCulture.set", cultureName);
            StateHasChanged();
        }
    }
}
