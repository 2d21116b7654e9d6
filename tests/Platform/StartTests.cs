using System.Linq;
using CommonServiceLocator;
using EvmeVo.Device.Gardasoft;
using EvmeVo.Device.Zendalin;
using EvmeVo.Dtos;
using EvmeVo.Holders;
using EvmeVo.KnowledgeBase;
using EvmeVo.Services;
using GeneralModuleCore.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.General;
using OptoProduct.Services;
using OptoProduct.Tests.XprModule;
using OptoProductUtils.Module;
using Unity;
using XprDriver.Holders;
using XprDriver.Module;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// Loading the platform: where registrations land, the module containers, the portfolio table,
    /// and what development mode chooses.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class StartTests
    {
        [Fact]
        public void LoadRegistersThePlatformAndGivesEachModuleItsOwnContainer()
        {
            var container = PlatformStart.Load();
            var contextResolver = container.Resolve<IPlatformContextResolver>();
            // A module's context is registered in the root container under the module's type name.
            var module = container.Resolve<ModuleContextDto>(XprDriverModuleStart.XprDriver.Type);

            Assert.Contains(XprDriverModuleStart.XprDriver.Type, EvmeVoConstants.LoadedModules);
            Assert.IsType<XprDriverDeviceControllerResolver>(contextResolver.Resolve<IDeviceControllerResolver>(XprDriverModuleStart.XprDriver));
            // The controller resolver lives only in the module context, never in the root
            // container.
            Assert.False(container.IsRegistered<IDeviceControllerResolver>());
            // The holder is one instance in the module context, whether resolved directly or
            // through its IContextResolver.
            Assert.Same(module.Context.Resolve<IXprDriverDeviceControllerHolder>(),
                module.Context.Resolve<IContextResolver>().Resolve<IXprDriverDeviceControllerHolder>());
            // Polling pauses are shared: the module gets the root container's manager.
            Assert.Same(container.Resolve<IPollingPauseManager>(), module.Context.Resolve<IPollingPauseManager>());
            Assert.Equal(2, contextResolver.ResolveAll<IUpdateUtility>().Count);
        }

        [Fact]
        public void InitializeFillsThePortfolioTable()
        {
            var portfolio = PlatformStart.Load().Resolve<IPortfolioConfigurationHolder>();

            // The systems keep the table's order. 0x0D is the last one for MR-E-2.
            Assert.Equal(new long[] {1, 2, 3, 5, 0x0D}, portfolio.GetAvailableSystems(new ElectronicType("MR-E-2")));
            Assert.Equal(new long[] {1, 3}, portfolio.GetMainSystems(new ProductType("XPR-25 (XPR-Driver)")));
            Assert.Equal(new long[] {6, 7, 9, 10, 12, 14}, portfolio.GetAvailableSystems(new ProductType("MR-15-30")));
            // The table lists seven electronic types.
            Assert.Equal(7, portfolio.GetAllElectronicTypes().Count());
        }

        [Fact]
        public void ThePortfolioTableIsMissingBeforeInitializeAndEmptyForUnknownTypes()
        {
            // Loading the core without PlatformStart leaves the table unfilled, so reading it
            // throws ActivationException.
            new ApplicationCoreLoader().Load(new PlatformRegistrar(), true);
            var portfolio = ApplicationCoreLoader.IoCContainer.Resolve<IPortfolioConfigurationHolder>();

            Assert.Throws<ActivationException>(() => portfolio.GetAvailableSystems(new ElectronicType("MR-E-2")));

            portfolio = PlatformStart.Load().Resolve<IPortfolioConfigurationHolder>();

            // Once the table is filled, a type it does not list gives an empty result instead of
            // throwing.
            Assert.Empty(portfolio.GetAvailableSystems(new ElectronicType("MR-A-1")));
            Assert.Empty(portfolio.GetAvailableSystems(new ProductType("MR-15-30-X")));
        }

        /// <summary>
        /// Development mode swaps the provider and both initialization transporters for their
        /// dummies. Otherwise the real ones are used.
        /// </summary>
        [Theory]
        [InlineData(true, typeof(DummyElectronicProvider), typeof(DummyInitializationZendalinTransporter), typeof(DummyInitializationGardasoftTransporter))]
        [InlineData(false, typeof(ElectronicProvider), typeof(InitializationZendalinTransporter), typeof(InitializationGardasoftTransporter))]
        public void DevelopmentModeChoosesTheSimulatedTransportersAndProvider(bool isDevelopment, System.Type provider, System.Type zendalinTransporter, System.Type gardasoftTransporter)
        {
            var container = PlatformStart.Load(isDevelopment);

            Assert.IsType(provider, container.Resolve<IElectronicProvider>());
            Assert.IsType(zendalinTransporter, container.Resolve<IInitializationZendalinTransporter>());
            Assert.IsType(gardasoftTransporter, container.Resolve<IInitializationGardasoftTransporter>());
        }
    }
}
