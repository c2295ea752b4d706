/*
 * Alert contract with one method per alert kind, a general Alert call, and a settable Subject of
 * Alert for subscribers.
 */
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Interfaces;

public interface IAlertService
{
    Subject<Alert> AlertSubject { get; set; }

    void Success(string message);

    void Error(string message);

    void Info(string message);

    void Warn(string message);

    void Alert(Alert alert);
}
