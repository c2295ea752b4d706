// Stand-in helper for the root element of the DevExpress components, written from the app's callers: they pass
// CssClass and also plain HTML attributes (class, style, data-*) that must reach the root element.
// Internal helper, not part of the DevExpress surface.
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.StandIn
{
    internal static class RootAttributes
    {
        /// <summary>Adds the unmatched attributes, then class (own class + CssClass + a passed "class") and style merged.</summary>
        public static void Add(RenderTreeBuilder builder, int sequence, IReadOnlyDictionary<string, object> additional,
            string ownClass, string cssClass, string ownStyle = null)
        {
            string passedClass = null, passedStyle = null;
            if (additional != null)
            {
                foreach (var pair in additional)
                {
                    if (string.Equals(pair.Key, "class", StringComparison.OrdinalIgnoreCase))
                        passedClass = pair.Value?.ToString();
                    else if (string.Equals(pair.Key, "style", StringComparison.OrdinalIgnoreCase))
                        passedStyle = pair.Value?.ToString();
                }
                builder.AddMultipleAttributes(sequence, additional.Where(p =>
                    !string.Equals(p.Key, "class", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(p.Key, "style", StringComparison.OrdinalIgnoreCase)));
            }
            builder.AddAttribute(sequence + 1, "class", Join(" ", ownClass, cssClass, passedClass));
            string style = Join(" ", ownStyle, passedStyle);
            if (style.Length > 0)
                builder.AddAttribute(sequence + 2, "style", style);
        }

        public static string Join(string separator, params string[] parts) =>
            string.Join(separator, parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
    }
}
