// Stand-in for LeafletForBlazor.RealTimeMap (the real library draws a Leaflet map through JS).
// It keeps centre, zoom and the points it is given, and shows them as a plain list.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LeafletForBlazor;

public class RealTimeMap : ComponentBase, IAsyncDisposable
{
    [Parameter] public string height { get; set; }
    [Parameter] public string width { get; set; }

    [Parameter] public LoadParameters Parameters { get; set; } = new();
    public GeometricLayer Geometric { get; }
    public MapView View { get; }

    private bool _attached;

    public RealTimeMap()
    {
        Geometric = new GeometricLayer(this);
        View = new MapView(this);
    }

    protected override void OnInitialized() => _attached = true;

    /// <summary>Re-renders after a change made from code, once the map is on the page.</summary>
    internal void Changed()
    {
        if (_attached) _ = InvokeAsync(StateHasChanged);
    }

    public ValueTask DisposeAsync()
    {
        _attached = false;
        return ValueTask.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "leaflet-stand-in");
        builder.AddAttribute(2, "style", $"height:{height};width:{width}");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "leaflet-stand-in-view");
        builder.AddContent(5, $"{Format(Parameters.location?.latitude)}, {Format(Parameters.location?.longitude)} (zoom {Format(Parameters.zoom_level)})");
        builder.CloseElement();
        builder.OpenElement(6, "ul");
        builder.AddAttribute(7, "class", "leaflet-stand-in-points");
        foreach (var point in Geometric.Points.Items)
        {
            builder.OpenElement(8, "li");
            builder.AddAttribute(9, "style", "color:" + Geometric.Points.SymbolFor(point)?.color);
            builder.AddContent(10, $"{Format(point.latitude)}, {Format(point.longitude)}");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private static string Format(double? value) => value?.ToString(CultureInfo.InvariantCulture) ?? "";

    public class Location
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class MapScale
    {
        public bool has { get; set; }
        public bool meters { get; set; }
        public bool miles { get; set; }
    }

    public class LoadParameters
    {
        public double zoom_level { get; set; } = 13;
        public Location location { get; set; } = new() { latitude = 51.1, longitude = 8.066666 };
        public MapScale map_scale { get; set; }
    }

    public class StreamPoint
    {
        public Guid guid { get; set; }
        public string type { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class PointSymbol
    {
        public string color { get; set; }
        public string fillColor { get; set; }
        public double fillOpacity { get; set; }
        public double radius { get; set; }
        public double weight { get; set; }
        public double opacity { get; set; }
    }

    public class MapView(RealTimeMap map)
    {
        public double setZoomLevel
        {
            set { map.Parameters.zoom_level = value; map.Changed(); }
        }

        public Location setCenter
        {
            set { map.Parameters.location = value; map.Changed(); }
        }
    }

    public class GeometricLayer(RealTimeMap map)
    {
        public PointsLayer Points { get; } = new(map);
    }

    public class PointsLayer(RealTimeMap map)
    {
        internal readonly List<StreamPoint> Items = [];
        private readonly List<PointsAppearance> _appearances = [];

        public Task add(params StreamPoint[] points)
        {
            Items.AddRange(points);
            map.Changed();
            return Task.CompletedTask;
        }

        public Task delete()
        {
            Items.Clear();
            map.Changed();
            return Task.CompletedTask;
        }

        public PointsAppearance Appearance(bool value) => Appearance(_ => true, value);

        public PointsAppearance Appearance(Func<StreamPoint, bool> predicate, bool value)
        {
            var appearance = new PointsAppearance(map, predicate);
            _appearances.Add(appearance);
            return appearance;
        }

        /// <summary>The last symbol set for points the predicate picks.</summary>
        internal PointSymbol SymbolFor(StreamPoint point) =>
            _appearances.LastOrDefault(a => a.pattern != null && a.Predicate(point))?.pattern;
    }

    public class PointsAppearance(RealTimeMap map, Func<StreamPoint, bool> predicate)
    {
        internal Func<StreamPoint, bool> Predicate => predicate;
        private PointSymbol _pattern;

        public PointSymbol pattern
        {
            get => _pattern;
            set { _pattern = value; map.Changed(); }
        }
    }
}
