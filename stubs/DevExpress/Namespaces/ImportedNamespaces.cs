// Stand-in namespaces that the app imports but from which it uses no type (G-thirdparty §0 item 7).
// Each gets one small internal placeholder type so that the namespace exists; the stand-in library
// may add real types to them elsewhere. (DevExpress.Blazor.Internal exists through Internal/RenderHelpers.cs.)

namespace DevExpress.Blazor.Configuration { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Blazor.Office { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Blazor.Scheduler { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Blazor.Reporting { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Data { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Data.Linq { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Data.Linq.Helpers { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.Data.Filtering { internal static class ImportedNamespacePlaceholder { } }
namespace DevExpress.XtraReports.UI { internal static class ImportedNamespacePlaceholder { } }
