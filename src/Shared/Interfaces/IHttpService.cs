/*
 * Asynchronous HTTP contract keyed by URI; Post, Put and Delete each have an untyped form and a
 * generic result-typed form.
 */
using System.Threading.Tasks;

namespace DorlaBex.Shared.Interfaces;

public interface IHttpService
{
    Task<T> Get<T>(string uri);

    Task Post(string uri, object value);

    Task<T> Post<T>(string uri, object value);

    Task Put(string uri, object value);

    Task<T> Put<T>(string uri, object value);

    Task Delete(string uri);

    Task<T> Delete<T>(string uri);
}
