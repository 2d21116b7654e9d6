/*
 * Plugs the MR-E-2 and XPR-Driver types into the shared bootloader update flow and supplies its
 * option-byte argument for leaving bootloader mode.
 */
#region

using System.Collections.Generic;
using OptoProduct.Dto;
using LorsaLix.Dtos;

#endregion

namespace OptoProduct.Services
{
    public class UpdateUtilityZendalinDfuModeWithHexFileClassJ : AbstractUpdateUtilityZendalinDfuModeWithHexFile
    {
        private readonly List<string> _supportedElectronics = new List<string>
        {
            "MR-E-2",
            "XPR-Driver"
        };

        public override bool IsSupportedRequiredUpdateManager(EntityId electronicId)
        {
            var electronic = GetDevicePortFromId(electronicId);
            // An id that matches no electronic gives null, which Contains reports as unsupported
            // because the list holds no null entry.
            return _supportedElectronics.Contains(electronic?.Properties.Type.Type);
        }

        /// <summary>
        /// Writes the BOOT_ADD0 option byte to leave bootloader mode; this family restarts on its
        /// own, so the restart below does nothing.
        /// </summary>
        protected override string GetBootAddressArguments(DfuDevice device)
        {
            return " -c port=" + device.Id + " -ob BOOT_ADD0=0x80";
        }

        protected override void RestartDeviceIfNeeded(DfuDevice device)
        {

        }

        public override bool IsSupportedRequiredUpdateManager(string electronicType)
        {
            // The match is exact and case-sensitive, so a type name with different casing is
            // reported as unsupported.
            return _supportedElectronics.Contains(electronicType);
        }
    }
}
