// Stand-in renderer of the DevExpress DxTreeView, written from the app's callers: builds the HTML after the data
// mapping has registered (internal; the app only uses DxTreeView).
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor
{
    internal sealed class TreeViewView : ComponentBase
    {
        [Parameter] public DxTreeView TreeView { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            DxTreeView t = TreeView;
            List<TreeViewNode> roots = t.BuildNodes();
            b.OpenElement(0, "div");
            RootAttributes.Add(b, 1, t.AdditionalAttributes, "dxbl-treeview", t.CssClass);
            // AnimationType is only written out as a data attribute here, so expanding and
            // collapsing show no animation. DevExpress's tree view, by contrast, animates these
            // when AnimationType asks for it.
            b.AddAttribute(4, "data-animation", t.AnimationType.ToString().ToLowerInvariant());
            if (t.CheckMode != TreeViewCheckMode.None && t.CheckAllVisible)
            {
                var all = DxTreeView.AllNodes(roots).ToList();
                b.OpenElement(5, "label");
                b.AddAttribute(6, "class", "dxbl-treeview-check-all");
                b.AddAttribute(7, "style", "display: flex; gap: .25rem; align-items: center;");
                b.OpenElement(8, "input");
                b.AddAttribute(9, "type", "checkbox");
                b.AddAttribute(10, "checked", all.Count > 0 && all.All(n => t.Checked.Contains(n.DataItem)));
                b.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
                {
                    bool check = e.Value is bool v && v;
                    foreach (TreeViewNode node in all)
                    {
                        if (check)
                            t.Checked.Add(node.DataItem);
                        else
                            t.Checked.Remove(node.DataItem);
                    }
                    await t.RaiseCheckedChanged();
                }));
                b.CloseElement();
                b.AddContent(12, t.CheckAllText);
                b.CloseElement();
            }
            RenderNodes(b, t, roots, 0);
            b.CloseElement();
        }

        void RenderNodes(RenderTreeBuilder b, DxTreeView t, List<TreeViewNode> nodes, int level)
        {
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", "dxbl-treeview-items");
            b.AddAttribute(2, "role", level == 0 ? "tree" : "group");
            b.AddAttribute(3, "style", "list-style: none; margin: 0; padding-left: " + (level == 0 ? "0" : "1.25rem") + ";");
            foreach (TreeViewNode node in nodes)
            {
                bool hasChildren = node.Children.Count > 0;
                bool expanded = hasChildren && t.Expanded.Contains(node.DataItem);
                bool selected = ReferenceEquals(t.SelectedItem, node.DataItem);
                b.OpenElement(4, "li");
                b.AddAttribute(5, "class", RootAttributes.Join(" ", "dxbl-treeview-item", selected ? "dxbl-treeview-item-selected" : null));
                b.AddAttribute(6, "role", "treeitem");
                if (hasChildren)
                    b.AddAttribute(7, "aria-expanded", expanded ? "true" : "false");
                b.AddAttribute(8, "aria-selected", selected ? "true" : "false");

                b.OpenElement(9, "div");
                b.AddAttribute(10, "class", "dxbl-treeview-item-content");
                b.AddAttribute(11, "style", "display: flex; align-items: center; gap: .25rem; cursor: pointer;" + (selected ? " font-weight: 600;" : ""));
                b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnNodeClickAsync(t, node)));

                if (t.ShowExpandButtons)
                {
                    b.OpenElement(13, "button");
                    b.AddAttribute(14, "type", "button");
                    b.AddAttribute(15, "class", "dxbl-treeview-expand-button");
                    b.AddAttribute(16, "style", "border: none; background: none; width: 1.25rem; padding: 0;" + (hasChildren ? " cursor: pointer;" : " visibility: hidden;"));
                    b.AddAttribute(17, "aria-label", expanded ? "Collapse" : "Expand");
                    b.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(t, node)));
                    b.AddEventStopPropagationAttribute(19, "onclick", true);
                    b.AddContent(20, expanded ? "\u25BE" : "\u25B8");
                    b.CloseElement();
                }
                if (t.CheckMode != TreeViewCheckMode.None)
                {
                    b.OpenElement(21, "input");
                    b.AddAttribute(22, "type", "checkbox");
                    b.AddAttribute(23, "class", "dxbl-treeview-checkbox");
                    b.AddAttribute(24, "checked", t.Checked.Contains(node.DataItem));
                    b.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckAsync(t, node, e.Value is bool v && v)));
                    b.AddEventStopPropagationAttribute(26, "onclick", true);
                    b.CloseElement();
                }
                if (t.NodeTemplate != null)
                {
                    b.AddContent(27, t.NodeTemplate(node));
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(node.IconCssClass))
                    {
                        b.OpenElement(28, "i");
                        b.AddAttribute(29, "class", node.IconCssClass);
                        b.CloseElement();
                    }
                    b.OpenElement(30, "span");
                    b.AddAttribute(31, "class", "dxbl-treeview-item-text");
                    b.AddContent(32, node.Text);
                    b.CloseElement();
                }
                b.CloseElement();

                if (expanded)
                    RenderNodes(b, t, node.Children, level + 1);
                b.CloseElement();
            }
            b.CloseElement();
        }

        static void Toggle(DxTreeView t, TreeViewNode node)
        {
            if (node.Children.Count == 0)
                return;
            if (!t.Expanded.Remove(node.DataItem))
                t.Expanded.Add(node.DataItem);
        }

        static async Task OnNodeClickAsync(DxTreeView t, TreeViewNode node)
        {
            Toggle(t, node);
            if (!ReferenceEquals(t.SelectedItem, node.DataItem))
            {
                t.SelectedItem = node.DataItem;
                await t.SelectionChanged.InvokeAsync(new TreeViewNodeEventArgs(node));
            }
        }

        static async Task OnCheckAsync(DxTreeView t, TreeViewNode node, bool check)
        {
            // Checking a node checks the nodes below it too.
            foreach (TreeViewNode n in DxTreeView.AllNodes(new[] { node }))
            {
                if (check)
                    t.Checked.Add(n.DataItem);
                else
                    t.Checked.Remove(n.DataItem);
            }
            await t.RaiseCheckedChanged();
        }
    }
}
