/*
 * Loads the platform headless, swaps in an empty serial port list and one searcher that returns a
 * fixed camera, then runs the executor's search between an unfinished and a finished mark. The
 * model must end with exactly that camera and the finished flag set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Tests.Platform;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Shell
{
    /// <summary>
    /// What the add-electronics dialog offers: the network devices that its executor searches into
    /// its model through the store.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class AddElectronicsDialogTests
    {
        private static readonly EthernetDeviceDetailDto Camera = new EthernetDeviceDetailDto(new IpAddressPortPair("127.0.0.1", 3956),
            new ElectronicItemState("Camera", new ElectronicProperties(new ElectronicType("GenICamCamera"), "CAM0001")));

        [Fact]
        public async Task TheExecutorSearchesTheNetworkIntoTheModel()
        {
            var container = PlatformStart.Load();
            // Registered after the load and before the executor is resolved, so the executor gets
            // these in place of the platform's own port manager and searchers.
            container.RegisterInstance<IComportManager>(new ListedComportManager());
            container.RegisterInstance(new IEthernetDeviceSearcher[] {new CameraSearcher()});
            var executor = container.Resolve<IAddElectronicsDialogViewExecutor>();

            executor.SearchFinished(false);
            Assert.False(executor.Model.IsSearchFinished);
            await executor.SearchEthernetDevices();
            executor.SearchFinished(true);

            // The searcher hands back this same Camera instance, so each element compares equal to
            // itself.
            Assert.Equal(new[] {Camera}, executor.Model.EthernetDevices);
            Assert.True(executor.Model.IsSearchFinished);
        }

        /// <summary>
        /// The network as a searcher would find it: one camera on this machine.
        /// </summary>
        private class CameraSearcher : IEthernetDeviceSearcher
        {
            public Task<List<EthernetDeviceDetailDto>> SearchDevices()
            {
                return Task.FromResult(new List<EthernetDeviceDetailDto> {Camera});
            }
        }
    }
}
