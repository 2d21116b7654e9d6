using System.Linq;
using System.Text;
using GeneralModuleCore.Dtos;
using GeneralModuleCore.Services;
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

            Assert.True(facade.Connect(3));
            facade.WriteInputSignalAngle(EAxis.Y, 2.5f);

            Assert.Equal(2.5f, facade.ReadInputSignalAngle(EAxis.Y));
        }

        [Fact]
        public void ControllerConnectedAsThePlatformDoesReportsItsMirrorAndProperties()
        {
            var controller = ConnectedController();

            controller.AssignProducts();
            var mirror = Assert.Single(controller.ProductTypesList);

            Assert.Equal(new ProductProperties(new ProductType("MR-15-30"), "PPPP1234"), mirror);
            Assert.Equal(new[] {"MR-E-2", "DVLP1234"}, controller.GetElectronicProperties().Take(2).Select(property => property.Property));
            Assert.Equal(new[] {"MR-15-30", "PPPP1234"}, controller.GetProductProperties(mirror).Take(2).Select(property => property.Property));
        }

        [Fact]
        public void BoardEepromBytesWrittenReadBackAndLeaveTheMirrorEepromAlone()
        {
            var controller = ConnectedController();

            controller.SetBoardEepromBytes(120, new byte[] {1, 2, 3, 4, 5, 6, 7, 8});

            Assert.Equal(new byte[] {1, 2, 3, 4, 5, 6, 7, 8}, controller.GetBoardEepromBytes(120, 8));
            Assert.Equal(new byte[8], controller.GetMirrorEepromBytes(120, 8));
        }

        [Fact]
        public void FreshMirrorEepromReadRowByRowHasValidCrcsAndWrittenBytesReadBack()
        {
            var controller = ConnectedController();
            var crc = new CrcCcittManager();

            // Read as the mirror EEPROM widget does: 128 rows of 8 bytes, the layout of MrE2Module's
            // EepromStructure (version CRC, versions, data CRC high byte first, data, 10 reserved).
            var eeprom = Enumerable.Range(0, 128).SelectMany(row => controller.GetMirrorEepromBytes(row * 8, 8)).ToArray();
            controller.SetMirrorEepromBytes(1016, new byte[] {9, 8, 7, 6, 5, 4, 3, 2});

            Assert.Equal(1024, eeprom.Length);
            Assert.Equal(crc.CrcCcitt8Bit(new[] {eeprom[1], eeprom[2]}), eeprom[0]);
            Assert.Equal(crc.CrcCcitt16Bit(eeprom[5..1014]), (ushort) (eeprom[3] << 8 | eeprom[4]));
            Assert.Equal("PPPP1234", Encoding.UTF8.GetString(eeprom, 6, 8));
            Assert.Equal(new byte[] {9, 8, 7, 6, 5, 4, 3, 2}, controller.GetMirrorEepromBytes(1016, 8));
        }

        [Fact]
        public void ProductFollowsTheSerialInTheMirrorEepromAndABlankSerialMeansNoMirror()
        {
            MrE2ModuleSdkConstants.IsDevelopment = true;
            // Built with a port, the controller probes the board for its mirror at once.
            var controller = new MrE2ForMr15Dash30DeviceController(MrE2(), new ComPort(3));
            Assert.Equal("PPPP1234", Assert.Single(controller.ProductTypesList).SerialNumber);

            controller.Connect(new ComPort(3));
            controller.SetMirrorEepromBytes(6, Encoding.UTF8.GetBytes("MR000042"));
            controller.AssignProducts();
            Assert.Equal("MR000042", Assert.Single(controller.ProductTypesList).SerialNumber);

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
