namespace LorsaLix.Dtos
{
    /// <summary>
    /// The text a module registers for a device error code.
    /// </summary>
    public interface IDeviceError
    {
        int Code { get; }

        string ErrorMessage { get; }
    }
}
