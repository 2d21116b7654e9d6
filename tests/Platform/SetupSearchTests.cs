using System.Collections.Generic;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.KnowledgeBase;
using EvmeVo.Services;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;
using Xunit;

namespace OptoProduct.Tests.Platform
{
    [Collection(PlatformCollection.Name)]
    public class SetupSearchTests
    {
        [Fact]
        public void BothSetupSearchersRunAndNameTheirSetupsFromTheLocalization()
        {
            var container = PlatformStart.Load();
            container.RegisterInstance<IComportManager>(new ListedComportManager());
            EvmeVoConstants.LoadedModules.AddRange(new[] {"MR-E-2", "Gardasoft-Driver", "FoVSetup", "GenICamGardasoftSetup"});
            var electronicsManager = container.Resolve<IElectronicsManager>();
            var camera = new EthernetDeviceDetailDto(new IpAddressPortPair("127.0.0.1", 3956),
                new ElectronicItemState("Camera", new ElectronicProperties(new ElectronicType("GenICamCamera"), "CAM0001")));

            var setups = electronicsManager.GetAvailableSetups(electronicsManager.GetAvailablePorts().ToList(),
                new List<EthernetDeviceDetailDto> {camera}).Result;

            Assert.Equal(new[] {"Camera lens setup name (1)", "Camera lens setup name (2)", "Fov setup name (1)", "Fov setup name (2)"},
                setups.Select(setup => setup.ElectronicItem.Id.Name).OrderBy(name => name));
        }
    }
}
