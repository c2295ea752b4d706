namespace DorlaBex.Shared.Models
{
    /// <summary>
    /// The subnavigation item model.
    /// </summary>
    public class SubNavigationItem
    {
        public SubNavigationItem() { }

        public SubNavigationItem(string route, string id, string title, string group, List<LayoutType> layouts, string iconUrl)
        {
            Route = route;
            Id = id;
            Title = title;
            Group = group;
            Layouts = layouts;
            IconUrl = iconUrl;
        }

        /// <summary>
        /// Optional identifier. Null is allowed, unlike the other strings, which default to empty.
        /// </summary>
        public string? Id { get; set; }
        /// <summary>Gets or sets the title of the sub navigation item.</summary>
        public string Title { get; set; } = "";

        /// <summary>Gets or sets the style class of the icon.</summary>
        public string IconClass { get; set; } = "";

        /// <summary>Gets or sets whether the item is already active or not.</summary>
        public bool IsActive { get; set; } = false;

        /// <summary>Gets or sets the action to perform when an item is clicked.</summary>
        public Action? OnClick { get; set; } = null;

        /// <summary>
        /// Gets or sets whether the item is special or not.
        /// Special items are moved to the right side.
        /// </summary>
        public bool IsSpecial { get; set; } = false;

        /// <summary>Gets or sets whether the item is disabled or not.</summary>
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// Target route for the item. Empty by default.
        /// </summary>
        public string Route { get; set; } = "";

        /// <summary>The hub the item belongs to.</summary>
        public string Group { get; set; } = "";

        /// <summary>The layouts that offer the item.</summary>
        public List<LayoutType> Layouts { get; set; } = [];

        /// <summary>Image of the item, beside its icon class.</summary>
        public string IconUrl { get; set; } = "";
    }
}
