/*
 * Exposes two reactive subjects that publish project tabs and file viewer windows to subscribers.
 */
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Interfaces;
namespace DorlaBex.Shared.Services;

public class ProjectService
{
    public readonly Subject<CommonProjectTab> ProjectTabSubject = new();
    public readonly Subject<IFileViewerWindow> ProjectFileSubject = new();
}
