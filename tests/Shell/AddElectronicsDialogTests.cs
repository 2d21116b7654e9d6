using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using EvmeVo.KnowledgeBase;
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
    /// What the add-electronics dialog offers: the serial devices its opener hands it, and the
    /// network devices and setups that its executor searches into its model through the store.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class AddElectronicsDialogTests
    {
        private static readonly EthernetDeviceDetailDto Camera = new EthernetDeviceDetailDto(new IpAddressPortPair("127.0.0.1", 3956),
            new ElectronicItemState("Camera", new ElectronicProperties(new ElectronicType("GenICamCamera"), "CAM0001")));

        [Fact]
        public async Task TheExecutorSearchesTheNetworkThenTheSetupsOfWhatWasFoundIntoTheModel()
        {
            var container = PlatformStart.Load();
            container.RegisterInstance<IComportManager>(new ListedComportManager());
            container.RegisterInstance(new IEthernetDeviceSearcher[] {new CameraSearcher()});
            EvmeVoConstants.LoadedModules.AddRange(new[] {"MR-E-2", "Gardasoft-Driver", "GenICamCamera", "FoVSetup"});
            var executor = container.Resolve<IAddElectronicsDialogViewExecutor>();

            executor.SearchFinished(false);
            Assert.False(executor.Model.IsSearchFinished);
            await executor.SearchEthernetDevices();
            await executor.SearchSetups(container.Resolve<IElectronicsManager>().GetAvailablePorts());
            executor.SearchFinished(true);

            Assert.Equal(new[] {Camera}, executor.Model.EthernetDevices);
            Assert.Equal(new[] {"FoVSetup1,CAM0001,GARD1234,DVLP1234", "FoVSetup2,CAM0001,GARD5678,DVLP1234"},
                executor.Model.Setups.Select(setup => setup.ElectronicItem.Properties.SerialNumber).OrderBy(serial => serial));
            Assert.True(executor.Model.IsSearchFinished);
        }

        [Fact]
        public void InDevelopmentModeAListedFtdiPortIsOfferedAsTheGardasoftUnitAlone()
        {
            var container = PlatformStart.Load();
            container.RegisterInstance<IComportManager>(new ListedComportManager(new ComPort(5, "0403", EvmeVoConstants.FtdiPid)));
            EvmeVoConstants.LoadedModules.Add("Gardasoft-Driver");

            var device = Assert.Single(container.Resolve<IElectronicsManager>().GetAvailablePorts());

            Assert.Equal("COM5", device.Port.Name);
            Assert.Equal(new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), "SNAB75369"), device.ElectronicItem.Properties);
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
