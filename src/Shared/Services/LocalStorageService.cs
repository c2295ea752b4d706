/*
 * Reads, writes and removes typed values in the browser's localStorage through JS interop, storing
 * each value as a JSON string under its key.
 */
using Microsoft.JSInterop;
using System.Text.Json;
using System.Threading.Tasks;
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Shared.Services
{

    public class LocalStorageService : ILocalStorageService
    {
        private readonly IJSRuntime _jsRuntime;

        public LocalStorageService(IJSRuntime jsRuntime) => _jsRuntime = jsRuntime;

        public async Task<T> GetItem<T>(string key)
        {
            var json = await _jsRuntime.InvokeAsync<string>("localStorage.getItem", key);
            // getItem yields null for a missing key, which becomes default(T), for example null
            // for a class or 0 for int.
            return json == null ? default : JsonSerializer.Deserialize<T>(json);
        }

        public async Task SetItem<T>(string key, T value)
        {
            await _jsRuntime.InvokeVoidAsync("localStorage.setItem", key, JsonSerializer.Serialize(value));
        }

        public async Task RemoveItem(string key)
        {
            await _jsRuntime.InvokeVoidAsync("localStorage.removeItem", key);
        }

    }
}
