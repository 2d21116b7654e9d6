/*
 * Builds MR-E-2 SDK controllers directly. Each test sets the static IsDevelopment flag itself
 * before creating a controller, so the controller connects to the dummy transporter instead of a
 * port.
 */
using System.Text;
using GeneralModuleCore.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device;
using MrE2ModuleSdk.Utils;
using Xunit;

namespace OptoProduct.Tests.MrE2
{
    /// <summary>
    /// The MR-E-2 SDK in development mode, on the dummy transporter its controller picks, called in
    /// the order the platform and the MR-E-2 widgets call it.
    /// </summary>
    public class MrE2DevelopmentModeTests
    {
        [Fact]
        public void ComFacadeConnectedByPortNumberKeepsAWrittenValue()
        {
            MrE2ModuleSdkConstants.IsDevelopment = true;
            var facade = new MrE2ForMr15Dash30SdkComDeviceController();

            // Connect takes a bare port number here, and the value written for Y reads back
            // unchanged.
            Assert.True(facade.Connect(3));
            facade.WriteInputSignalAngle(EAxis.Y, 2.5f);

            Assert.Equal(2.5f, facade.ReadInputSignalAngle(EAxis.Y));
        }

        [Fact]
        public void ProductFollowsTheSerialInTheMirrorEepromAndABlankSerialMeansNoMirror()
        {
            var controller = ConnectedController();
            // Writes eight bytes at offset 6 of the mirror EEPROM. AssignProducts then reads them
            // again to build the product list.
            controller.SetMirrorEepromBytes(6, Encoding.UTF8.GetBytes("MR000042"));
            controller.AssignProducts();
            Assert.Equal("MR000042", Assert.Single(controller.ProductTypesList).SerialNumber);

            // Eight zero bytes count as a blank serial, so no mirror product is assigned.
            controller.SetMirrorEepromBytes(6, new byte[8]);
            controller.AssignProducts();
            Assert.Empty(controller.ProductTypesList);
        }

        private static ElectronicProperties MrE2()
        {
            return new ElectronicProperties(new ElectronicType("MR-E-2"), "DVLP1234");
        }

        private static MrE2ForMr15Dash30DeviceController ConnectedController()
        {
            MrE2ModuleSdkConstants.IsDevelopment = true;
            var controller = new MrE2ForMr15Dash30DeviceController(MrE2(), null);
            Assert.True(controller.Connect(new ComPort(3)));
            return controller;
        }
    }
}
