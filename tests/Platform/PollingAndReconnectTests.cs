using System.Collections.Generic;
using System.Linq;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GeneralModuleCore.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    [Collection(PlatformCollection.Name)]
    public class PollingAndReconnectTests
    {
        private readonly List<string> _pollingEvents = new List<string>();

        private UnityContainer StartAndListenToPolling()
        {
            var container = PlatformStart.Load();
            container.RegisterInstance<IComportManager>(new ListedComportManager());
            var connectionManager = container.Resolve<IConnectionManager>();
            connectionManager.PortAdded += electronic => _pollingEvents.Add("added " + electronic.Id.Name);
            connectionManager.PortRemoved += electronic => _pollingEvents.Add("removed " + electronic.Id.Name);
            return container;
        }

        [Fact]
        public void AModulePausesAndRestartsThePollingOfAnElectronic()
        {
            var container = StartAndListenToPolling();
            var electronic = new ElectronicItemState("DVLP1234", new ElectronicProperties(new ElectronicType("MR-E-2"), "DVLP1234"));
            container.Resolve<IProductManager>().AddProductsInHolder(electronic, new List<ProductProperties>());
            var pollingPauseManager = container.Resolve<ModuleContextDto>(TestModuleRegistrar.ModuleId)
                .Context.Resolve<IPollingPauseManager>();

            pollingPauseManager.PausePolling(electronic.Id.Copy());
            pollingPauseManager.RestartPolling(electronic.Id.Copy());

            Assert.Equal(new[] {"removed DVLP1234", "added DVLP1234"}, _pollingEvents);
        }

        [Fact]
        public void PausingAnElectronicThatIsNotHeldRaisesNothing()
        {
            var container = StartAndListenToPolling();

            container.Resolve<IPollingPauseManager>().PausePolling(new EntityId(4711, "DVLP1234"));
            container.Resolve<IPollingPauseManager>().RestartPolling(new EntityId(4711, "DVLP1234"));

            Assert.Empty(_pollingEvents);
        }

        [Fact]
        public void DisconnectStopsPollingAndFreesThePortAndReconnectRestartsPolling()
        {
            var container = StartAndListenToPolling();
            var electronicsManager = container.Resolve<IElectronicsManager>();
            var connectedInterfaces = container.Resolve<IConnectedInterfacesManager>();
            var moduleResolver = (TestDeviceControllerResolver) container.Resolve<IPlatformContextResolver>()
                .Resolve<IDeviceControllerResolver>(new ElectronicType(TestModuleRegistrar.ModuleId));

            var electronic = electronicsManager.Connect(electronicsManager.GetAvailablePorts().Single(device => device.ElectronicItem.Id.Name == "ICCC1234"));
            var controller = moduleResolver.Controllers[electronic.Id];

            Assert.Equal("COM4", controller.Port.Name);
            Assert.Equal(new IDevicePort[] {new ComPort(4)}, connectedInterfaces.GetAllConnectedComPorts());
            Assert.Equal("LENS0001", container.Resolve<IProductManager>().GetProducts(electronic).Single().Id.Name);

            Assert.True(electronicsManager.Reconnect(electronic));
            electronicsManager.Disconnect(electronic);

            Assert.Equal(1, controller.ReconnectCount);
            Assert.False(controller.IsConnected());
            Assert.Empty(moduleResolver.Controllers);
            Assert.Empty(connectedInterfaces.GetAllConnectedComPorts());
            Assert.Equal(new[] {"added ICCC1234", "added ICCC1234", "removed ICCC1234"}, _pollingEvents);
        }
    }
}
