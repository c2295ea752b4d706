/*
 * Hosts a single slide-in drawer whose content is pushed by `DrawerService` through its
 * `DrawerSubject`. Each non-null `DrawerOptions` sets the component type, its parameters and the
 * drawer size. A null value, or a click on the backdrop, clears all three. The drawer is shown
 * exactly when a component type is set, and that type is rendered through `DynamicComponent`.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components;

public class Drawer : ComponentBase, IDisposable
{
    [Inject] public DrawerService DrawerService { get; set; } = null!;
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    /// <summary>
    /// Kept so `Dispose` can unsubscribe; otherwise the service would keep calling a component that
    /// is gone.
    /// </summary>
    private Subscription<DrawerOptions>? _subscription;
    private Type? _component;
    private IDictionary<string, object?>? _parameters;
    private EDrawerSize? _drawerSize;
    
    protected override async Task OnInitializedAsync()
    {
        // Subscribing here means every drawer request raised after the component is created
        // reaches `OnNext`.
        _subscription = DrawerService.DrawerSubject.Subscribe(new Observer<DrawerOptions>(OnNext));
        await base.OnInitializedAsync();
    }

    public void Dispose()
    {
        _subscription?.Unsubscribe();
    }

    /// <summary>
    /// A null notification is the service's signal to close, and it is handled the same way as a
    /// backdrop click.
    /// </summary>
    private void OnNext(DrawerOptions? options)
    {
        if (options != null)
        {
            _component = options.Component;
            _parameters = options.Parameters;
            _drawerSize = options.DrawerSize;
        }
        else
        {
            OnClose();
        }

        StateHasChanged();
    }

    /// <summary>
    /// Clearing `_component` alone is enough to hide the drawer; the other two fields are reset so
    /// old content is not reused.
    /// </summary>
    private void OnClose()
    {
        _component = null;
        _parameters = null;
        _drawerSize = null;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The backdrop and the panel share this flag, so they show and hide together.
        var isShown = _component != null;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-drawer-backdrop");
        builder.AddAttribute(2, "data-shown", isShown.ConvertToCssString());
        // A click on the backdrop closes the drawer.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
        builder.CloseElement();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "pdm-drawer");
        // The size is written as the lowercased enum name, and the attribute is null while no size
        // is set.
        builder.AddAttribute(7, "data-size", _drawerSize?.ToString().ToLower());
        builder.AddAttribute(8, "data-shown", isShown.ConvertToCssString());
        // `DynamicComponent` creates the requested type with the dictionary of parameters; the
        // panel stays empty while closed.
        if (_component != null)
        {
            builder.OpenComponent<DynamicComponent>(9);
            builder.AddComponentParameter(10, "Parameters", _parameters);
            builder.AddComponentParameter(11, "Type", _component);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
