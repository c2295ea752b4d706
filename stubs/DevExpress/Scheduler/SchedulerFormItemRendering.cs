// Stand-in rendering of the DevExpress scheduler edit form items, written from the app's callers: shared by the
// DxScheduler*FormLayoutItem components (internal; the app only uses the components).
using System.Globalization;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    /// <summary>
    /// Builds every edit form item from one switch on the item kind, using plain HTML inputs that
    /// commit on change. Each input writes straight into the shared SchedulerAppointmentFormInfo
    /// and then raises its Changed event. SchedulerFormItemSubscription turns that event into a
    /// re-render of every other item tracking the same form. Repeat, label and status show as
    /// disabled one-option selects, so recurrence, labels and statuses can't be chosen, unlike the
    /// DevExpress edit form.
    /// </summary>
    internal enum SchedulerFormItemKind
    {
        Subject, StartDate, StartTime, EndDate, EndTime, AllDay, Repeat, Location, Description, Resource, Label, Status
    }

    /// <summary>Re-renders a form item when another item changes the edited values.</summary>
    internal sealed class SchedulerFormItemSubscription : IDisposable
    {
        readonly Func<Task> _refresh;
        SchedulerAppointmentFormInfo _form;

        public SchedulerFormItemSubscription(Func<Task> refresh) => _refresh = refresh;

        public void Track(SchedulerAppointmentFormInfo form)
        {
            if (ReferenceEquals(form, _form))
                return;
            Dispose();
            _form = form;
            if (_form != null)
                _form.Changed += OnChanged;
        }

        void OnChanged() => _ = _refresh();

        public void Dispose()
        {
            if (_form != null)
                _form.Changed -= OnChanged;
            _form = null;
        }
    }

    internal static class SchedulerFormItems
    {
        const string DateFormat = "yyyy-MM-dd";
        const string TimeFormat = "HH:mm";

        public static void Render(RenderTreeBuilder b, object owner, SchedulerFormItemKind kind, SchedulerAppointmentFormInfo form,
            DxScheduler scheduler, string caption, string captionCssClass, string cssClass, bool showIcon,
            IReadOnlyDictionary<string, object> additional)
        {
            if (form == null)
                return;
            bool timeHidden = form.AllDay && kind is SchedulerFormItemKind.StartTime or SchedulerFormItemKind.EndTime;
            string id = "dxbl-scheduler-" + kind.ToString().ToLowerInvariant() + "-" + owner.GetHashCode().ToString(CultureInfo.InvariantCulture);

            b.OpenElement(0, "div");
            RootAttributes.Add(b, 1, additional, "dxbl-scheduler-form-item dxbl-scheduler-form-item-" + kind.ToString().ToLowerInvariant(), cssClass,
                timeHidden ? "display: none;" : null);
            if (showIcon)
                b.AddMarkupContent(4, "<span class=\"dxbl-scheduler-form-item-icon\" aria-hidden=\"true\"></span>");
            if (kind != SchedulerFormItemKind.AllDay)
            {
                b.OpenElement(5, "label");
                b.AddAttribute(6, "for", id);
                b.AddAttribute(7, "class", RootAttributes.Join(" ", "dxbl-scheduler-form-item-caption", captionCssClass));
                b.AddContent(8, caption);
                b.CloseElement();
            }

            switch (kind)
            {
                case SchedulerFormItemKind.Subject:
                    TextInput(b, owner, id, form.Subject, v => form.Subject = v, form);
                    break;
                case SchedulerFormItemKind.Location:
                    TextInput(b, owner, id, form.Location, v => form.Location = v, form);
                    break;
                case SchedulerFormItemKind.Description:
                    b.OpenElement(10, "textarea");
                    b.AddAttribute(11, "id", id);
                    b.AddAttribute(12, "rows", 4);
                    b.AddAttribute(13, "value", form.Description);
                    b.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e => Changed(form, () => form.Description = e.Value?.ToString())));
                    b.CloseElement();
                    break;
                case SchedulerFormItemKind.StartDate:
                    DateInput(b, owner, id, "date", form.Start.ToString(DateFormat, CultureInfo.InvariantCulture),
                        v => SetStart(form, v.Date + form.Start.TimeOfDay), DateFormat, form);
                    break;
                case SchedulerFormItemKind.StartTime:
                    DateInput(b, owner, id, "time", form.Start.ToString(TimeFormat, CultureInfo.InvariantCulture),
                        v => SetStart(form, form.Start.Date + v.TimeOfDay), TimeFormat, form);
                    break;
                case SchedulerFormItemKind.EndDate:
                    DateInput(b, owner, id, "date", form.End.ToString(DateFormat, CultureInfo.InvariantCulture),
                        v => form.End = Max(form.Start, v.Date + form.End.TimeOfDay), DateFormat, form);
                    break;
                case SchedulerFormItemKind.EndTime:
                    DateInput(b, owner, id, "time", form.End.ToString(TimeFormat, CultureInfo.InvariantCulture),
                        v => form.End = Max(form.Start, form.End.Date + v.TimeOfDay), TimeFormat, form);
                    break;
                case SchedulerFormItemKind.AllDay:
                    b.OpenElement(20, "label");
                    b.AddAttribute(21, "class", RootAttributes.Join(" ", "dxbl-scheduler-form-item-caption", captionCssClass));
                    b.OpenElement(22, "input");
                    b.AddAttribute(23, "id", id);
                    b.AddAttribute(24, "type", "checkbox");
                    b.AddAttribute(25, "checked", form.AllDay);
                    b.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e => Changed(form, () => form.AllDay = e.Value is bool v && v)));
                    b.CloseElement();
                    b.AddContent(27, " " + caption);
                    b.CloseElement();
                    break;
                case SchedulerFormItemKind.Resource:
                    RenderResources(b, owner, id, form, scheduler);
                    break;
                default:
                    // The app's data maps no recurrence, label or status: the item shows the only value there is.
                    b.OpenElement(40, "select");
                    b.AddAttribute(41, "id", id);
                    b.AddAttribute(42, "disabled", true);
                    b.OpenElement(43, "option");
                    b.AddContent(44, kind == SchedulerFormItemKind.Repeat ? "Never" : "None");
                    b.CloseElement();
                    b.CloseElement();
                    break;
            }
            b.CloseElement();
        }

        static void RenderResources(RenderTreeBuilder b, object owner, string id, SchedulerAppointmentFormInfo form, DxScheduler scheduler)
        {
            var resources = scheduler?.Resources() ?? new List<(object Id, string Caption)>();
            bool multiple = scheduler?.DataStorage?.EnableMultipleResources == true;
            b.OpenElement(30, "select");
            b.AddAttribute(31, "id", id);
            b.AddAttribute(32, "multiple", multiple);
            b.AddAttribute(33, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e => Changed(form, () =>
            {
                var chosen = e.Value switch
                {
                    string[] many => many,
                    string one when one.Length > 0 => new[] { one },
                    _ => Array.Empty<string>()
                };
                form.ResourceIds = chosen
                    .Select(c => int.TryParse(c, out int i) && i >= 0 && i < resources.Count ? resources[i].Id : null)
                    .Where(r => r != null)
                    .ToList();
            })));
            if (!multiple)
            {
                b.OpenElement(34, "option");
                b.AddAttribute(35, "value", "");
                b.AddContent(36, "None");
                b.CloseElement();
            }
            for (int i = 0; i < resources.Count; i++)
            {
                b.OpenElement(37, "option");
                b.AddAttribute(38, "value", i.ToString(CultureInfo.InvariantCulture));
                b.AddAttribute(39, "selected", form.ResourceIds.Contains(resources[i].Id, ValueReader.KeyComparer.Instance));
                b.AddContent(40, resources[i].Caption ?? resources[i].Id.ToString());
                b.CloseElement();
            }
            b.CloseElement();
        }

        static DateTime Max(DateTime a, DateTime b) => a > b ? a : b;

        /// <summary>Moves the start and keeps the appointment's duration.</summary>
        static void SetStart(SchedulerAppointmentFormInfo form, DateTime start)
        {
            TimeSpan duration = form.End - form.Start;
            form.Start = start;
            form.End = start + (duration < TimeSpan.Zero ? TimeSpan.Zero : duration);
        }

        static void Changed(SchedulerAppointmentFormInfo form, Action change)
        {
            change();
            form.NotifyChanged();
        }

        static void TextInput(RenderTreeBuilder b, object owner, string id, string value, Action<string> set, SchedulerAppointmentFormInfo form)
        {
            b.OpenElement(50, "input");
            b.AddAttribute(51, "id", id);
            b.AddAttribute(52, "type", "text");
            b.AddAttribute(53, "value", value);
            b.AddAttribute(54, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e => Changed(form, () => set(e.Value?.ToString()))));
            b.CloseElement();
        }

        static void DateInput(RenderTreeBuilder b, object owner, string id, string type, string value, Action<DateTime> set, string format, SchedulerAppointmentFormInfo form)
        {
            b.OpenElement(60, "input");
            b.AddAttribute(61, "id", id);
            b.AddAttribute(62, "type", type);
            b.AddAttribute(63, "value", value);
            b.AddAttribute(64, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e =>
            {
                if (DateTime.TryParseExact(e.Value?.ToString(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsed))
                    Changed(form, () => set(parsed));
            }));
            b.CloseElement();
        }

        public static void RenderButton(RenderTreeBuilder b, object owner, string cssClass, string text, string title,
            IReadOnlyDictionary<string, object> additional, Action click)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            RootAttributes.Add(b, 2, additional, cssClass, null);
            b.AddAttribute(5, "title", title);
            b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(owner, click));
            b.AddContent(7, text);
            b.CloseElement();
        }
    }
}
