// Stand-in for LeafletForBlazor.Map (the library's older map component): the option types the app
// fills; the app never renders it, so it shows an empty map area.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LeafletForBlazor;

public class Map : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "leaflet-stand-in");
        builder.CloseElement();
    }

    public class Location
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class InteractionOptions
    {
        public bool doubleClickZoom { get; set; }
    }

    public class MapOptions
    {
        public InteractionOptions interaction_options { get; set; }
    }

    public class LoadParameters
    {
        public double zoom_level { get; set; }
        public Location location { get; set; }
    }
}
