using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using EvmeVo;
using EvmeVo.Dtos;
using EvmeVo.Services;
using FoVSetup.Holders;
using FoVSetup.Module;
using GenICamModuleSdk.Device;
using LorsaLix.Dtos;
using OptoProduct.Tests.Platform;
using Unity;

namespace OptoProduct.Tests.FoVSetup
{
    /// <summary>
    /// The program started headless with the modules of the setup's electronics and the FoV setup
    /// module in Modules/FoVSetup/. The setups are searched over the development electronics of
    /// the serial search and the camera of the GenICam search (the simulated camera on this
    /// machine), and one is connected as the add-electronics dialog connects it: its electronics
    /// first, then the setup. The end disconnects them all, since the camera takes one holder at a
    /// time.
    /// </summary>
    internal class FoVSetupModuleStart : IDisposable
    {
        public static readonly ElectronicType FoVSetupType = new ElectronicType("FoVSetup");

        private readonly List<ElectronicItemState> _electronics = new List<ElectronicItemState>();

        public FoVSetupModuleStart()
        {
            Container = PlatformStart.Load();
            Container.RegisterInstance<IComportManager>(new ListedComportManager());
            ElectronicsManager = Container.Resolve<IElectronicsManager>();
        }

        public UnityContainer Container { get; }

        public IElectronicsManager ElectronicsManager { get; }

        public UnityContainer ModuleContainer => Container.Resolve<ModuleContextDto>(FoVSetupType.Type).Context;

        public ElectronicItemState Setup { get; private set; }

        public ImmutableList<SetupDetailDto> SearchSetups()
        {
            var camera = Container.Resolve<IEthernetDeviceSearcher>(nameof(GenICamEthernetDeviceSearcher)).SearchDevices().Result;
            return ElectronicsManager.GetAvailableSetups(ElectronicsManager.GetAvailablePorts().ToList(), camera).Result;
        }

        /// <summary>
        /// The setup's controller, as the setup's widgets get it.
        /// </summary>
        public IFovSetupController Connect(SetupDetailDto setup)
        {
            _electronics.AddRange(setup.ComDevices.Select(ElectronicsManager.Connect)
                .Concat(setup.EthernetDevices.Select(ElectronicsManager.Connect)));
            Setup = ElectronicsManager.Connect(setup, _electronics.Select(electronic => electronic.Id).ToList());
            return ModuleContainer.Resolve<IFovSetupControllerHolder>().GetController(Setup.Id);
        }

        public IFovSetupController ConnectFirstSetup()
        {
            return Connect(SearchSetups().First(setup => Equals(setup.ElectronicItem.Properties.Type, FoVSetupType)));
        }

        public void Dispose()
        {
            if (Setup != null)
            {
                ElectronicsManager.Disconnect(Setup);
            }

            _electronics.ForEach(ElectronicsManager.Disconnect);
        }
    }
}
