// Stand-in for the DevExpress DxTreeView component, written from the app's callers: a nested HTML list built
// from its Data through its DxTreeViewDataMapping (children field, or key/parent-key fields of flat data), with
// expand/collapse, node selection (SelectionChanged carries the node), check boxes (CheckMode, "check all",
// CheckAll()) and a node template.
using System.Collections;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    public class DxTreeView : ComponentBase
    {
        [Parameter] public LayoutAnimationType AnimationType { get; set; }
        [Parameter] public string CheckAllText { get; set; }
        /// <summary>Shows a "check all" box above the nodes (with CheckMode Multiple).</summary>
        [Parameter] public bool CheckAllVisible { get; set; }
        [Parameter] public EventCallback<TreeViewCheckedChangedEventArgs> CheckedChanged { get; set; }
        [Parameter] public TreeViewCheckMode CheckMode { get; set; }
        [Parameter] public string CssClass { get; set; }
        /// <summary>The items: the root items with a children field, or all items with key/parent-key fields.</summary>
        [Parameter] public IEnumerable Data { get; set; }
        [Parameter] public RenderFragment DataMappings { get; set; }
        [Parameter] public RenderFragment<ITreeViewNodeInfo> NodeTemplate { get; set; }
        /// <summary>Raised when the user selects a node.</summary>
        [Parameter] public EventCallback<TreeViewNodeEventArgs> SelectionChanged { get; set; }
        [Parameter] public bool ShowExpandButtons { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        internal DxTreeViewDataMapping Mapping { get; set; }
        internal readonly HashSet<object> Expanded = new(ReferenceEqualityComparer.Instance);
        internal readonly HashSet<object> Checked = new(ReferenceEqualityComparer.Instance);
        internal object SelectedItem;
        internal List<TreeViewNode> Roots { get; private set; } = new();

        /// <summary>Checks every node and raises CheckedChanged.</summary>
        public void CheckAll()
        {
            _ = InvokeAsync(async () =>
            {
                foreach (TreeViewNode node in AllNodes(BuildNodes()))
                    Checked.Add(node.DataItem);
                await RaiseCheckedChanged();
                StateHasChanged();
            });
        }

        /// <summary>Raises CheckedChanged with the checked nodes of the current tree.</summary>
        internal Task RaiseCheckedChanged() =>
            CheckedChanged.InvokeAsync(new TreeViewCheckedChangedEventArgs(AllNodes(Roots).Where(n => Checked.Contains(n.DataItem)).ToList<ITreeViewNodeInfo>()));

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<DxTreeView>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", DataMappings);
            builder.CloseComponent();
            builder.OpenComponent<TreeViewView>(4);
            builder.AddComponentParameter(5, nameof(TreeViewView.TreeView), this);
            builder.CloseComponent();
        }

        internal static IEnumerable<TreeViewNode> AllNodes(IEnumerable<TreeViewNode> nodes) =>
            nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Children)));

        /// <summary>Builds the node tree from Data through the mapping.</summary>
        internal List<TreeViewNode> BuildNodes()
        {
            List<object> items = ValueReader.ToList(Data);
            DxTreeViewDataMapping map = Mapping;
            var roots = new List<TreeViewNode>();
            if (map != null && !string.IsNullOrEmpty(map.Key) && !string.IsNullOrEmpty(map.ParentKey))
            {
                var nodes = items.Select(i => NewNode(i, map)).ToList();
                var byKey = new Dictionary<object, TreeViewNode>(ValueReader.KeyComparer.Instance);
                foreach (TreeViewNode node in nodes)
                {
                    object key = ValueReader.Get(node.DataItem, map.Key);
                    if (key != null)
                        byKey.TryAdd(key, node);
                }
                foreach (TreeViewNode node in nodes)
                {
                    object parentKey = ValueReader.Get(node.DataItem, map.ParentKey);
                    if (parentKey != null && byKey.TryGetValue(parentKey, out TreeViewNode parent) && parent != node && !IsAncestor(node, parent))
                    {
                        node.Parent = parent;
                        parent.Children.Add(node);
                    }
                    else
                        roots.Add(node);
                }
            }
            else
            {
                foreach (object item in items)
                    roots.Add(BuildHierarchy(item, map, null, new HashSet<object>(ReferenceEqualityComparer.Instance)));
            }
            Roots = roots;
            return roots;
        }

        static bool IsAncestor(TreeViewNode candidate, TreeViewNode node)
        {
            for (TreeViewNode p = node; p != null; p = p.Parent)
                if (p == candidate)
                    return true;
            return false;
        }

        TreeViewNode BuildHierarchy(object item, DxTreeViewDataMapping map, TreeViewNode parent, HashSet<object> path)
        {
            TreeViewNode node = NewNode(item, map);
            node.Parent = parent;
            if (map != null && !string.IsNullOrEmpty(map.Children) && path.Add(item)
                && ValueReader.Get(item, map.Children) is IEnumerable children and not string)
            {
                foreach (object child in children)
                    if (child != null)
                        node.Children.Add(BuildHierarchy(child, map, node, path));
                path.Remove(item);
            }
            return node;
        }

        static TreeViewNode NewNode(object item, DxTreeViewDataMapping map) => new()
        {
            DataItem = item,
            Text = ValueReader.Get(item, map?.Text ?? "Text")?.ToString() ?? (map == null ? item?.ToString() : null),
            IconCssClass = ValueReader.Get(item, map?.IconCssClass ?? "IconCssClass")?.ToString()
        };
    }

    internal sealed class TreeViewNode : ITreeViewNodeInfo
    {
        public object DataItem { get; set; }
        public string Text;
        public string IconCssClass;
        public TreeViewNode Parent;
        public readonly List<TreeViewNode> Children = new();
    }
}
