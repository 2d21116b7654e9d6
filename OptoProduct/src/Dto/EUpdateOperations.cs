/*
 * Firmware update operations: list DFU devices, update the firmware, leave DFU.
 */
namespace OptoProduct.Dto
{
    public enum EUpdateOperations
    {
        GetDfuDevices,
        UpdateFirmware,
        GetBackFromDfu
    }
}
