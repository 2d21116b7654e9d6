using LorsaLix.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The state the poller read from a connected electronic: the severity and the text of its error
    /// states, or DeviceNotResponding when it did not answer.
    /// </summary>
    public class ElectronicStatusChangedAction : IAction
    {
        public ElectronicStatusChangedAction(EntityId electronicId, EDeviceErrorType errorType, string status)
        {
            ElectronicId = electronicId;
            ErrorType = errorType;
            Status = status;
        }

        public EntityId ElectronicId { get; }

        public EDeviceErrorType ErrorType { get; }

        public string Status { get; }
    }
}
