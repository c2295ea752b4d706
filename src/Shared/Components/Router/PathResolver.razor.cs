/*
 * Renders the page for whichever entry in a route list matches the current URL, nesting another
 * PathResolver for each entry that has children, and holds guarded entries back until asynchronous
 * guard functions allow them. On initialization and on every location change the base-relative
 * path is stored, the first matching route is found, and that route's guards plus the guards
 * inherited from the parent are awaited. The combined result goes into _canActivate and triggers a
 * re-render, which BuildRenderTree reads. One shared cancellation source makes each new check
 * cancel the one still running.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components.Router
{
    public class PathResolver : ComponentBase, IDisposable
    {
        [Parameter]
        public required List<Route> Routes { get; set; }
        [Parameter]
        public string RoutePrefix { get; set; } = "";
        [Parameter]
        public required List<CanActivateChildFn> CanActivateChildFns { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;
        /// <summary>
        /// Current path relative to the base URI, with no leading slash and with the query and
        /// fragment cut off, so "issues/5?tab=1#top" is stored as "issues/5".
        /// </summary>
        private string _activeRoute = string.Empty;
        /// <summary>
        /// Null while a guard check is pending or none has run; true or false once the latest check
        /// finishes.
        /// </summary>
        private bool? _canActivate;
        private CancellationTokenSource? _cancellationTokenSource = new CancellationTokenSource();
        protected override async Task OnInitializedAsync()
        {
            NavigationManager.LocationChanged += OnLocationChanged;
            // Splitting on '?' and '#' and taking the first piece leaves only the path for
            // matching.
            _activeRoute = NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0];
            WrapperCanActivate();
            await base.OnInitializedAsync();
        }
        private void OnLocationChanged(object? sender, LocationChangedEventArgs e)
        {
            _activeRoute = NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0];
            WrapperCanActivate();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // This starts a second check after the first render, which cancels and replaces the
            // one started during initialization.
            if (firstRender)
                WrapperCanActivate();
            await base.OnAfterRenderAsync(firstRender);
        }
        public void Dispose()
        {
            // Unsubscribing stops a disposed component from reacting to later navigations, and the
            // reset cancels any guard check still awaiting.
            NavigationManager.LocationChanged -= OnLocationChanged;
            ResetCancellationTokenSource();
            _canActivate = null;
            StateHasChanged();
        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            foreach (var route in Routes)
            {
                // A route counts as guarded if it has its own guards or if this resolver received
                // inherited child guards from its parent.
                bool hasGuards = route.CanActivate?.Count > 0 || CanActivateChildFns?.Count > 0;
                if (route.Children?.Count > 0)
                {
                    // GetValueOrDefault treats a pending (null) result as false, so a guarded
                    // parent shows nothing until its check resolves to true.
                    if (hasGuards && !_canActivate.GetValueOrDefault()) continue;
                    builder.OpenComponent<PathResolver>(0);
                    // The nested resolver receives this route's CanActivateChild list as its
                    // inherited guards, so those run together with the active child's own guards.
                    builder.AddComponentParameter(1, nameof(CanActivateChildFns), route.CanActivateChild);
                    builder.AddComponentParameter(2, nameof(RoutePrefix), GetRoutePath(route));
                    builder.AddComponentParameter(3, nameof(Routes), route.Children);
                    builder.CloseComponent();
                }
                else if (IsActiveRoute(route))
                {
                    if (route.RedirectTo != null)
                    {
                        // Redirect routes navigate away during rendering before any guard is
                        // consulted, and render nothing themselves.
                        RedirectPath(route);
                        continue;
                    }
                    if (hasGuards && !_canActivate.GetValueOrDefault()) continue;
                    builder.OpenComponent<PageTitle>(4);
                    builder.AddAttribute(5, "ChildContent", (RenderFragment)(titleBuilder =>
                    {
                        // The page title is looked up in the localizer using the route's Title as
                        // the key.
                        titleBuilder.AddContent(6, (string)Localizer[route.Title ?? ""]);
                    }));
                    builder.CloseComponent();
                    builder.OpenComponent<DynamicComponent>(7);
                    // DynamicComponent creates the component type stored in route.Component and
                    // passes route.Data to it as parameters.
                    builder.AddComponentParameter(8, "Parameters", route.Data);
                    builder.AddComponentParameter(9, "Type", route.Component);
                    builder.CloseComponent();
                }
            }
        }
        private bool IsActiveRoute(Route route, bool isNested = false) // parameter 'nested' отвечает за проверку, чтобы в случае если у маршрута есть children, то проверятся открыт по данному пути какой-нибудь child-маршрут или нет, чтобы в роутере-обертке этого маршрута было выведено содержимое
        {
            // For example, with _activeRoute "issues/5" and Path "issues/{id:int}", this gives
            // "/issues/5".
            string preparedActiveRoute = PrepareActiveRoute(route);
            string routePath = GetRoutePath(route);
            // Parent routes match by case-insensitive prefix, so a child path under them keeps the
            // parent active; leaf routes must match the template exactly.
            return isNested ? preparedActiveRoute.StartsWith(routePath, StringComparison.OrdinalIgnoreCase) : MatchesTemplate(preparedActiveRoute, routePath);
        }
        /// <summary>
        /// Compares segment by segment; a "{name}" segment of the route matches any segment, a
        /// "{name:int}" segment only a number, so "issues/create" does not match "issues/{id:int}".
        /// A last segment "{name?}" is optional: the route matches its path alone and any deeper
        /// path under it.
        /// </summary>
        private static bool MatchesTemplate(string activePath, string routePath)
        {
            var active = activePath.Split('/');
            var route = routePath.Split('/');
            // Trace "/docs/a/b" against "/docs/{page?}": the tail is dropped, leaving ["",
            // "docs"]; 4 active segments are at least 2, and the first two compare equal, so it
            // matches.
            bool optionalTail = route[^1].StartsWith('{') && route[^1].EndsWith("?}");
            if (optionalTail) route = route[..^1];
            // Zip stops at the shorter array, so with an optional tail the extra active segments
            // are never compared; without one the lengths must already be equal.
            return (optionalTail ? active.Length >= route.Length : active.Length == route.Length) && route.Zip(active).All(segment => segment.First.StartsWith('{')
                ? (segment.First.EndsWith(":int}") ? int.TryParse(segment.Second, out _) : segment.Second.Length > 0)
                : segment.First.Equals(segment.Second, StringComparison.OrdinalIgnoreCase));
        }
        private void RedirectPath(Route route)
        {
            // Neither forcing a full reload nor replacing the history entry: the redirect adds a
            // normal client-side navigation, which raises LocationChanged again.
            NavigationManager.NavigateTo(route.RedirectTo!, false, false);
        }
        private string PrepareActiveRoute(Route route)
        {
            return $"/{_activeRoute}{(route.Path == "" ? "/" : "")}"; // _acivteRoute если открыт, например, "Option_synchronization/virtual-scrollingg", то преобразуется в "/Option_synchronization/virtual-scrolling"
                                                                      // Если открыт корневой путь, то к path добавляется "/", т.к. при переходе на "Features" из меню окажется что _activeRoute == "Features/", а не "Features"
        }
        private string GetRoutePath(Route route)
        {
            // Prefix "" with Path "issues" gives "/issues", and prefix "/admin/" with Path "users"
            // gives "/admin/users", so exactly one slash separates them.
            return RoutePrefix.EndsWith("/", StringComparison.OrdinalIgnoreCase) ? RoutePrefix + route.Path : RoutePrefix + "/" + route.Path;
        }
        private void WrapperCanActivate()
        {
            // FindIndex takes the first matching route in list order; if none matches,
            // _canActivate keeps its previous value.
            int activeRouteIndex = Routes.FindIndex(route => route.Children?.Count > 0 ? IsActiveRoute(route, true) : IsActiveRoute(route));
            if (activeRouteIndex > -1)
            {
                TriggerCanActivateAsync(Routes[activeRouteIndex]);
            }
        }
        private async void TriggerCanActivateAsync(Route route)
        {
            // Cancelling the previous source makes any still-running check stop at its next token
            // test, so a slower check cannot overwrite the result of a newer one.
            ResetCancellationTokenSource();
            _cancellationTokenSource = CreateCancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;
            // Resetting to null and re-rendering hides guarded content while the new guards are
            // awaited.
            _canActivate = null;
            StateHasChanged();
            try
            {
                bool canActivate = await CanActivate(route.CanActivate ?? []);
                if (token.IsCancellationRequested) return;
                bool canActivateChild = await CanActivateChild(CanActivateChildFns ?? []);
                if (token.IsCancellationRequested) return;
                // Child guards run only after the route's own guards finish, and both must pass.
                _canActivate = canActivate && canActivateChild;
            }
            catch (Exception e)
            {
                if (token.IsCancellationRequested) return;
                Console.WriteLine(e.Message ?? "");
                // Any other exception from a guard is logged and treated as a refusal, unless this
                // check has already been superseded.
                _canActivate = false;
            }
            StateHasChanged();
        }
        private async Task<bool> CanActivate(List<CanActivateFn> functions)
        {
            // An empty list allows activation; otherwise guards run in order and the first false
            // stops the loop and denies.
            if (functions.Count == 0) return true;
            bool canActivate = false;
            try
            {
                foreach (var func in functions)
                {
                    // The source may have been nulled by a reset from a newer check or by Dispose,
                    // so a fresh one is created before reading its token.
                    if (_cancellationTokenSource == null) _cancellationTokenSource = CreateCancellationTokenSource();
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    canActivate = await func(_cancellationTokenSource.Token);
                    if (!canActivate) return false;
                }
            }
            catch (OperationCanceledException e)
            {
                // CancellationTokenSource can be null by the time the catch block executes
                Console.WriteLine(e.Message ?? "");
                // A cancelled guard counts as a refusal here; the caller's own token test then
                // discards that refusal if the check was superseded.
                return false;
            }
            return canActivate;
        }
        private async Task<bool> CanActivateChild(List<CanActivateChildFn> functions)
        {
            // Works the same way as CanActivate, but over the inherited child guards.
            if (functions.Count == 0) return true;
            bool canActivateChild = false;
            try
            {
                foreach (var func in functions)
                {
                    if (_cancellationTokenSource == null) _cancellationTokenSource = CreateCancellationTokenSource();
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    canActivateChild = await func(_cancellationTokenSource.Token);
                    if (!canActivateChild) return false;
                }
            }
            catch (OperationCanceledException e)
            {
                // CancellationTokenSource can be null by the time the catch block executes
                Console.WriteLine(e.Message ?? "");
                return false;
            }
            return canActivateChild;
        }
        private void ResetCancellationTokenSource()
        {
            if (_cancellationTokenSource == null) return;
            // Cancelling before disposing lets guards still holding the token see the request, and
            // nulling the field marks that no check currently owns a source.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }
        private static CancellationTokenSource CreateCancellationTokenSource()
        {
            return new CancellationTokenSource();
        }
    }
}
