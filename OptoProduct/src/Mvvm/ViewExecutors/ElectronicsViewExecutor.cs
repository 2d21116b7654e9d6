using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.Services;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The electronics toolbox: adds electronics through the add-electronics dialog, selects one
    /// (its products then show in the products toolbox), removes, reconnects and renames it.
    /// </summary>
    public class ElectronicsViewExecutor : AbstractRenameViewExecutor<IElectronicsSelector, ElectronicsState, ReduxState>, IElectronicsViewExecutor
    {
        [Dependency]
        public IElectronicsManager ElectronicsManager { private get; set; }

        [Dependency]
        public IProductManager ProductManager { private get; set; }

        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.ToolboxState.Electronics;
        }

        /// <summary>
        /// Opens the dialog on the electronics found on the serial ports, and again on a fresh search
        /// each time the user refreshes; connects what the user chose and selects it.
        /// </summary>
        public void AddElectronics()
        {
            OpenDialog(() =>
            {
                var dialog = ContextResolver.Resolve<AddElectronicsDialogViewModel>();
                ElectronicSelectionResult result;
                do
                {
                    dialog.RefreshPressed = false;
                    dialog.DeviceDetails = ElectronicsManager.GetAvailablePorts();
                    dialog.DevicesFound = !dialog.DeviceDetails.IsEmpty;
                    result = DialogService.OpenDialogFromTemplate<ElectronicSelectionResult>(dialog);
                } while (dialog.RefreshPressed);

                var electronic = Connect(result);
                if (electronic != null)
                {
                    Dispatch(new AddElectronicAction(electronic));
                    Select(electronic);
                }
            }, new ToggleShadowWindowAction());
        }

        /// <summary>
        /// Null when the dialog was closed without a choice or the electronic did not connect. The
        /// devices of a setup are connected first, each an electronic of its own, since the setup
        /// takes over their controllers.
        /// </summary>
        private ElectronicItemState Connect(ElectronicSelectionResult result)
        {
            if (result?.ComPortDevice != null)
            {
                return ElectronicsManager.Connect(result.ComPortDevice);
            }

            if (result?.EthernetDevice != null)
            {
                return ElectronicsManager.Connect(result.EthernetDevice);
            }

            if (result?.Setup == null)
            {
                return null;
            }

            var devices = result.Setup.ComDevices.Select(device => ElectronicsManager.Connect(device))
                .Concat(result.Setup.EthernetDevices.Select(device => ElectronicsManager.Connect(device)))
                .ToList();
            devices.ForEach(device => Dispatch(new AddElectronicAction(device)));
            return ElectronicsManager.Connect(result.Setup, devices.Select(device => device.Id).ToList());
        }

        /// <summary>
        /// A setup holds no products of its own.
        /// </summary>
        public void Select(ElectronicItemState electronic)
        {
            var products = electronic == null ? null : ProductManager.GetProducts(electronic);
            Dispatch(new SelectElectronicAction(electronic, (products ?? new List<ProductItemState>()).ToImmutableList()));
        }

        /// <summary>
        /// Disconnects the electronic and drops it from the toolbox; nothing happens when none is
        /// selected.
        /// </summary>
        public void Remove(ElectronicItemState electronic)
        {
            if (electronic == null)
            {
                return;
            }

            ElectronicsManager.Disconnect(electronic);
            Dispatch(new RemoveElectronicAction(electronic));
        }

        /// <summary>
        /// Brings back a lost electronic: once it answers again, its polling restarts, and the next
        /// poll shows its state. A setup has no port of its own, and is not polled.
        /// </summary>
        public void Reconnect(ElectronicItemState electronic)
        {
            if (electronic != null && !electronic.IsSetup)
            {
                ElectronicsManager.Reconnect(electronic);
            }
        }

        public void Rename(ElectronicItemState electronic)
        {
            RenameSelectedItem(electronic, electronic?.Id.Name, Localization.Electronic,
                name => new RenameElectronicAction(electronic, name));
        }
    }
}
