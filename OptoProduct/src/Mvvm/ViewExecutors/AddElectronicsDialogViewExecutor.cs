/*
 * Drives the add-electronics dialog by asking the electronics manager for Ethernet devices and
 * setups, dispatching the results to the store and recording whether searching has finished.
 */
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;
using EvmeVo.Dtos;
using EvmeVo.Services;
using Redux;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public class AddElectronicsDialogViewExecutor : AbstractViewExecutor<IAddElectronicsDialogSelector, AddElectronicsDialogModel, ReduxState>, IAddElectronicsDialogViewExecutor
    {
        [Dependency]
        public IElectronicsManager ElectronicsManager { private get; set; }

        /// <summary>
        /// Only DialogState is projected, wrapped in an anonymous object that compares by its
        /// property values.
        /// </summary>
        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return new { DialogState = state.DialogState };
        }

        public async Task SearchEthernetDevices()
        {
            var dtoList = await ElectronicsManager.GetAvailableEthernetDevices();
            await Dispatch(new IAction[] { new SearchEthernetDevicesAction(dtoList) });
        }

        public async Task SearchSetups(System.Collections.Immutable.ImmutableList<DeviceDetailDto> comportDevices)
        {
            // This uses the Ethernet devices already in Model, so devices found by
            // SearchEthernetDevices are included only after they have reached the model.
            var dtoList = await ElectronicsManager.GetAvailableSetups(comportDevices.ToList(), Model.EthernetDevices.ToList());
            await Dispatch(new IAction[] { new SearchSetupsAction(dtoList) });
        }

        public void SearchFinished(bool finished)
        {
            // Unlike the search methods, this method does not await the result of Dispatch.
            Dispatch(new IsSearchFinishedChangedAction(finished));
        }
    }
}
