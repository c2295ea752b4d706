/*
 * Asynchronous key-based storage contract to get, set and remove typed items.
 */
using System.Threading.Tasks;

namespace DorlaBex.Shared.Interfaces;

public interface ILocalStorageService
{
    Task<T> GetItem<T>(string key);

    Task SetItem<T>(string key, T value);

    Task RemoveItem(string key);
}
