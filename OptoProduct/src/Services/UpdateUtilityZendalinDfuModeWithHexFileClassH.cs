/*
 * Specializes the hex-file DFU updater for the single electronic type listed below, supplying the
 * boot-address option used when leaving DFU mode and a start command that restarts the device.
 */
#region

using System.Collections.Generic;
using OptoProduct.Dto;
using LorsaLix.Dtos;

#endregion

namespace OptoProduct.Services
{
    public class UpdateUtilityZendalinDfuModeWithHexFileClassH : AbstractUpdateUtilityZendalinDfuModeWithHexFile
    {
        private readonly List<string> _supportedElectronics = new List<string>
        {
            "ICC-4c/PWM"
        };

        /// <summary>
        /// Looks the electronic up by id; an electronic no longer connected is not supported.
        /// </summary>
        public override bool IsSupportedRequiredUpdateManager(EntityId electronicId)
        {
            var electronic = GetDevicePortFromId(electronicId);
            return _supportedElectronics.Contains(electronic?.Properties.Type.Type);
        }

        /// <summary>
        /// Builds the leave-DFU arguments for the port given by device.Id, setting the
        /// BOOT_CM7_ADD0 option byte to 0x0800.
        /// </summary>
        protected override string GetBootAddressArguments(DfuDevice device)
        {
            return " -c port=" + device.Id + " -ob BOOT_CM7_ADD0=0x0800";
        }

        /// <summary>
        /// Starts execution at 0x08000000 on the device's port and waits; its exit code is not
        /// checked, and exceptions reach GetDeviceFromDfuMode.
        /// </summary>
        protected override void RestartDeviceIfNeeded(DfuDevice device)
        {
            using var process = new System.Diagnostics.Process
            {
                StartInfo = GetProgrammerCommandProcessStartInfo("-c port=" + device.Id + " --start 0x08000000", false)
            };
            process.Start();
            process.WaitForExit();
        }

        public override bool IsSupportedRequiredUpdateManager(string electronicType)
        {
            // An exact, case-sensitive match against the supported list.
            return _supportedElectronics.Contains(electronicType);
        }
    }
}
