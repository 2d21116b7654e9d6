/*
 * Flashes a .hex firmware file onto a device in DFU mode by running an external programmer
 * command-line tool as child processes. UpdateFirmware checks the path, waits, and picks a device
 * from the tool's USB listing. It then runs the flash process, runs the leave-DFU process, and
 * maps the flash exit code to a status. The listing is read from the tool's standard output at
 * fixed line and token positions. Subclasses supply the leave-DFU boot-address arguments, the
 * restart step and the supported electronic types, while the container-injected product manager
 * resolves electronics by id.
 */
#region

using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using OptoProduct.Dto;
using EvmeVo.Dtos;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

#endregion

namespace OptoProduct.Services
{
    public abstract class AbstractUpdateUtilityZendalinDfuModeWithHexFile : IUpdateUtility
    {
        /// <summary>
        /// Filled only through the injected ProductManager setter, so GetDevicePortFromId needs
        /// injection to have happened first.
        /// </summary>
        private IProductManager _productManager;
        /// <summary>
        /// Called by GetDeviceFromDfuMode after the leave-DFU process exits; any exception thrown
        /// here makes that method return false.
        /// </summary>
        protected abstract void RestartDeviceIfNeeded(DfuDevice device);

        [Dependency]
        public IProductManager ProductManager
        {
            set => _productManager = value;
        }

        public string GetUpdateFilePath()
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".hex",
                Filter = "Firmware-files (.hex)|*.hex",
                CheckPathExists = true
            };

