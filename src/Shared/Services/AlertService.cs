/*
 * Builds an Alert from a message and a level, and publishes it on AlertSubject so every subscriber
 * receives it. Success, Error, Info and Warn all pass through Alert.
 */
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class AlertService : IAlertService
    {
        private const string _defaultId = "default-alert";
        public Subject<Alert> AlertSubject { get; set; } = new Subject<Alert>();

        public void Success(string message)
        {
            Alert(new Alert { Type = EAlertType.Success, Message = message });
        }

        public void Error(string message)
        {
            Alert(new Alert { Type = EAlertType.Error, Message = message });
        }

        public void Info(string message)
        {
            Alert(new Alert { Type = EAlertType.Info, Message = message });
        }

        public void Warn(string message)
        {
            Alert(new Alert { Type = EAlertType.Warning, Message = message });
        }

        public void Alert(Alert alert)
        {
            // An alert raised without an Id gets the shared default id, so all such alerts carry
            // the same id value.
            alert.Id = alert.Id ?? _defaultId;

            AlertSubject.Next(alert);
        }
    }
}
