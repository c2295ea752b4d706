// Stand-in for the DevExpress scheduler edit form items and buttons, written from the app's callers
// (Calendar.razor's AppointmentFormLayout): each item shows its caption and an input bound to the appointment
// being edited (the DxScheduler's edit form); the buttons save, close or open the form. Each item has only the
// parameters the app passes.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    public class DxSchedulerAllDayFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerAllDayFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string Caption { get; set; } = "All day";
        [Parameter] public string CssClass { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.AllDay, Form, OwnerScheduler, Caption, null, CssClass, false, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerDescriptionFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerDescriptionFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Description, Form, OwnerScheduler, "Description", CaptionCssClass, null, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerEndDateFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerEndDateFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.EndDate, Form, OwnerScheduler, "End", CaptionCssClass, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerEndTimeFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerEndTimeFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.EndTime, Form, OwnerScheduler, "End time", null, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerLabelFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerLabelFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string Caption { get; set; } = "Label";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Label, Form, OwnerScheduler, Caption, null, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerLocationFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerLocationFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Location, Form, OwnerScheduler, "Location", CaptionCssClass, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerRepeatFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerRepeatFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Repeat, Form, OwnerScheduler, "Repeat", CaptionCssClass, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerResourceFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerResourceFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Resource, Form, OwnerScheduler, "Resource", CaptionCssClass, null, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerStartDateFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerStartDateFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.StartDate, Form, OwnerScheduler, "Start", CaptionCssClass, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerStartTimeFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerStartTimeFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.StartTime, Form, OwnerScheduler, "Start time", null, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerStatusFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerStatusFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string Caption { get; set; } = "Show as";
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Status, Form, OwnerScheduler, Caption, null, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
    }

    public class DxSchedulerSubjectFormLayoutItem : ComponentBase, IDisposable
    {
        readonly SchedulerFormItemSubscription _subscription;

        public DxSchedulerSubjectFormLayoutItem() => _subscription = new SchedulerFormItemSubscription(() => InvokeAsync(StateHasChanged));

        [CascadingParameter] SchedulerAppointmentFormInfo Form { get; set; }
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }
        [Parameter] public string CaptionCssClass { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool ShowIcon { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        protected override void OnParametersSet() => _subscription.Track(Form);

        protected override void BuildRenderTree(RenderTreeBuilder builder) =>
            SchedulerFormItems.Render(builder, this, SchedulerFormItemKind.Subject, Form, OwnerScheduler, "Subject", CaptionCssClass, CssClass, ShowIcon, AdditionalAttributes);

        public void Dispose() => _subscription.Dispose();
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
