// Stand-in for the DevExpress tree view enums, event arguments and node info, written from the app's callers:
// only the members the app reads.
namespace DevExpress.Blazor
{
    /// <summary>Whether tree view nodes show check boxes.</summary>
    public enum TreeViewCheckMode
    {
        None,
        Multiple
    }

    /// <summary>A node as the app sees it in NodeTemplate and in event arguments.</summary>
    public interface ITreeViewNodeInfo
    {
        /// <summary>The data item the node is built from.</summary>
        object DataItem { get; }
    }

    /// <summary>Raised by DxTreeView.SelectionChanged with the node the user selected.</summary>
    public class TreeViewNodeEventArgs : EventArgs
    {
        internal TreeViewNodeEventArgs(ITreeViewNodeInfo nodeInfo) => NodeInfo = nodeInfo;

        public ITreeViewNodeInfo NodeInfo { get; }
    }

    /// <summary>Raised by DxTreeView.CheckedChanged when nodes are checked or unchecked, with the nodes checked now.</summary>
    public class TreeViewCheckedChangedEventArgs : EventArgs
    {
        internal TreeViewCheckedChangedEventArgs(IReadOnlyList<ITreeViewNodeInfo> checkedItems) => CheckedItems = checkedItems;

        public IReadOnlyList<ITreeViewNodeInfo> CheckedItems { get; }
    }
}
