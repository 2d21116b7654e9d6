using LorsaLix.Dtos;
using MrE2Module.Resources.Localization;
using MrE2ModuleSdk.Device.Errors;

namespace MrE2Module.Device.Errors
{
    /// <summary>
    /// The message of one error or warning bit of the MR-E-2: the code of the SDK's error state and
    /// the module's text of the same name. The registrar's convention registers each of the classes
    /// below by type name, so the shell finds them all for an MR-E-2.
    /// </summary>
    public abstract class AbstractMrE2DeviceError<TErrorState> : IDeviceError where TErrorState : IDeviceErrorState, new()
    {
        public int Code { get; } = new TErrorState().Code;

        public string ErrorMessage => Localization.ResourceManager.GetString(typeof(TErrorState).Name, Localization.Culture);
    }

    public class DeviceIsDisconnectedError : AbstractMrE2DeviceError<DeviceIsDisconnected> { }

    public class ProxyIsOverheatedError : AbstractMrE2DeviceError<ProxyIsOverheated> { }

    public class MirrorIsOverheatedError : AbstractMrE2DeviceError<MirrorIsOverheated> { }

    public class MirrorEepromNotValidError : AbstractMrE2DeviceError<MirrorEepromNotValid> { }

    public class LinearOutputLimitIsReachedError : AbstractMrE2DeviceError<LinearOutputLimitIsReached> { }

    public class LinearOutputAverageLimitIsReachedError : AbstractMrE2DeviceError<LinearOutputAverageLimitIsReached> { }

    public class XyInputIsTrimmedError : AbstractMrE2DeviceError<XyInputIsTrimmed> { }

    public class DeviceWasDisconnectedError : AbstractMrE2DeviceError<DeviceWasDisconnected> { }

    public class ProxyWasOverheatedError : AbstractMrE2DeviceError<ProxyWasOverheated> { }

    public class MirrorWasOverheatedError : AbstractMrE2DeviceError<MirrorWasOverheated> { }

    public class LinearOutputLimitWasReachedError : AbstractMrE2DeviceError<LinearOutputLimitWasReached> { }

    public class LinearOutputAverageLimitWasReachedError : AbstractMrE2DeviceError<LinearOutputAverageLimitWasReached> { }

    public class XyInputWasTrimmedError : AbstractMrE2DeviceError<XyInputWasTrimmed> { }
}
