/*
 * Calls the JavaScript function getDimensions through IJSRuntime and returns its result
 * deserialized as a BrowserDimension.
 */
using Microsoft.JSInterop;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Services
{
    public class BrowserService
    {
        private readonly IJSRuntime _jsRuntime;

        public BrowserService(IJSRuntime jsRuntime) => _jsRuntime = jsRuntime;

        public async Task<BrowserDimension> GetDimensions() => await _jsRuntime.InvokeAsync<BrowserDimension>("getDimensions");
    }
}
