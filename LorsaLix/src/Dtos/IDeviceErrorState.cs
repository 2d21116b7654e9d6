namespace LorsaLix.Dtos
{
    /// <summary>
    /// One error or warning state a device reports; Code is its bit in the error flag register.
    /// </summary>
    public interface IDeviceErrorState
    {
        EDeviceErrorType ErrorType { get; }

        int Code { get; }
    }
}
