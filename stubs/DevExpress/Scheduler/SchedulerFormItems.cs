// Stand-in for the DevExpress scheduler edit form items and buttons, written from the app's callers
// (Calendar.razor's AppointmentFormLayout): each item shows its caption and an input bound to the appointment
// being edited (the DxScheduler's edit form); the buttons save, close or open the form. Each item has only the
// parameters the app passes.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    /// <summary>
    /// What every edit form item shares (stand-in plumbing, not DevExpress API): the edited appointment and the
    /// scheduler cascaded to it, the attributes it passes on, and re-rendering when another item changes the
    /// edited values.
    /// </summary>
    public abstract class SchedulerFormItemBase : ComponentBase, IDisposable
    {
        /// <summary>
        /// Gives each DevExpress form item and button type a thin component over the shared
        /// rendering code. Items read the edited appointment and the scheduler from cascading
        /// values and pass them, with their captions and classes, to SchedulerFormItems.Render.
        /// Through a subscription to the form they re-render whenever a sibling item changes it,
        /// and they drop that subscription on Dispose. The buttons call the scheduler's save, close
        /// or open methods and then ask it to refresh.
        /// </summary>
        readonly SchedulerFormItemSubscription _subscription;

        private protected SchedulerFormItemBase() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        private protected void Render(RenderTreeBuilder builder, SchedulerFormItemKind kind, string caption, string captionCssClass, string cssClass, bool showIcon) =>
            SchedulerFormItems.Render(builder, this, kind, Form, OwnerScheduler, caption, captionCssClass, cssClass, showIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    /// <summary>An edit form item with a fixed caption, CaptionCssClass, CssClass and ShowIcon (stand-in plumbing).</summary>
    public abstract class SchedulerFieldFormItemBase : SchedulerFormItemBase
    {
        readonly SchedulerFormItemKind _kind;
        readonly string _caption;

        private protected SchedulerFieldFormItemBase(SchedulerFormItemKind kind, string caption)
        {
            _kind = kind;
            _caption = caption;
        }

        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) => Render(builder, _kind, _caption, CaptionCssClass, CssClass, ShowIcon);
    }

    public class DxSchedulerAllDayFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string Caption { get; set; } = "All day";
        [Parameter] public string CssClass { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.AllDay, Caption, null, CssClass, false);
    }

    public class DxSchedulerDescriptionFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.Description, "Description", CaptionCssClass, null, ShowIcon);
    }

    public class DxSchedulerEndDateFormLayoutItem : SchedulerFieldFormItemBase
    {
        public DxSchedulerEndDateFormLayoutItem() : base(SchedulerFormItemKind.EndDate, "End") { }
    }

    public class DxSchedulerEndTimeFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.EndTime, "End time", null, CssClass, ShowIcon);
    }

    public class DxSchedulerLabelFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string Caption { get; set; } = "Label";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.Label, Caption, null, CssClass, ShowIcon);
    }

    public class DxSchedulerLocationFormLayoutItem : SchedulerFieldFormItemBase
    {
        public DxSchedulerLocationFormLayoutItem() : base(SchedulerFormItemKind.Location, "Location") { }
    }

    public class DxSchedulerRepeatFormLayoutItem : SchedulerFieldFormItemBase
    {
        public DxSchedulerRepeatFormLayoutItem() : base(SchedulerFormItemKind.Repeat, "Repeat") { }
    }

    public class DxSchedulerResourceFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.Resource, "Resource", CaptionCssClass, null, ShowIcon);
    }

    public class DxSchedulerStartDateFormLayoutItem : SchedulerFieldFormItemBase
    {
        public DxSchedulerStartDateFormLayoutItem() : base(SchedulerFormItemKind.StartDate, "Start") { }
    }

    public class DxSchedulerStartTimeFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.StartTime, "Start time", null, CssClass, ShowIcon);
    }

    public class DxSchedulerStatusFormLayoutItem : SchedulerFormItemBase
    {
        [Parameter] public string Caption { get; set; } = "Show as";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            Render(builder, SchedulerFormItemKind.Status, Caption, null, CssClass, ShowIcon);
    }

    public class DxSchedulerSubjectFormLayoutItem : SchedulerFieldFormItemBase
    {
        public DxSchedulerSubjectFormLayoutItem() : base(SchedulerFormItemKind.Subject, "Subject") { }
    }

    /// <summary>Closes the edit form without saving.</summary>
    public class DxSchedulerCloseAppointmentButton : ComponentBase
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string Text { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.RenderButton(builder, this, "dxbl-scheduler-close-button", Text ?? "\u00D7", "Close", AdditionalAttributes, () =>
            {
                OwnerScheduler?.CloseEditForm();
                OwnerScheduler?.Refresh();
            });
    }

    /// <summary>Saves the edit form's values into the appointment and closes the form.</summary>
    public class DxSchedulerSaveAppointmentChangesButton : ComponentBase
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public ButtonRenderStyle RenderStyle { get; set; } = ButtonRenderStyle.Primary;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.RenderButton(builder, this, "dxbl-scheduler-save-button btn btn-" + RenderStyle.ToString().ToLowerInvariant(), "Save", "Save", AdditionalAttributes, () =>
            {
                OwnerScheduler?.SaveEditForm();
                OwnerScheduler?.Refresh();
            });
    }

    /// <summary>Opens the edit form for the appointment whose tooltip shows the button.</summary>
    public class DxSchedulerShowAppointmentEditFormButton : ComponentBase
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.RenderButton(builder, this, "dxbl-scheduler-edit-button", "Edit", "Edit appointment", AdditionalAttributes, () =>
            {
                if (OwnerScheduler?.TooltipAppointment != null)
                {
                    OwnerScheduler.OpenEditForm(OwnerScheduler.TooltipAppointment);
                    OwnerScheduler.Refresh();
                }
            });
    }
}
