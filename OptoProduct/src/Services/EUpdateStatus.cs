/*
 * The outcomes of a firmware update that IUpdateUtility.UpdateFirmware returns.
 */
namespace OptoProduct.Services
{
    public enum EUpdateStatus
    {
        UpdateSuccess,
        UpdateError,
        FilePathMissingError,
        FileNotExistError,
        NoDfuDevice
    }
}
