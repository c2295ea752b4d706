// Stand-in for the DevExpress DxTreeViewDataMapping component, written from the app's callers: it renders nothing;
// it tells the DxTreeView around it which fields of the data items hold the text, icon, children or keys.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxTreeViewDataMapping : ComponentBase, IDisposable
    {
        [CascadingParameter] DxTreeView OwnerTreeView { get; set; }

        /// <summary>Field holding the child items (hierarchical data).</summary>
        [Parameter] public string Children { get; set; }
        /// <summary>Field holding the node icon's CSS class.</summary>
        [Parameter] public string IconCssClass { get; set; } = "IconCssClass";
        /// <summary>Field holding the item's key (flat data with ParentKey).</summary>
        [Parameter] public string Key { get; set; }
        /// <summary>Field holding the key of the parent item (flat data).</summary>
        [Parameter] public string ParentKey { get; set; }
        /// <summary>Field holding the node text.</summary>
        [Parameter] public string Text { get; set; } = "Text";

        protected override void OnInitialized()
        {
            if (OwnerTreeView == null)
                throw new InvalidOperationException($"{nameof(DxTreeViewDataMapping)} must be placed in the DataMappings of a {nameof(DxTreeView)}.");
            OwnerTreeView.Mapping = this;
        }

        protected override bool ShouldRender() => false;

        public void Dispose()
        {
            if (OwnerTreeView?.Mapping == this)
                OwnerTreeView.Mapping = null;
        }
    }
}
