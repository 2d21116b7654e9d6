using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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
        public void TemperatureWidgetReadsTheBoardTemperature()
        {
            Assert.InRange(ConnectedController().ReadTemperature(), 10, 60);
        }

        [Fact]
        public void EepromReadoutRowsCoverTheActuatorHeaderWithItsSerial()
        {
            var controller = ConnectedController();

            // The readout widget pages rows of 8 bytes up to index 4472.
            for (var index = 0; index <= 4472; index += 8)
            {
                Assert.Equal(8, controller.GetEepromBytes(index, 8).Length);
            }
            Assert.Equal(controller.GetProductSerialNumber(),
                Encoding.UTF8.GetString(controller.GetEepromBytes(XprDriverSdkConstants.SerialNumberEepromIndex, 8)));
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
        public void UploadingValuesAndTheExitCleanUpStopBothChannels()
        {
            var controller = ConnectedController();

            controller.WriteInputSignalArbitraryVectorRunning(true, true);
            controller.WriteArbitraryVectorValues(EChannel.Channel1, new List<float> {0.1f, 0.2f});
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0));
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel1));

            controller.WriteInputSignalArbitraryVectorRunning(true, true);
            controller.CleanUpDevice();
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0));
            Assert.False(controller.ReadInputSignalArbitraryVectorRunning(EChannel.Channel1));
        }

        [Fact]
        public void PropertiesWidgetGetsElectronicAndProductProperties()
        {
            var controller = ConnectedController();
            controller.AssignProducts();

            var product = Assert.Single(controller.ProductTypesList);
            Assert.Equal(new ProductType("XPR-Actuator (XPR-Driver)"), product.Type);
            Assert.Equal(new[] {"XPR-Driver", "ABCD4567", "1.2.7 (140997-01-j)"},
                controller.GetElectronicProperties().Select(property => property.Property));
            Assert.Equal(new[] {1, 2, 11}, controller.GetElectronicProperties().Select(property => property.Id));
            Assert.Equal(new[] {"XPR-Actuator (XPR-Driver)", product.SerialNumber, "2"},
                controller.GetProductProperties(product).Select(property => property.Property));
            Assert.Empty(controller.GetDeviceStatus());
        }

        [Fact]
        public void PortProbeListsTheActuatorOnceLeavesTheBoardClosedAndIpConnectFails()
        {
            var controller = new XprDriverDeviceController(XprDriver, new ComPort(7));

            Assert.Single(controller.ProductTypesList);
            Assert.False(controller.IsConnected());

            controller.Connect(new ComPort(7));
            controller.AssignProducts();
            Assert.Single(controller.ProductTypesList);
            Assert.False(controller.Connect(new IpAddressPortPair("127.0.0.1", 30313)));
        }

        [Fact]
        public void EepromDerivedParametersAreScaledFromTheActuatorHeader()
        {
            var controller = ConnectedController();
            Func<int, int> rawUShort = index => BitConverter.ToUInt16(controller.GetEepromBytes(index, 2), 0);

            Assert.Equal(0.005f * controller.GetEepromBytes(0x116E, 1)[0], controller.ReadNominalDisplacement());
            Assert.Equal((500f + 10f * controller.GetEepromBytes(0x116D, 1)[0]) / 1000, controller.ReadNominalT75Transition());
            Assert.Equal(0.001f * rawUShort(0x1172), controller.ReadXprSam(EChannel.Channel0));
            Assert.Equal(0.001f * rawUShort(0x1178), controller.ReadXprSam(EChannel.Channel1));
            Assert.Equal(0.004f * rawUShort(0x1174), controller.ReadResonanceFrequency(EChannel.Channel0));
            Assert.Equal(0.004f * rawUShort(0x117A), controller.ReadResonanceFrequency(EChannel.Channel1));
            Assert.Equal(0.01f * rawUShort(0x1176), controller.ReadQFactor(EChannel.Channel0));
            Assert.Equal(0.01f * rawUShort(0x117C), controller.ReadQFactor(EChannel.Channel1));
            // The header values lie inside the ranges the input system widget accepts.
            Assert.InRange(controller.ReadNominalT75Transition(), 0.5f, 3.05f);
            Assert.InRange(controller.ReadXprSam(EChannel.Channel1), 0.5f, 3.05f);
        }
    }
}
