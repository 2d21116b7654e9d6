namespace LorsaLix.Dtos
{
    /// <summary>
    /// Severity of a device state. Fail and Error are two names of the same severity.
    /// </summary>
    public enum EDeviceErrorType
    {
        None,
        Warning,
        Error,
        Fail = Error,
        DeviceNotResponding
    }
}
