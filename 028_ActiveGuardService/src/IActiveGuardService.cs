using System.Collections.Generic;

namespace ActiveGuard.Service
{
    /// <summary>
    /// The service the host creates through ServiceFactory.CreateActiveGuardService.
    /// </summary>
    public interface IActiveGuardService
    {
        void UpdateConfiguration(ActiveGuardServiceConfig configuration);

        void OnExternalDataReceived(string contentType, string content);

        TextResponse ExecuteRequest(string requestText);

        void Terminate();
    }

    /// <summary>
    /// The host's side: events, errors, status, connection state and target list changes.
    /// </summary>
    public interface IActiveGuardServiceHandler
    {
        void OnEvent(ServiceEvent serviceEvent);

        void OnError(ServiceError error);

        void OnStatus(List<ServiceError> status);

        void OnConnected();

        void OnDisconnected(ServiceError error);

        void UpdateServiceTargetList(int[] addedTargets, int[] removedTargets);
    }

    /// <summary>
    /// One status entry. ErrorCode 0 is OK; IsConnectionError tells a failed server check from an
    /// alarm problem.
    /// </summary>
    public class ServiceError
    {
        public ServiceError()
        {
        }

        public ServiceError(string errorText, bool isConnectionError)
        {
            ErrorText = errorText;
            IsConnectionError = isConnectionError;
        }

        public int ErrorCode { get; set; }

        public string ErrorText { get; set; }

        public bool IsConnectionError { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ServiceError other && ErrorCode == other.ErrorCode && ErrorText == other.ErrorText &&
                   IsConnectionError == other.IsConnectionError;
        }

        public override int GetHashCode()
        {
            return ErrorCode ^ (ErrorText?.GetHashCode() ?? 0);
        }
    }
}
