using System;
using System.Threading;
using GeneralModuleCore.Device.Errors;
using GeneralModuleCore.Services;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device.Errors;
using OptoProduct.Redux.State;
using OptoProduct.Services;
using OptoProduct.Tests.MrE2Module;
using OptoProduct.Tests.Platform;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// The polling of the connected electronics' states (PortAdded/PortRemoved of the connection
    /// manager) and how a state is shown in the electronics toolbox.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class DeviceStatusPollingTests
    {
        /// <summary>
        /// An upper bound for each spin wait. A state change normally ends the wait much sooner.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public void NoPollReadsAPausedElectronicAndALostOneIsShownUntilItIsReconnected()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var controller = shell.Platform.GetController(electronic);
            var pollingPauseManager = shell.Platform.ContextResolver.Resolve<IPollingPauseManager>(XprDriverModuleStart.XprDriver);

            // Polling is paused before the disconnect, so the loss can only be noticed once
            // polling restarts.
            pollingPauseManager.PausePolling(electronic.Id);
            controller.Disconnect();
            // A fixed wait during which a poll, had it run, would have shown the lost board.
            Thread.Sleep(2500);
            Assert.Equal(EDeviceErrorType.None, Item(shell).ErrorType);

            pollingPauseManager.RestartPolling(electronic.Id);
            // After the restart, a poll finds the disconnected controller and the toolbox shows
            // "Not responding".
            Assert.True(SpinWait.SpinUntil(() => Item(shell).ErrorType == EDeviceErrorType.DeviceNotResponding, Timeout));
            Assert.Equal("Not responding", Item(shell).Status);

            shell.Electronics.Reconnect(electronic);
            // Reconnecting clears the state back to None with an empty status.
            Assert.True(SpinWait.SpinUntil(() => Item(shell).ErrorType == EDeviceErrorType.None, Timeout));
            Assert.Equal(string.Empty, Item(shell).Status);
            Assert.True(controller.IsConnected());
        }

        [Fact]
        public void AnMrE2ErrorStateReadsAsItsModulesMessageAndAnUnregisteredCodeAsTheUnknownError()
        {
            var errorFlagsTranslatorManager = new MrE2ModuleStart().Container.Resolve<IErrorFlagsTranslatorManager>();

            Assert.Equal("Mirror is overheated", errorFlagsTranslatorManager.GetErrorMessage(MrE2ModuleStart.MrE2, new MirrorIsOverheated()));
            Assert.Equal("XY Input was trimmed warning", errorFlagsTranslatorManager.GetErrorMessage(MrE2ModuleStart.MrE2, new XyInputWasTrimmed()));
            // DeviceNotResponding has no MR-E-2 code registered, so it reads as the unknown error.
            Assert.Equal("Unknown error", errorFlagsTranslatorManager.GetErrorMessage(MrE2ModuleStart.MrE2, new DeviceNotResponding()));
        }

        /// <summary>
        /// Asserts that exactly one electronic is listed.
        /// </summary>
        private static ElectronicToolboxItem Item(ShellStart shell)
        {
            return Assert.Single(shell.ElectronicsState.List);
        }
    }
}