            // ShowDialog returns a nullable bool, so comparing with true maps both cancel (false)
            // and null to a null path.
            return openFileDialog.ShowDialog() != true ? null : openFileDialog.FileName;
        }

        /// <summary>
        /// Returns at the first failed check. Once flashing has run, the leave-DFU step runs
        /// whatever its outcome, but the returned status depends only on the flash exit code.
        /// </summary>
        public EUpdateStatus UpdateFirmware(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return EUpdateStatus.FilePathMissingError;
            }

            // CheckIfFileExists also requires a .hex extension, so an existing file with another
            // extension still yields FileNotExistError.
            if (!CheckIfFileExists(path))
            {
                return EUpdateStatus.FileNotExistError;
            }

            var deviceInDfu = GetDeviceInDfu();

            if (deviceInDfu == null)
            {
                return EUpdateStatus.NoDfuDevice;
            }

            var exitCode = UpdateFirmwareProcess(path, deviceInDfu);
            GetDeviceFromDfuMode(deviceInDfu);

            return AnalyzeExitCode(exitCode);
        }

        /// <summary>
        /// An exception from Start or WaitForExit is swallowed and reported as -1, which
        /// AnalyzeExitCode treats like any other non-zero code.
        /// </summary>
        private int UpdateFirmwareProcess(string path, DfuDevice device)
        {
            using var updateProcess = InitializeUpdateProcess(path, device);

            try
            {
                updateProcess.Start();
                updateProcess.WaitForExit();

                return updateProcess.ExitCode;
            }
            catch
            {
                // ignored
            }

            return -1;
        }

        private EUpdateStatus AnalyzeExitCode(int exitCode)
        {
            // Only 0 counts as success; for example, -1 from a process that failed to start gives
            // UpdateError.
            return exitCode != 0 ? EUpdateStatus.UpdateError : EUpdateStatus.UpdateSuccess;
        }

        private Process InitializeUpdateProcess(string path, DfuDevice device)
        {
            return new Process
            {
                StartInfo = GetProgrammerCommandProcessStartInfo(GetCommandArguments(EUpdateOperations.UpdateFirmware,
                                                                                    path,
                                                                                    device), false)
            };
        }

        /// <summary>
        /// Waits three seconds, then lists DFU devices and takes the last one reported, or null
        /// when none is listed.
        /// </summary>
        private DfuDevice GetDeviceInDfu()
        {
            Thread.Sleep(3000);
            return GetDfuDevices().LastOrDefault();
        }

        /// <summary>
        /// Runs the tool with the subclass's boot-address arguments, then the subclass restart
        /// step. It returns false if any step throws; otherwise it waits three seconds and returns
        /// true, without checking the tool's exit code.
        /// </summary>
        public bool GetDeviceFromDfuMode(DfuDevice device)
        {
            using var getFromDfuProcess = InitializeGetFromDfuProcess(device);

            try
            {
                getFromDfuProcess.Start();
                getFromDfuProcess.WaitForExit();

                RestartDeviceIfNeeded(device);
            }
            catch
            {
                return false;
            }

            Thread.Sleep(3000);

            return true;
        }

        public bool SwitchDeviceToFwUpdateMode(ISpecificDeviceController controller)
        {
            // A direct cast, so a controller that does not implement the Zendalin-specific
            // interface throws InvalidCastException.
            return ((ISpecificZendalinDeviceController)controller).GoToDfuMode();
        }

        public bool PostUpdate(ISpecificDeviceController controller)
        {
            return ((ISpecificZendalinDeviceController)controller).ChangeModeToPro();
        }

        protected ElectronicItemState GetDevicePortFromId(EntityId electronicId)
        {
            // SingleOrDefault gives null when no electronic has this id and throws if several
            // match.
            return _productManager.GetAllElectronics()
                                  .SingleOrDefault(electronic => Equals(electronic.Id, electronicId));
        }

        private Process InitializeGetFromDfuProcess(DfuDevice device)
        {
            return new Process
            {
                StartInfo = GetProgrammerCommandProcessStartInfo(GetCommandArguments(EUpdateOperations.GetBackFromDfu,
                                                                                    null, device), false)
            };
        }

        /// <summary>
        /// An iterator, so the listing process runs only when the result is enumerated, and again
        /// on each enumeration. The count line and device blocks are read in order from the same
        /// reader.
        /// </summary>
        public IEnumerable<DfuDevice> GetDfuDevices()
        {
            using var streamReader = GetDfuDevicesStreamReader();

            if (streamReader == null)
            {
                yield break;
            }

            var numberOfDevices = GetNumberOfDfuDevices(streamReader);
            if (numberOfDevices == 0)
            {
                yield break;
            }

            for (var i = 0; i < numberOfDevices; i++)
            {
                yield return ParseDeviceLine(streamReader);
            }
        }

        /// <summary>
        /// Skips six header lines and reads the count from the tenth space-separated token of the
        /// seventh line; a missing line or a non-numeric token gives 0.
        /// </summary>
        private static int GetNumberOfDfuDevices(StreamReader streamReader)
        {
            SkipFirstLines(streamReader);

            var numberLine = streamReader.ReadLine();

            if (numberLine == null)
            {
                return 0;
            }

            if (numberLine.Contains("No STM32 device in DFU mode connected") )
            {
                return 0;
            }

            return int.TryParse(numberLine.Split(' ')[9], out var result) ? result : 0;
        }

        private static void SkipFirstLines(StreamReader streamReader)
        {
            for (var i = 0; i < 6; i++)
            {
                streamReader.ReadLine();
            }
        }

        public bool CheckIfFileExists(string path)
        {
            // The extension match ignores case, as the dialog's filter does, so ".HEX" is taken.
            return !string.IsNullOrEmpty(path) && File.Exists(path) && Path.GetExtension(path).Equals(".hex", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Standard output must be redirected (the flag passed is true) for StandardOutput to be
        /// readable. The reader is returned only for exit code 0, and null is returned on a
        /// non-zero code or an exception.
        /// </summary>
        private StreamReader GetDfuDevicesStreamReader()
        {
            using var getDfuDevicesProcess = new Process
            {
                StartInfo = GetProgrammerCommandProcessStartInfo(
                                                                GetCommandArguments(EUpdateOperations.GetDfuDevices, null,
                                                                                    null), true)
            };

            try
            {
                getDfuDevicesProcess.Start();

                var streamReader = getDfuDevicesProcess.StandardOutput;
                getDfuDevicesProcess.WaitForExit();

                return getDfuDevicesProcess.ExitCode == 0 ? streamReader : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Every tool invocation is built here; only the listing call passes true for redirection,
        /// which requires UseShellExecute to be false.
        /// </summary>
        protected ProcessStartInfo GetProgrammerCommandProcessStartInfo(string arguments, bool redirectInOut)
        {
            return new ProcessStartInfo
            {
                UseShellExecute = false,
                RedirectStandardOutput = redirectInOut,
                RedirectStandardInput = redirectInOut,
                CreateNoWindow = true,
                Arguments = arguments,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "UpdateUtility/bin/STM32_Programmer_CLI.exe"
            };
        }

        /// <summary>
        /// For UpdateFirmware the port and file path are quoted, so a path with spaces stays one
        /// argument. Both UpdateFirmware and GetBackFromDfu dereference device, so they need a
        /// non-null one.
        /// </summary>
        private string GetCommandArguments(EUpdateOperations updateOperation, string filePath, DfuDevice device)
        {
            switch (updateOperation)
            {
                case EUpdateOperations.GetDfuDevices:
                    return " -l usb";
                case EUpdateOperations.UpdateFirmware:
                    return " -c port=\"" + device.Id + "\"  -d \"" + filePath + "\"";
                case EUpdateOperations.GetBackFromDfu:
                    return GetBootAddressArguments(device);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(updateOperation), updateOperation, null);
            }
        }

        /// <summary>
        /// Subclasses decide support either by electronic type name or by looking the electronic up
        /// by id.
        /// </summary>
        public abstract bool IsSupportedRequiredUpdateManager(string electronicType);
        public abstract bool IsSupportedRequiredUpdateManager(EntityId electronicId);
        protected abstract string GetBootAddressArguments(DfuDevice device);

        /// <summary>
        /// Reads one eight-line device block and takes the text after the colon on its second and
        /// fifth lines, so a line "Type : X" yields "X". A missing line gives null through the
        /// null-conditional.
        /// </summary>
        private DfuDevice ParseDeviceLine(StreamReader streamReader)
        {
            streamReader.ReadLine();

            var deviceType = streamReader.ReadLine()?.Split(':')[1].Trim();

            streamReader.ReadLine();
            streamReader.ReadLine();

            var deviceSerialNumber = streamReader.ReadLine()?.Split(':')[1].Trim();

            streamReader.ReadLine();
            streamReader.ReadLine();
            streamReader.ReadLine();

            return new DfuDevice(deviceType, deviceSerialNumber);
        }
    }
}
