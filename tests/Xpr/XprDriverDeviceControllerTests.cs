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
