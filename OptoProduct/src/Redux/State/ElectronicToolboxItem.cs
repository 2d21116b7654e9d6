using EvmeVo.Dtos;
using LorsaLix.Dtos;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// A connected electronic as the electronics toolbox lists it: the severity of its last polled
    /// state (DeviceNotResponding when it is lost) and the text of its error states.
    /// </summary>
    public class ElectronicToolboxItem
    {
        public ElectronicToolboxItem(ElectronicItemState electronic, EDeviceErrorType errorType, string status)
        {
            Electronic = electronic;
            ErrorType = errorType;
            Status = status;
        }

        public ElectronicItemState Electronic { get; }

        public EDeviceErrorType ErrorType { get; }

        public string Status { get; }
    }
}
