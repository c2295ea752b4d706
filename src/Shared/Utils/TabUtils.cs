/*
 * Manages a tab list and its active index through ref parameters, identifying tabs by reflection
 * on a TabId Guid property, plus Name when looking for an existing tab. Each change calls
 * stateHasChanged to re-render.
 */
using DevExpress.Blazor;

namespace DorlaBex.Shared.Utils;

public static class TabUtils
{
    public static void OnNext<TTab>(List<TTab> tabs, TTab tab, ref int activeTabIndex, Action stateHasChanged)
        where TTab : class
    {
        var indx = FindIndex(tabs, tab);
        if (indx >= 0)
        {
            activeTabIndex = indx;
        }
        else
        {
            // The new tab is rendered once before the index moves to it, then rendered again.
            tabs.Add(tab);
            stateHasChanged();
            activeTabIndex = tabs.FindIndex(t =>
                (t.GetType().GetProperty("TabId")?.GetValue(t) as Guid?) ==
                (tab.GetType().GetProperty("TabId")?.GetValue(tab) as Guid?));
        }

        stateHasChanged();
    }

    public static void OnRemove<TTab>(List<TTab> tabs, Guid tabId,
        ref int activeTabIndex, Action stateHasChanged) where TTab : class
    {
        var removeIndex = tabs.FindIndex(t => (t.GetType().GetProperty("TabId")?.GetValue(t) as Guid?) == tabId);
        if (removeIndex == -1) return;
        // Removing the active tab selects the previous one, or 0 for the first; removing an
        // earlier tab shifts the index so the same tab stays selected, e.g. active C at 2 in
        // [A,B,C] becomes 1 after A goes.
        if (activeTabIndex == removeIndex)
        {
            activeTabIndex = Math.Max(0, removeIndex - 1);
            stateHasChanged();
        }
        else if (removeIndex < activeTabIndex)
        {
            activeTabIndex--;
        }

        tabs.RemoveAt(removeIndex);
        stateHasChanged();
    }

    public static void OnNew<TTab>(List<TTab> tabs, ref int activeTabIndex, Action stateHasChanged, Func<TTab> createNewTab)
        where TTab : class
    {
        var newTab = createNewTab();
        tabs.Add(newTab);
        stateHasChanged();
        activeTabIndex = FindIndex(tabs, newTab);
        stateHasChanged();
    }

    /// <summary>
    /// A missing property reads as null on both sides, so types lacking TabId or Name match on that
    /// part.
    /// </summary>
    static int FindIndex<TTab>(List<TTab> tabs, TTab tab)
    {
        return tabs.FindIndex(t => 
            (t?.GetType().GetProperty("TabId")?.GetValue(t) as Guid?) ==
            (tab?.GetType().GetProperty("TabId")?.GetValue(tab) as Guid?) 
            && (t?.GetType().GetProperty("Name")?.GetValue(t) as string) ==
            (tab?.GetType().GetProperty("Name")?.GetValue(tab) as string));
    }
}
