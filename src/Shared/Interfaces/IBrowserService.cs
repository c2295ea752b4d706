/*
 * Single asynchronous call that returns browser dimensions.
 */
using System.Threading.Tasks;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Interfaces;

public interface IBrowserService
{
    Task<BrowserDimension> GetDimensions();
}
