// Stand-in for DevExpress' DxResourceManager, written from the app's caller (App.razor: @DxResourceManager.RegisterScripts()).
// The stand-in components need no client scripts (they are plain HTML with inline layout styles), so nothing is rendered.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public static class DxResourceManager
{
    public static RenderFragment RegisterScripts() => static _ => { };
}
