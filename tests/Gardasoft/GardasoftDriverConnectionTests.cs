using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using EvmeVo.Holders;
using EvmeVo.Services;
using GardasoftDriverModule.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Gardasoft
{
    /// <summary>
    /// The development Gardasoft-Drivers connected through IElectronicsManager, from the serial
    /// search and from the Ethernet search, with the module loaded from Modules/Gardasoft-Driver/.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class GardasoftDriverConnectionTests
    {
        private static readonly ProductProperties Lens = new ProductProperties(new ProductType("EL-16-40-TC (Gardasoft)"), "LENS1234");

        [Fact]
        public void BothGardasoftDriversOfTheSerialSearchConnectAndHoldTheirLens()
        {
            var start = new GardasoftDriverModuleStart();

            var electronics = new[] {start.Connect("GARD1234"), start.Connect("GARD5678")};

            Assert.All(electronics, electronic =>
            {
                Assert.Equal(new ElectronicProperties(GardasoftDriverModuleStart.GardasoftDriver, electronic.Id.Name), electronic.Properties);
                var controller = start.GetController(electronic);
                Assert.IsAssignableFrom<IGardasoftDriverInterceptorController>(controller);
                Assert.True(controller.IsConnected());
                Assert.Equal(Lens, Assert.Single(start.GetProducts(electronic)).Properties);
            });
            Assert.NotSame(start.GetController(electronics[0]), start.GetController(electronics[1]));
            Assert.Equal(new IDevicePort[] {new ComPort(5), new ComPort(6)},
                start.Container.Resolve<IConnectedInterfacesManager>().GetAllConnectedComPorts());
            Assert.Equal(new long[] {3, 4}, start.Container.Resolve<IPortfolioConfigurationHolder>().GetMainSystems(Lens.Type));
        }

        /// <summary>
        /// The search ports are the ones the Gardasoft search names (30310 to 30311), so the test
        /// keeps to one search. The search is pointed at this machine, where a responder answers as
        /// a Gardasoft-Driver does.
        /// </summary>
        [Fact]
        public async Task AGardasoftDriverAnsweringTheEthernetSearchConnectsOverEthernet()
        {
            var start = new GardasoftDriverModuleStart();
            AbstractEthernetDeviceSearcher.SearchAddress = IPAddress.Loopback;
            using var responder = new UdpClient();
            responder.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            responder.Client.Bind(new IPEndPoint(IPAddress.Loopback, 30311));
            var answer = Task.Run(async () =>
            {
                var search = await responder.ReceiveAsync();
                // As a device on the network, it answers a moment later: a reply that comes while
                // the search's sending socket is still open goes to that socket, not to the one
                // that listens.
                await Task.Delay(300);
                var reply = Encoding.UTF8.GetBytes("Gardasoft,Lens controller,GARD9012");
                await responder.SendAsync(reply, reply.Length, search.RemoteEndPoint);
                return Encoding.UTF8.GetString(search.Buffer);
            });
            try
            {
                var device = Assert.Single(await start.ElectronicsManager.GetAvailableEthernetDevices(),
                    found => Equals(found.ElectronicItem.Properties.Type, GardasoftDriverModuleStart.GardasoftDriver));
                var electronic = start.ElectronicsManager.Connect(device);

                Assert.Equal("Gardasoft Search\0", await answer);
                Assert.Equal(new ElectronicProperties(GardasoftDriverModuleStart.GardasoftDriver, "GARD9012"), electronic.Properties);
                var ipPair = (IpAddressPortPair) Assert.Single(start.Container.Resolve<IConnectedInterfacesManager>().GetAllConnectedIpPairs());
                Assert.Equal(("127.0.0.1", 30313), (ipPair.IpAddress, ipPair.Port));
                Assert.True(start.GetController(electronic).IsConnected());
                Assert.Equal(Lens, Assert.Single(start.GetProducts(electronic)).Properties);
            }
            finally
            {
                AbstractEthernetDeviceSearcher.SearchAddress = IPAddress.Broadcast;
            }
        }

        /// <summary>
        /// A search whose message cannot be sent (here to an IPv6 address from its IPv4 sockets)
        /// finds nothing and leaves its source port free for a socket that does not share it.
        /// </summary>
        [Fact]
        public async Task AnEthernetSearchThatCannotSendFreesItsSourcePort()
        {
            AbstractEthernetDeviceSearcher.SearchAddress = IPAddress.IPv6Loopback;
            try
            {
                Assert.Empty(await new GardasoftEthernetDeviceSearcher().SearchDevices());
            }
            finally
            {
                AbstractEthernetDeviceSearcher.SearchAddress = IPAddress.Broadcast;
            }

            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Any, 30310));
        }
    }
}
