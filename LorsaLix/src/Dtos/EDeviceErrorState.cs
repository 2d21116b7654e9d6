using LorsaLix.Utilities;

namespace LorsaLix.Dtos
{
    /// <summary>
    /// Contains states errors for jalvinix module device and wrapper.
    /// </summary>
    public enum EDeviceErrorState
    {
        /// <summary> Device is disconnected. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        DeviceIsDisconnected = 1,

        /// <summary> Proxy is overheated. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        ProxyIsOverheated = 2,

        /// <summary> Mirror is overheated. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        MirrorIsOverheated = 4,

        /// <summary> Mirror Eeprom is not valid. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        MirrorEepromNotValid = 8,

        /// <summary> Reached linear output limit. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        LinearOutputLimitIsReached = 32,

        /// <summary> Reached linear output average limit. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        LinearOutputAverageLimitIsReached = 64,

        /// <summary> XY Input is trimmed. </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        XyInputIsTrimmed = 128,

        /// <summary> Device was disconnected warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        DeviceWasDisconnected = 256,

        /// <summary> Proxy was overheated warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        ProxyWasOverheated = 512,

        /// <summary> Mirror was overheated warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        MirrorWasOverheated = 1024,

        /// <summary> Reached linear output warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        LinearOutputLimitWasReached = 2048,

        /// <summary> Reached linear output average warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        LinearOutputAverageLimitWasReached = 4096,

        /// <summary> XY Input was trimmed warning. Just a warning, doesn't interrupt work. </summary>
        [ErrorStatePriority(EDeviceErrorType.Warning)]
        XyInputWasTrimmed = 8192,

        /// <summary> Device is not responding (haven't got device/wrapper state for some time). </summary>
        [ErrorStatePriority(EDeviceErrorType.Fail)]
        DeviceNotResponding = 16384
    }
}
