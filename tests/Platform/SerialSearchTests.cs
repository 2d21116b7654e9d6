using System.Linq;
using EvmeVo.Device.Gardasoft;
using EvmeVo.Device.Zendalin;
using EvmeVo.KnowledgeBase;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The search of IElectronicsManager on the ports the registry would list, in development mode:
    /// the real interceptors and initialization controllers over the dummy transporters.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class SerialSearchTests
    {
        /// <summary>
        /// COM3 with vendor id "0483" and the Zendalin product id. The Zendalin interceptor claims
        /// this port and the Gardasoft one does not.
        /// </summary>
        private static readonly ComPort ZendalinPort = new ComPort(3, "0483", EvmeVoConstants.ZendalinPid);

        /// <summary>
        /// Each call loads a fresh platform. The listed ports replace the ones the registry would
        /// give.
        /// </summary>
        private static IElectronicsManager StartWithPorts(params ComPort[] ports)
        {
            var container = PlatformStart.Load();
            container.RegisterInstance<IComportManager>(new ListedComportManager(ports));
            return container.Resolve<IElectronicsManager>();
        }

        [Fact]
        public void TheSearchIdentifiesTheBoardOnAZendalinPort()
        {
            var electronicsManager = StartWithPorts(ZendalinPort);
            // LoadedModules is read when the search runs, so adding the module after resolving the
            // manager still counts.
            EvmeVoConstants.LoadedModules.Add("MR-E-2");

            var device = Assert.Single(electronicsManager.GetAvailablePorts());

            Assert.Equal("COM3", device.Port.Name);
            Assert.Equal(new ElectronicType("MR-E-2"), device.ElectronicItem.Properties.Type);
            // A development serial number is four capitals and four digits. The electronic's id is
            // named after it.
            Assert.Matches("^[A-Z]{4}[0-9]{4}$", device.ElectronicItem.Properties.SerialNumber);
            Assert.Equal(device.ElectronicItem.Properties.SerialNumber, device.ElectronicItem.Id.Name);
        }

        [Fact]
        public void AnEmptySearchGivesTheDevelopmentElectronicsOfTheLoadedModules()
        {
            // With no ports, the search gives the development electronics of the loaded modules,
            // in this order and on these ports.
            var electronicsManager = StartWithPorts();
            EvmeVoConstants.LoadedModules.Add("Gardasoft-Driver");

            var devices = electronicsManager.GetAvailablePorts();

            Assert.Equal(new[] {"DVLP1234", "GARD1234", "GARD5678", "ABCD4567"}, devices.Select(device => device.ElectronicItem.Id.Name));
            Assert.Equal(new[] {"COM3", "COM5", "COM6", "COM7"}, devices.Select(device => device.Port.Name));
        }

        [Fact]
        public void AnElectronicWithoutLoadedModuleIsNotOffered()
        {
            var electronicsManager = StartWithPorts(ZendalinPort);
            // RemoveAll is used because Add in other tests can leave the id in the list more than
            // once.
            EvmeVoConstants.LoadedModules.RemoveAll(id => id == "MR-E-2");

            Assert.Empty(electronicsManager.GetAvailablePorts());
        }

        [Fact]
        public void APortNoInterceptorClaimsIsSkipped()
        {
            // Nothing claims COM8 (vendor "1234", product "BEEF"), so it is dropped and COM3 is
            // still found.
            var electronicsManager = StartWithPorts(new ComPort(8, "1234", "BEEF"), ZendalinPort);
            EvmeVoConstants.LoadedModules.Add("MR-E-2");

            Assert.Equal(new[] {"COM3"}, electronicsManager.GetAvailablePorts().Select(device => device.Port.Name));
        }

        [Fact]
        public void TheGardasoftInterceptorProbesOnlyFtdiAndCp2102Ports()
        {
            // Picks the Gardasoft controller out of every interceptor initialization controller
            // the platform resolves.
            var gardasoft = PlatformStart.Load().Resolve<IPlatformContextResolver>()
                .ResolveAll<IInterceptorInitializationController>()
                .Single(controller => controller is InterceptorInitializationGardasoftController);
            var ftdiPort = new ComPort(5, "0403", EvmeVoConstants.FtdiPid);

            Assert.False(gardasoft.IsSupportedController(ZendalinPort));
            Assert.True(gardasoft.IsSupportedController(new ComPort(6, "10C4", EvmeVoConstants.CP2102Pid)));
            // Connecting fills ElectronicsType with the serial number given by the development
            // transporter.
            Assert.True(gardasoft.Connect(ftdiPort));
            Assert.Equal(new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), "SNAB75369"), gardasoft.ElectronicsType);
        }

        [Fact]
        public void ABoardWithoutSerialNumberIsNamedAfterItsPort()
        {
            var container = PlatformStart.Load();
            // Eight NUL characters count as no serial number. The id falls back to the port name
            // and the serial to "NoSerialNumber".
            container.RegisterInstance<IInitializationZendalinTransporter>(new ScriptedZendalinTransporter(14099700, "\0\0\0\0\0\0\0\0"));

            var device = container.Resolve<IElectronicsManager>().TryToConnect(ZendalinPort);

            Assert.Equal("COM3", device.ElectronicItem.Id.Name);
            Assert.Equal(new ElectronicProperties(new ElectronicType("XPR-Driver"), "NoSerialNumber"), device.ElectronicItem.Properties);
        }

        [Fact]
        public void ABoardWithUnknownFirmwareIsNotIdentifiedAndItsPortIsClosed()
        {
            var container = PlatformStart.Load();
            var transporter = new ScriptedZendalinTransporter(4711, "QHBA4821");
            container.RegisterInstance<IInitializationZendalinTransporter>(transporter);

            // An unknown firmware id fails the connect and closes the port again. TryToConnect
            // then gives null and leaves the port closed too.
            Assert.False(container.Resolve<IInitializationZendalinDeviceController>().Connect(ZendalinPort));
            Assert.False(transporter.Connected);
            Assert.Null(container.Resolve<IElectronicsManager>().TryToConnect(ZendalinPort));
            Assert.False(transporter.Connected);
        }
    }
}
