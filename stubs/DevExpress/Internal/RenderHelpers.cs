// Stand-in for DevExpress' internal rendering plumbing: small helpers shared by the stand-in components
// (class/style merging, splatting of unmatched attributes, invoking handlers passed as unmatched attributes).
// Written from the app's callers; not DevExpress code. Its namespace, DevExpress.Blazor.Internal, is imported by the app.
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor.Internal;

internal static class RenderHelpers
{
    /// <summary>Joins CSS class fragments, skipping empty ones.</summary>
    public static string Classes(params string[] parts)
    {
        var joined = string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        return joined.Length == 0 ? null : joined;
    }

    /// <summary>Joins CSS declarations, skipping empty ones.</summary>
    public static string Styles(params string[] parts)
    {
        var joined = string.Join(";", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim().TrimEnd(';')));
        return joined.Length == 0 ? null : joined;
    }

    /// <summary>A size given as a bare number ("800") is taken as pixels; anything else is used as CSS.</summary>
    public static string CssSize(string size)
    {
        if (string.IsNullOrWhiteSpace(size)) return null;
        size = size.Trim();
        return double.TryParse(size, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? size + "px" : size;
    }

    /// <summary>
    /// Writes the root element's class and style (merged with the unmatched "class"/"style", matched
    /// case-insensitively) and then every other unmatched attribute except <paramref name="skip"/>.
    /// Uses the sequence numbers seq .. seq+2.
    /// </summary>
    public static void Splat(RenderTreeBuilder builder, int seq, IReadOnlyDictionary<string, object> attributes,
        string cssClass, string style, params string[] skip)
    {
        string extraClass = null, extraStyle = null;
        var rest = new List<KeyValuePair<string, object>>();
        if (attributes != null)
        {
            foreach (var pair in attributes)
            {
                if (string.Equals(pair.Key, "class", StringComparison.OrdinalIgnoreCase)) extraClass = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                else if (string.Equals(pair.Key, "style", StringComparison.OrdinalIgnoreCase)) extraStyle = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                else if (!skip.Any(s => string.Equals(s, pair.Key, StringComparison.OrdinalIgnoreCase))) rest.Add(pair);
            }
        }
        builder.AddMultipleAttributes(seq, rest);
        builder.AddAttribute(seq + 1, "class", Classes(cssClass, extraClass));
        builder.AddAttribute(seq + 2, "style", Styles(style, extraStyle));
    }

    /// <summary>Finds an unmatched attribute by name (case-insensitive).</summary>
    public static object Find(IReadOnlyDictionary<string, object> attributes, string name)
    {
        if (attributes == null) return null;
        foreach (var pair in attributes)
            if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)) return pair.Value;
        return null;
    }

    /// <summary>
    /// Invokes a handler that the caller passed as an unmatched attribute (EventCallback, EventCallback&lt;T&gt;
    /// or a delegate), so that a component which handles the same DOM event itself does not swallow it.
    /// </summary>
    public static Task InvokeHandlerAsync(object handler, object argument)
    {
        switch (handler)
        {
            case null:
                return Task.CompletedTask;
            case EventCallback callback:
                return callback.InvokeAsync(argument);
            case MulticastDelegate function:
            {
                // As Blazor does for a delegate bound to an element: the component that owns the
                // delegate (if any) handles the event and re-renders. The delegate may take the event
                // args or nothing, and may return a Task or any other value (e.g. "() => x += 1").
                var takesArgument = function.Method.GetParameters().Length > 0;
                Func<Task> invoke = () =>
                {
                    object result;
                    try { result = function.DynamicInvoke(takesArgument ? new[] { argument } : Array.Empty<object>()); }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }
                    return result as Task ?? (result is ValueTask valueTask ? valueTask.AsTask() : Task.CompletedTask);
                };
                return new EventCallback(function.Target as IHandleEvent, invoke).InvokeAsync();
            }
        }
        var type = handler.GetType();
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(EventCallback<>))
        {
            var invoke = type.GetMethod(nameof(EventCallback.InvokeAsync), new[] { type.GetGenericArguments()[0] });
            return (Task)invoke.Invoke(handler, new[] { argument });
        }
        return Task.CompletedTask;
    }

    /// <summary>Reads a property or field named <paramref name="name"/> (dotted paths allowed) from an object.</summary>
    public static object ReadMember(object item, string name)
    {
        if (item == null || string.IsNullOrEmpty(name)) return null;
        object current = item;
        foreach (var part in name.Split('.'))
        {
            if (current == null) return null;
            var type = current.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            var property = type.GetProperty(part, flags) ?? type.GetProperty(part, flags | BindingFlags.IgnoreCase);
            if (property != null && property.GetIndexParameters().Length == 0) { current = property.GetValue(current); continue; }
            var field = type.GetField(part, flags) ?? type.GetField(part, flags | BindingFlags.IgnoreCase);
            if (field != null) { current = field.GetValue(current); continue; }
            return null;
        }
        return current;
    }

    /// <summary>Formats a value with a DevExpress-style display format ("dd.MM.yyyy", "c2" or "{0:...}").</summary>
    public static string Format(object value, string format)
    {
        if (value == null) return string.Empty;
        if (string.IsNullOrEmpty(format)) return Convert.ToString(value, CultureInfo.CurrentCulture);
        if (format.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, format, value);
        return value is IFormattable formattable ? formattable.ToString(format, CultureInfo.CurrentCulture) : value.ToString();
    }
}
