using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo;
using EvmeVo.Services;
using OptoProduct.Services;
using OptoProduct.Tests.Platform;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.UpdateUtility
{
    /// <summary>
    /// The firmware update of the development XPR-Driver through the update utility the platform
    /// registers, which starts the programmer CLI stand-in as the program does: from the working
    /// directory, UpdateUtility/bin/ beside the tests. The widget's executor, whose model holds WPF
    /// values, does not load here: its steps are taken in its order.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class UpdateUtilityTests : IDisposable
    {
        /// <summary>
        /// Sixteen bytes at address 0, then the end record.
        /// </summary>
        private const string Firmware = ":10000000000102030405060708090A0B0C0D0E0F78\n:00000001FF\n";

        private readonly List<string> _files = new List<string>();

        [Fact]
        public void AHexFileFlashesTheXprDriverInDfuModeAndItsPollingGoesOnAfterwards()
        {
            var start = new XprDriverModuleStart();
            var electronic = start.Connect();
            var connectionManager = start.Container.Resolve<IConnectionManager>();
            var controller = start.GetController(electronic);
            var updateUtility = SupportedUpdateUtility(start, electronic);

            connectionManager.PausePollingPort(electronic.Id);
            Assert.True(updateUtility.SwitchDeviceToFwUpdateMode(controller));
            Assert.Equal(EUpdateStatus.UpdateSuccess, updateUtility.UpdateFirmware(WriteFile(".hex", Firmware)));
            Assert.True(controller.Reconnect());
            Assert.True(updateUtility.PostUpdate(controller));
            connectionManager.RestartPollingPort(electronic.Id);

            Assert.IsType<UpdateUtilityZendalinDfuModeWithHexFileClassJ>(updateUtility);
            Assert.Equal(new[] {"added ABCD4567", "removed ABCD4567", "added ABCD4567"}, start.PollingEvents);
        }

        /// <summary>
        /// No path, a missing file and a file that is not .hex stop before the device is searched; a
        /// .hex file that the programmer refuses fails.
        /// </summary>
        [Fact]
        public void AnUpdateWithoutAHexFileStopsAndACorruptHexFileFails()
        {
            var start = new XprDriverModuleStart();
            var updateUtility = SupportedUpdateUtility(start, start.Connect());

            Assert.Equal(EUpdateStatus.FilePathMissingError, updateUtility.UpdateFirmware(null));
            Assert.Equal(EUpdateStatus.FileNotExistError, updateUtility.UpdateFirmware(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".hex")));
            Assert.Equal(EUpdateStatus.FileNotExistError, updateUtility.UpdateFirmware(WriteFile(".txt", Firmware)));
            Assert.Equal(EUpdateStatus.UpdateError, updateUtility.UpdateFirmware(WriteFile(".hex", Firmware.Replace("0F78", "0F79"))));
        }

        /// <summary>
        /// As the widget's executor picks it: the one the platform registers that supports the
        /// widget's electronic.
        /// </summary>
        private static IUpdateUtility SupportedUpdateUtility(XprDriverModuleStart start, ElectronicItemState electronic)
        {
            return start.ContextResolver.ResolveAll<IUpdateUtility>()
                .SingleOrDefault(updateUtility => updateUtility.IsSupportedRequiredUpdateManager(electronic.Id));
        }

        private string WriteFile(string extension, string text)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllText(path, text);
            _files.Add(path);
            return path;
        }

        public void Dispose()
        {
            _files.ForEach(File.Delete);
        }
    }
}
