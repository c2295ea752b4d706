/*
 * Holds the state of one global search: the typed text, the mode, whether the results show, and
 * results grouped by category, with each group holding its title/URL entries and its own expand
 * flag.
 */
using System.Collections.Generic;

namespace DorlaBex.Shared.Services
{
    public class GlobalSearch
    {
        public string SearchText { get; set; } = string.Empty;
        public List<GlobalSearchGroup> Results { get; set; } = new List<GlobalSearchGroup>();
        public bool IsVisible { get; set; } = false;
        public EGlobalSearchMode Mode { get; set; } = EGlobalSearchMode.All;

        public class GlobalSearchGroup
        {
            public EGlobalSearchCategory Category { get; set; }
            public List<GlobalSearchEntry> Results { get; set; } = new List<GlobalSearchEntry>();
            /// <summary>
            /// Each group starts collapsed.
            /// </summary>
            public bool IsExpanded { get; set; } = false;
        }

        public class GlobalSearchEntry
        {
            public string Title { get; set; } = string.Empty;
            public string Url { get; set; } = string.Empty;
        }
    }
}
