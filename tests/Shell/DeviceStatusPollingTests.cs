using System;
using System.Threading;
using EvmeVo.Dtos;
using GeneralModuleCore.Device.Errors;
using GeneralModuleCore.Services;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device.Errors;
using OptoProduct.Redux.State;
using OptoProduct.Services;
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
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public void NoPollReadsAPausedElectronicAndALostOneIsShownUntilItIsReconnected()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var controller = shell.Platform.GetController(electronic);
            var pollingPauseManager = shell.Platform.ContextResolver.Resolve<IPollingPauseManager>(XprDriverModuleStart.XprDriver);

            pollingPauseManager.PausePolling(electronic.Id);
            controller.Disconnect();
            Thread.Sleep(2500);
            Assert.Equal(EDeviceErrorType.None, Item(shell).ErrorType);

            pollingPauseManager.RestartPolling(electronic.Id);
            Assert.True(SpinWait.SpinUntil(() => Item(shell).ErrorType == EDeviceErrorType.DeviceNotResponding, Timeout));
            Assert.Equal("Not responding", Item(shell).Status);

            shell.Electronics.Reconnect(electronic);
            Assert.True(SpinWait.SpinUntil(() => Item(shell).ErrorType == EDeviceErrorType.None, Timeout));
            Assert.Equal(string.Empty, Item(shell).Status);
            Assert.True(controller.IsConnected());
        }

        [Fact]
        public void AnErrorStateReadsAsTheMessageItsModuleGivesAndAnUnknownOneAsTheUnknownError()
        {
            var start = new XprDriverModuleStart();
            start.Container.Resolve<ModuleContextDto>(XprDriverModuleStart.XprDriver.Type).Context
                .RegisterInstance<IDeviceError>("MirrorIsOverheated", new ModuleDeviceError(new MirrorIsOverheated().Code, "Overheated"));
            var errorFlagsTranslatorManager = start.Container.Resolve<IErrorFlagsTranslatorManager>();

            Assert.Equal("Overheated", errorFlagsTranslatorManager.GetErrorMessage(XprDriverModuleStart.XprDriver, new MirrorIsOverheated()));
            Assert.Equal("Unknown error", errorFlagsTranslatorManager.GetErrorMessage(XprDriverModuleStart.XprDriver, new DeviceNotResponding()));
        }

        private static ElectronicToolboxItem Item(ShellStart shell)
        {
            return Assert.Single(shell.ElectronicsState.List);
        }

        /// <summary>
        /// A message as a module registers it for one of its error codes.
        /// </summary>
        private class ModuleDeviceError : IDeviceError
        {
            public ModuleDeviceError(int code, string errorMessage)
            {
                Code = code;
                ErrorMessage = errorMessage;
            }

            public int Code { get; }

            public string ErrorMessage { get; }
        }
    }
}
