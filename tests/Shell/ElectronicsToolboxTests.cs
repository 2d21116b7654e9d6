using EvmeVo.Services;
using LorsaLix.Dtos;
using OptoProduct.Services;
using OptoProduct.Tests.Platform;
using OptoProduct.Tests.XprModule;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// The electronics toolbox of the main window, through its executor: add an electronic with the
    /// add-electronics dialog, select it, remove it.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class ElectronicsToolboxTests
    {
        [Fact]
        public void TheElectronicChosenInTheDialogIsConnectedListedAndSelectedWithItsProducts()
        {
            var shell = new ShellStart();

            var electronic = shell.AddXprDriver();

            Assert.Equal(new ElectronicProperties(XprDriverModuleStart.XprDriver, "ABCD4567"), electronic.Properties);
            Assert.True(shell.Platform.GetController(electronic).IsConnected());
            var item = Assert.Single(shell.ElectronicsState.List);
            Assert.Equal(electronic, item.Electronic);
            var product = Assert.Single(shell.Store.GetState().ToolboxState.Products.List);
            Assert.Equal(new ProductProperties(new ProductType("XPR-Actuator (XPR-Driver)"), "XPRA1234"), product.Properties);
            // The add-electronics dialog must not leave the shadow window open.
            Assert.False(shell.Store.GetState().IsShadowWindowOpen);
        }

        [Fact]
        public void RemovingTheElectronicDisconnectsItAndTheExitCleanUpThenPassesOverIt()
        {
            var shell = new ShellStart();
            var electronic = shell.AddXprDriver();
            var controller = shell.Platform.GetController(electronic);

            // The electronic is removed before the exit clean-up. The clean-up must then pass over
            // it rather than touch it again.
            shell.Electronics.Remove(electronic);
            new ExitCleanUpManager().CleanUpDevices();

            Assert.False(controller.IsConnected());
            Assert.Empty(shell.ElectronicsState.List);
            Assert.Null(shell.ElectronicsState.Selected);
            Assert.Empty(shell.Store.GetState().ToolboxState.Products.List);
            Assert.Empty(shell.Platform.Container.Resolve<IProductManager>().GetAllElectronics());
            // Exactly one added and one removed event: the clean-up adds no polling event.
            Assert.Equal(new[] {"added ABCD4567", "removed ABCD4567"}, shell.Platform.PollingEvents);
        }

        [Fact]
        public void TheConnectedXprDriverHasNoPropertiesOnceItIsGone()
        {
            var start = new XprDriverModuleStart();
            var electronic = start.Connect();

            start.ElectronicsManager.Disconnect(electronic);
            // Once disconnected, the electronic has no properties left; the result is null rather
            // than a throw.
            Assert.Null(start.ElectronicsManager.GetProperties(electronic.Id, XprDriverModuleStart.XprDriver));
        }
    }
}
