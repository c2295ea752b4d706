/*
 * Shows a map on a person's tab. A DevExpress combo box in the header lists a fixed set of named
 * coordinates, and the body hosts a LeafletForBlazor RealTimeMap. Initialization selects the first
 * entry and schedules UpdateMapView through TimerUtils; later selections arrive through
 * OnLocationChanged. UpdateMapView replaces the map's points with one marker at the selected
 * coordinates, styles it with _pointSymbol, and centers and zooms the view. The map instance in
 * RealTimeMapReference is swapped for the rendered one by reference capture and is disposed
 * together with the component.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using LeafletForBlazor;
using static LeafletForBlazor.RealTimeMap;

namespace DorlaBex.Shared.Views.Contact.Person
{
	/// <summary>
	/// Pairs a display name with a LeafletForBlazor Location; instances serve as both the combo
	/// box's items and its selected value.
	/// </summary>
	public class UserLocation
	{
		public string? Name { get; set; }
		public Location? Location { get; set; }
	}

	public class MapLocationView : ComponentBase, IAsyncDisposable
	{
		private const int MaxZoomLevel = 20; // Maximaler Zoom-Level
		private const int MinZoomLevel = 8; // Minimaler Zoom-Level
		private const int DefaultZoomLevel = 20; // Anfangs-Zoom-Level

		/// <summary>
		/// Marker style applied to the points layer on each UpdateMapView: green outline and fill
		/// at half opacity, radius 10.
		/// </summary>
		private PointSymbol _pointSymbol = new PointSymbol() { color = "green", fillColor = "green", fillOpacity = 0.5, radius = 10 };

		/// <summary>
		/// The fixed choices offered by the combo box; index 0 is preselected during
		/// initialization.
		/// </summary>
		private UserLocation[] _userLocations = new[]
		{
			new UserLocation {
				Name = "Lennestadt",
				Location = new Location { latitude = 51.099623384171500, longitude = 8.070517801048856 },
			},
			new UserLocation {
				Name = "Schmallenberg",
				Location = new Location { latitude = 51.156808921504830, longitude = 8.292354745368389 },
			},
		};

		private UserLocation? _selectedUserLocation;
		
		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; } = null!;

		[Parameter, EditorRequired]
		public required ContactTab Tab { get; set; }

		/// <summary>
		/// Starts as a standalone instance, so the field is never null. The capture in
		/// BuildViewBody swaps in the rendered map, and DisposeAsync disposes whichever instance is
		/// current at that point.
		/// </summary>
		private RealTimeMap RealTimeMapReference { get; set; } = new RealTimeMap();

		protected override async Task OnInitializedAsync()
		{
			_selectedUserLocation = _userLocations[0];

			// The map update goes through TimerUtils with a delay argument of 500 instead of
			// running inline, because the rendered RealTimeMap is only captured after the first
			// render.
			await TimerUtils.SetTimeout(() =>
			{
				UpdateMapView();
			}, 500);

			await base.OnInitializedAsync();
		}

		public async ValueTask DisposeAsync()
		{
			await RealTimeMapReference.DisposeAsync();
		}

		/// <summary>
		/// A cleared selection stores null and only re-renders; UpdateMapView runs only when the
		/// new entry has coordinates.
		/// </summary>
		private void OnLocationChanged(UserLocation newLocation)
		{
			_selectedUserLocation = newLocation;
			if (newLocation?.Location != null)
			{
				UpdateMapView();
			}
			StateHasChanged();
		}

		/// <summary>
		/// The method is async void, so callers cannot await it. Deleting the points before adding
		/// one keeps a single selection marker; for example, switching to the second entry removes
		/// the first entry's point and then adds the new one.
		/// </summary>
		private async void UpdateMapView()
		{
			// The zoom is set both before and after repositioning.
			RealTimeMapReference.View.setZoomLevel = DefaultZoomLevel;

			await RealTimeMapReference.Geometric.Points.delete();

			await RealTimeMapReference.Geometric.Points.add(new StreamPoint()
			{
				latitude = _selectedUserLocation.Location.latitude,
				longitude = _selectedUserLocation.Location.longitude,
			});

			RealTimeMapReference.Geometric.Points.Appearance(false).pattern = _pointSymbol;
			RealTimeMapReference.View.setCenter = _selectedUserLocation.Location;
			RealTimeMapReference.Parameters.location = _selectedUserLocation.Location;

			RealTimeMapReference.View.setZoomLevel = DefaultZoomLevel;
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<ViewLayout>(0);
			builder.AddComponentParameter(1, "ViewHeaderInline", true);
			builder.AddComponentParameter(2, "ViewHeadline", Localizer["Map/Location"].Value + " " + Tab.Name);
			builder.AddComponentParameter(3, "ViewActions", (RenderFragment)BuildViewActions);
			builder.AddComponentParameter(4, "ViewBody", (RenderFragment)BuildViewBody);
			builder.CloseComponent();
		}

		private void BuildViewActions(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DxComboBox<UserLocation, UserLocation>>(0);
			builder.AddComponentParameter(1, "AllowUserInput", true);
			builder.AddComponentParameter(2, "CssClass", "pdm-form-item w-auto");
			builder.AddComponentParameter(3, "Data", _userLocations);
			builder.AddComponentParameter(4, "NullText", Localizer["PleaseSelect"].Value);
			builder.AddComponentParameter(5, "SearchMode", ListSearchMode.AutoSearch);
			builder.AddComponentParameter(6, "Value", _selectedUserLocation);
			builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<UserLocation>(this, (UserLocation value) => OnLocationChanged(value)));
			builder.AddComponentParameter(8, "EditBoxDisplayTemplate", (RenderFragment<ComboBoxEditBoxDisplayTemplateContext<UserLocation, UserLocation>>)(item => itemBuilder =>
			{
				BuildLocationItem(itemBuilder, item.DataItem);
			}));
			builder.AddComponentParameter(9, "ItemDisplayTemplate", (RenderFragment<ComboBoxItemDisplayTemplateContext<UserLocation>>)(item => itemBuilder =>
			{
				BuildLocationItem(itemBuilder, item.DataItem);
			}));
			builder.CloseComponent();
		}

		private void BuildLocationItem(RenderTreeBuilder builder, UserLocation location)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "pdm-combo-box-edit-item-display");
			builder.AddMarkupContent(2, "<i class=\"ph-thin ph-map-pin\"></i>\r\n");
			// Falls back to the localized SelectBreakType text when the entry's name is null or
			// empty.
			builder.AddContent(3, string.IsNullOrEmpty(location.Name) ? Localizer["SelectBreakType"].Value : location.Name);
			builder.CloseElement();
		}

		private void BuildViewBody(RenderTreeBuilder builder)
		{
			builder.OpenComponent<RealTimeMap>(0);
			builder.AddComponentParameter(1, "height", "calc( 100% - 8rem )");
			builder.AddComponentParameter(2, "width", "100%");
			// Replaces the initial standalone RealTimeMap with the rendered component, so later
			// calls in UpdateMapView act on the visible map.
			builder.AddComponentReferenceCapture(3, value => RealTimeMapReference = (RealTimeMap)value);
			builder.CloseComponent();
		}
	}
}
