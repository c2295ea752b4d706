/*
 * Asynchronous boolean guard delegate taking an optional, nullable cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace DorlaBex.Shared.Models;

public delegate Task<bool> CanActivateFn(CancellationToken? cancellationToken = null);
