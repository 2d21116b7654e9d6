/*
 * Starts the platform through MrE2ModuleStart and connects the development MR-E-2 the way the
 * program loads its module. It then checks the loaded module, the controller, the product and the
 * systems offered.
 */
using EvmeVo.Holders;
using EvmeVo.KnowledgeBase;
using EvmeVo.Services;
using LorsaLix.Dtos;
using MrE2Module.Device;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.MrE2Module
{
    /// <summary>
    /// The MR-E-2 module as the program loads it from Modules/MR-E-2/: connect the development
    /// MR-E-2.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class MrE2ConnectionTests
    {
        [Fact]
        public void ConnectingTheMrE2HoldsItsMirrorAndOffersItsBoardEeprom()
        {
            var start = new MrE2ModuleStart();

            var electronic = start.Connect();

            Assert.Contains("MR-E-2", EvmeVoConstants.LoadedModules);
            Assert.Equal(new ElectronicProperties(MrE2ModuleStart.MrE2, "DVLP1234"), electronic.Properties);
            var controller = start.GetController(electronic);
            // The controller implements the interceptor interface but is some type other than
            // MrE2ForMr15Dash30InterceptorController.
            Assert.IsAssignableFrom<IMrE2ForMr15Dash30InterceptorController>(controller);
            Assert.IsNotType<MrE2ForMr15Dash30InterceptorController>(controller);
            Assert.True(controller.IsConnected());
            var product = Assert.Single(start.Container.Resolve<IProductManager>().GetProducts(electronic));
            Assert.Equal(new ProductProperties(new ProductType("MR-15-30"), "PPPP1234"), product.Properties);
            // 0x0D must be among the systems the portfolio holder offers for the MR-E-2 type.
            Assert.Contains(0x0D, start.Container.Resolve<IPortfolioConfigurationHolder>().GetAvailableSystems(MrE2ModuleStart.MrE2));
        }

    }
}
