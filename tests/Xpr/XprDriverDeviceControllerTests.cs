using System.Collections.Generic;
using System.Linq;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Utils;
using Xunit;

namespace OptoProduct.Tests.Xpr
{
    /// <summary>
    /// The XPR-Driver controller in development mode, on the dummy board, as the platform and the
    /// XPR-Driver widgets call it.
    /// The platform's start sets the development flag as well (the XPR-Driver module's registrar):
    /// these tests run in its collection, not beside it.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class XprDriverDeviceControllerTests
    {
        private static readonly ElectronicProperties XprDriver =
            new ElectronicProperties(new ElectronicType("XPR-Driver"), "ABCD4567");

        public XprDriverDeviceControllerTests()
        {
            XprDriverSdkConstants.IsDevelopment = true;
        }

        private static XprDriverDeviceController ConnectedController()
        {
            var controller = new XprDriverDeviceController(XprDriver, null);
            Assert.True(controller.Connect(new ComPort(7)));
            return controller;
        }

        [Fact]
        public void ArbitraryVectorIsWrittenStartedAndStopped()
        {
            var controller = ConnectedController();

            controller.WriteInputSystemStageArbitraryVector(EChannel.Channel0);
            controller.WriteInputSignalArbitraryVectorUnitType(EChannel.Channel0, EUnitType.Current);
            controller.WriteInputSignalArbitraryVectorSamplingFrequency(EChannel.Channel0, 10000f);
            controller.WriteArbitraryVectorValues(EChannel.Channel0, new List<float> {0f, 0.5f, 0.93f, 0.5f});
            controller.WriteInputSignalArbitraryVectorRunning(true, false);

            Assert.True(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0));
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel1));

            controller.WriteInputSignalArbitraryVectorRunning(false, false);

            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0));
        }

        [Fact]
        public void PropertiesWidgetGetsElectronicAndProductProperties()
        {
            var controller = ConnectedController();
            controller.AssignProducts();

            var product = Assert.Single(controller.ProductTypesList);
            Assert.Equal(new[] {"XPR-Driver", "ABCD4567", "1.2.7 (140997-01-j)"},
                controller.GetElectronicProperties().Select(property => property.Property));
            Assert.Equal(new[] {"XPR-Actuator (XPR-Driver)", product.SerialNumber, "2"},
                controller.GetProductProperties(product).Select(property => property.Property));
        }

        [Fact]
        public void PortProbeListsTheActuatorOnceAndLeavesTheBoardClosed()
        {
            var controller = new XprDriverDeviceController(XprDriver, new ComPort(7));

            Assert.Single(controller.ProductTypesList);
            Assert.False(controller.IsConnected());

            controller.Connect(new ComPort(7));
            controller.AssignProducts();
            Assert.Single(controller.ProductTypesList);
        }
    }
}
