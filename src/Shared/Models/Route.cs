namespace DorlaBex.Shared.Models
{
    using System.Collections.Generic;
    /// <summary>
    /// Route class like in angular
    /// </summary>
    public class Route
    {
        public Route() { }

        public Route(string path, System.Type component)
        {
            Path = path;
            Component = component;
        }
        
        /// <summary>
        ///  Url path relative to parentroute or client base if there is no parentroute.
        ///  If Path is not set only the RedirectUrl is used in the routing.
        ///  </summary>
        public string Path { get; set; } = "/";

        /// <summary>
        /// Component in case of redirect (if redirect to site with several subsites)
        /// </summary>
        public string RedirectTo { get; set; } = null;

        /// <summary>gets or sets the page name (for link)</summary>
        public string Title { get; set; } = null;

        /// <summary>RazorCompopnent type to show</summary>
        public System.Type Component { get; set; } = null;

        /// <summary>Child routes of route like in angular/nativscript</summary>
        public List<Route> Children { get; set; } = null;

        /// <summary>data based on routerdata interface defined by user</summary>
        public IDictionary<string, object> Data { get; set; } = null;
        /// <summary>
        /// Guard functions checked before this route, and before its child routes, are activated.
        /// </summary>
        public List<CanActivateFn> CanActivate { get; set; } = null;
        public List<CanActivateChildFn> CanActivateChild { get; set; } = null;
    }
}
