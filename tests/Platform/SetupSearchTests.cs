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
    /// <summary>
    /// The setups of a camera and a lens on a Gardasoft-Driver. The FoV setup module's searcher
    /// runs beside it; its setups are FoVSetupTests' part.
    /// </summary>
    [Collection(PlatformCollection.Name)]
    public class SetupSearchTests
    {
        [Fact]
        public void TheCameraLensSetupSearcherOffersACameraWithEachGardasoftDriverNamedFromTheLocalization()
        {
            var container = PlatformStart.Load();
            // An empty port list leaves only the development electronics of the loaded modules.
            container.RegisterInstance<IComportManager>(new ListedComportManager());
            // The camera-and-lens searcher only runs once its module is in LoadedModules.
            EvmeVoConstants.LoadedModules.Add("GenICamGardasoftSetup");
            var electronicsManager = container.Resolve<IElectronicsManager>();
            // The camera is an Ethernet device on the loopback address, port 3956.
            var camera = new EthernetDeviceDetailDto(new IpAddressPortPair("127.0.0.1", 3956),
                new ElectronicItemState("Camera", new ElectronicProperties(new ElectronicType("GenICamCamera"), "CAM0001")));

            // Result blocks until the searchers finish.
            var setups = electronicsManager.GetAvailableSetups(electronicsManager.GetAvailablePorts().ToList(),
                new List<EthernetDeviceDetailDto> {camera}).Result;

            // There is one setup per Gardasoft-Driver, numbered from 1. Setups of other types,
            // such as the FoV ones, are filtered out.
            Assert.Equal(new[] {"Camera and lens setup (1)", "Camera and lens setup (2)"}, setups
                .Where(setup => setup.ElectronicItem.Properties.Type.Type == "GenICamGardasoftSetup")
                .Select(setup => setup.ElectronicItem.Id.Name));
        }
    }
}
