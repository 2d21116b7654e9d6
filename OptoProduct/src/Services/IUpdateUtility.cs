/*
 * The steps of a firmware update: finding and checking the file, switching a controller into
 * update mode, updating, and the post-update step.
 */
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace OptoProduct.Services
{
    /// <summary>
    /// Firmware update of the electronic types it supports.
    /// </summary>
    public interface IUpdateUtility
    {
        string GetUpdateFilePath();

        EUpdateStatus UpdateFirmware(string path);

        bool CheckIfFileExists(string path);

        bool SwitchDeviceToFwUpdateMode(ISpecificDeviceController controller);

        bool PostUpdate(ISpecificDeviceController controller);

        /// <summary>
        /// The overloads take an electronic's id or its type as text.
        /// </summary>
        bool IsSupportedRequiredUpdateManager(EntityId electronicId);

        bool IsSupportedRequiredUpdateManager(string electronicType);
    }
}
