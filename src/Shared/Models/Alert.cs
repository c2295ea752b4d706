/*
 * Holds one alert message and the action buttons shown with it. Type and Message are required when
 * the alert is created. Each new alert gets a fresh GUID string as its Id, starts visible, and has
 * a Timeout of 5000.
 */
using DevExpress.Blazor;
using DorlaBex.Shared.Enums;

namespace DorlaBex.Shared.Models;

public class Alert
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public required EAlertType Type { get; set; }
    public required string Message { get; set; }
    public bool IsHidden { get; set; } = false;
    public int Timeout { get; set; } = 5000;
    public CancellationTokenSource? CancellationTokenSource { get; set; }
    public List<ActionButton> Buttons { get; set; } = new();

    /// <summary>
    /// Each button pairs its label and DevExpress render style with the callback it runs; CssClass
    /// is optional.
    /// </summary>
    public class ActionButton
    {
        public required string Text { get; set; }
        public required Action Action { get; set; }
        public required ButtonRenderStyle RenderStyle { get; set; }
        public string? CssClass { get; set; }
    }
}
