/*
 * Shows one contact tab as a page with a sub-navigation bar and one of four views beneath it, each
 * given the same Tab parameter. OnInitialized builds the navigation items once. Each item's
 * OnClick sets _selectedId through OnSubNavigationChanged, and BuildRenderTree switches on that id
 * to choose ProfileView, AssignedProjectView, MapLocationView or MeetingNoteView.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Views.Contact.Person;

namespace DorlaBex.Pages.ContactPages;

public class ContactPerson : ComponentBase
{
    [Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;
    [Parameter] public required ContactTab Tab { get; set; }

    private readonly List<SubNavigationItem> _subPersonNavigationItems = [];
    /// <summary>
    /// Must equal one of the item Ids below and one of the case labels in BuildRenderTree. It
    /// starts at "profile" to match the item created with IsActive true.
    /// </summary>
    private string _selectedId = "profile";

    protected override void OnInitialized()
    {
        // OnInitialized runs once per component instance, so the four items are added once. Each
        // lambda captures its own id string, which has to match a switch case for a click to show
        // a view.
        _subPersonNavigationItems.AddRange([
            new SubNavigationItem
            {
                Id = "profile",
                Title = "Profile",
                IsActive = true,
                OnClick = () => OnSubNavigationChanged("profile")
            },
            new SubNavigationItem
            {
                Id = "assigned_projects",
                Title = "AssignedProjects",
                OnClick = () => OnSubNavigationChanged("assigned_projects")
            },
            new SubNavigationItem
            {
                Id = "map_location",
                Title = "Map/Location",
                OnClick = () => OnSubNavigationChanged("map_location")
            },
            new SubNavigationItem
            {
                Id = "meeting_notes",
                Title = "MeetingNotes",
                OnClick = () => OnSubNavigationChanged("meeting_notes")
            }
        ]);
    }

    private void OnSubNavigationChanged(string id)
    {
        _selectedId = id;
        // Requests a re-render so the switch in BuildRenderTree runs again with the new id; for
        // example, "map_location" swaps the view for MapLocationView.
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderFragment subNavigation = navigation =>
        {
            navigation.OpenComponent<SubNavigationLayout>(2);
            navigation.AddComponentParameter(3, "Items", _subPersonNavigationItems);
            navigation.CloseComponent();
        };

        RenderFragment view = content =>
        {
            // An id with no matching case leaves the View slot empty, while the sub-navigation
            // still renders.
            switch (_selectedId)
            {
                case "profile":
                    content.OpenComponent<ProfileView>(5);
                    content.AddComponentParameter(6, "Tab", Tab);
                    content.CloseComponent();
                    break;
                case "assigned_projects":
                    content.OpenComponent<AssignedProjectView>(7);
                    content.AddComponentParameter(8, "Tab", Tab);
                    content.CloseComponent();
                    break;
                case "map_location":
                    content.OpenComponent<MapLocationView>(9);
                    content.AddComponentParameter(10, "Tab", Tab);
                    content.CloseComponent();
                    break;
                case "meeting_notes":
                    content.OpenComponent<MeetingNoteView>(11);
                    content.AddComponentParameter(12, "Tab", Tab);
                    content.CloseComponent();
                    break;
            }
        };

        builder.OpenComponent<PageLayout>(0);
        builder.AddAttribute(1, "SubNavigation", subNavigation);
        builder.AddAttribute(4, "View", view);
        builder.CloseComponent();
    }
}
