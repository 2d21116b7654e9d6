/*
 * Tests connect the development XPR-Driver through XprDriverModuleStart, then check what the
 * platform holds for it: the controller, the connected COM port, the actuator and its portfolio
 * main systems. They also check the polling events that the start's PortAdded and PortRemoved
 * handlers record. Each test builds its own start, so the event list begins empty.
 */
using EvmeVo.Holders;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Services;
using OptoProduct.Tests.Platform;
using Unity;
using XprDriver.Device;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Utils;
using Xunit;

namespace OptoProduct.Tests.XprModule
{
    /// <summary>
    /// The XPR-Driver module as the program loads it from Modules/XPR-Driver/: connect, disconnect,
    /// reconnect and the exit clean-up of the development XPR-Driver.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class XprDriverConnectionTests
    {
        [Fact]
        public void ConnectingTheXprDriverHoldsItsActuatorUnderThePortfolioTypeAndStartsPolling()
        {
            var start = new XprDriverModuleStart();

            var electronic = start.Connect();

            Assert.Equal(new ElectronicProperties(XprDriverModuleStart.XprDriver, "ABCD4567"), electronic.Properties);
            var controller = start.GetController(electronic);
            Assert.IsAssignableFrom<IXprDriverInterceptorController>(controller);
            // The controller implements the interceptor interface but is not the
            // XprDriverInterceptorController class itself.
            Assert.IsNotType<XprDriverInterceptorController>(controller);
            Assert.True(controller.IsConnected());
            // COM 7 must be the one and only connected port.
            Assert.Equal(new IDevicePort[] {new ComPort(7)}, start.Container.Resolve<IConnectedInterfacesManager>().GetAllConnectedComPorts());
            var product = Assert.Single(start.Container.Resolve<IProductManager>().GetProducts(electronic));
            Assert.Equal(new ProductProperties(new ProductType("XPR-Actuator (XPR-Driver)"), "XPRA1234"), product.Properties);
            // The portfolio configuration gives systems 1 and 3 as the actuator type's main
            // systems.
            Assert.Equal(new long[] {1, 3}, start.Container.Resolve<IPortfolioConfigurationHolder>().GetMainSystems(product.Properties.Type));
            Assert.Equal(new[] {"added ABCD4567"}, start.PollingEvents);
        }

        [Fact]
        public void ReconnectRestartsPollingAndDisconnectClosesTheBoardAndForgetsIt()
        {
            var start = new XprDriverModuleStart();
            var electronic = start.Connect();
            var controller = start.GetController(electronic);

            // Reconnect records a second "added" event with no "removed" before it. Disconnect
            // then records the single "removed".
            Assert.True(start.ElectronicsManager.Reconnect(electronic));
            start.ElectronicsManager.Disconnect(electronic);

            Assert.False(controller.IsConnected());
            // After Disconnect, the controller resolver no longer returns a controller for the
            // electronic's id.
            Assert.Null(start.GetController(electronic));
            Assert.Empty(start.Container.Resolve<IConnectedInterfacesManager>().GetAllConnectedComPorts());
            Assert.Equal(new[] {"added ABCD4567", "added ABCD4567", "removed ABCD4567"}, start.PollingEvents);
        }

        [Fact]
        public void TheExitCleanUpStopsTheWaveformOfTheConnectedXprDriver()
        {
            var start = new XprDriverModuleStart();
            // The cast is needed to reach the waveform running flags, which the base controller
            // interface does not expose.
            var controller = (IXprDriverDeviceController) start.GetController(start.Connect());
            // Both running flags are set, so the clean-up must clear each channel.
            controller.WriteInputSignalArbitraryVectorRunning(true, true);

            // A freshly constructed ExitCleanUpManager, not resolved from the container, is
            // expected to reach the connected controller.
            new ExitCleanUpManager().CleanUpDevices();

            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0));
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel1));
        }
    }
}
