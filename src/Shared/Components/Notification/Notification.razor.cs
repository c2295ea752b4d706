/*
 * Shows a stack of toast-style alerts pushed through IAlertService. On initialization the
 * component subscribes OnNext to the service's alert subject. Each incoming alert is added to
 * _alerts hidden, revealed after a short delay so CSS can animate it in, and scheduled for removal
 * after its own Timeout. OnRemoveAlert runs either from that timer or from the close icon: it
 * cancels the pending timeout, hides the alert, and drops it from _alerts after the same short
 * delay. Dispose ends the subscription.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Components.Notification
{
    public class Notifications : ComponentBase, IDisposable
    {
        #region Public Interface
        [Inject]
        public IAlertService AlertService { get; set; } = default!;
        #endregion

        #region Private Interface
        /// <summary>
        /// Alerts currently rendered, in arrival order. OnNext appends and OnRemoveAlert removes,
        /// and each change is followed by StateHasChanged.
        /// </summary>
        private readonly List<DorlaBex.Shared.Models.Alert> _alerts = new();
        /// <summary>
        /// Kept so Dispose can unsubscribe. It is null until initialization, which the
        /// null-conditional in Dispose handles.
        /// </summary>
        private Subscription<DorlaBex.Shared.Models.Alert>? _subscription;

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; } = default!;
        #endregion

        #region Locifecyle management
        protected override async Task OnInitializedAsync()
        {
            this._subscription = AlertService.AlertSubject.Subscribe(new Observer<DorlaBex.Shared.Models.Alert>(OnNext));
            await base.OnInitializedAsync();
        }

        public void Dispose()
        {
            _subscription?.Unsubscribe();
        }
        #endregion

        #region Rendering
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-alert-container");
            // Exposes the count to CSS, including alerts still fading out. For example, two shown
            // alerts plus one being removed give 3.
            builder.AddAttribute(2, "data-length", _alerts.Count);
            foreach (var alert in _alerts)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "pdm-alert");
                // Both data attributes come from the same !IsHidden value, so they flip together
                // whenever OnNext reveals or OnRemoveAlert hides the alert.
                builder.AddAttribute(5, "data-is-initialized", BoolExtension.ConvertToCssString(!alert.IsHidden));
                // Lowercased enum name, so EAlertType.Warning gives "warning".
                builder.AddAttribute(6, "data-type", alert.Type.ToString().ToLower());
                builder.AddAttribute(7, "data-visibility", BoolExtension.ConvertToCssString(!alert.IsHidden));

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "pdm-alert-start");
                // Picks an icon per alert type. A type outside these four cases renders no icon.
                switch (alert.Type)
                {
                    case EAlertType.Success:
                        builder.AddMarkupContent(10, "<i class=\"ph-thin ph-check-circle pdm-alert-icon\"></i>");
                        break;
                    case EAlertType.Error:
                        builder.AddMarkupContent(11, "<i class=\"ph-thin ph-warning pdm-alert-icon\"></i>");
                        break;
                    case EAlertType.Info:
                        builder.AddMarkupContent(12, "<i class=\"ph-thin ph-info pdm-alert-icon\"></i>");
                        break;
                    case EAlertType.Warning:
                        builder.AddMarkupContent(13, "<i class=\"ph-thin ph-warning-circle pdm-alert-icon\"></i>");
                        break;
                }
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "pdm-alert-message");
                // The alert's Message is used as a localizer key rather than shown directly.
                builder.AddContent(16, (string)Localizer[alert.Message]);
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(17, "\r\n\r\n\t\t\t");

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "pdm-alert-end");
                if (alert.Buttons != null && alert.Buttons.Count > 0)
                {
                    foreach (var button in alert.Buttons)
                    {
                        builder.OpenComponent<DxButton>(20);
                        // Wraps the button's Action in an EventCallback owned by this component,
                        // so Blazor re-renders after the click.
                        builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(button.Action.Invoke)));
                        builder.AddComponentParameter(22, "CssClass", "pdm-alert-button " + button.CssClass);
                        builder.AddComponentParameter(23, "RenderStyle", button.RenderStyle);
                        builder.AddComponentParameter(24, "RenderStyleMode", ButtonRenderStyleMode.Text);
                        builder.AddComponentParameter(25, "Text", (string)Localizer[button.Text]);
                        builder.CloseComponent();
                    }
                }
                builder.OpenElement(26, "i");
                builder.AddAttribute(27, "class", "pdm-alert-close ph-thin ph-x");
                // Closing by hand takes the same OnRemoveAlert path as the automatic timeout.
                builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemoveAlert(alert)));
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// The steps run in a fixed order: add hidden, render, reveal after 125, then wait
        /// alert.Timeout before removing. A fresh CancellationTokenSource is assigned first because
        /// OnRemoveAlert reads it, whichever path calls it.
        /// </summary>
        private async void OnNext(DorlaBex.Shared.Models.Alert alert)
        {
            alert.CancellationTokenSource = new CancellationTokenSource();
            alert.IsHidden = true;
            _alerts.Add(alert);
            StateHasChanged();
            await TimerUtils.SetTimeout(() =>
            {
                // The default for bool is false, so this reveals the alert.
                alert.IsHidden = default;
                StateHasChanged();
            }, 125);
            // Passes the alert's token to the timer, tying this wait to the cancellation
            // OnRemoveAlert performs when the user closes the alert first.
            await TimerUtils.SetTimeout(() => OnRemoveAlert(alert), alert.Timeout, alert.CancellationTokenSource.Token);
        }

        /// <summary>
        /// Cancels only if not already requested, so a second call skips the cancellation. It then
        /// hides the alert and re-renders so the hide can animate, and removes the entry after 125.
        /// </summary>
        private async void OnRemoveAlert(DorlaBex.Shared.Models.Alert alert)
        {
            if (!alert.CancellationTokenSource.Token.IsCancellationRequested)
                await alert.CancellationTokenSource.CancelAsync();
            alert.IsHidden = true;
            StateHasChanged();
            await TimerUtils.SetTimeout(() =>
            {
                _alerts.Remove(alert);
                StateHasChanged();
            }, 125);
        }
        #endregion
    }
}
