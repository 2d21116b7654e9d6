/*
 * Each search action replaces one part of the dialog's model and copies the other two from the old
 * model, so the network devices, the setups and the finished flag can arrive in any order; any
 * other action hands back the same model.
 */
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.Actions;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// Keeps the results of the add-electronics dialog's search.
    /// </summary>
    public static class DialogReducer
    {
        public static AddElectronicsDialogModel Execute(AddElectronicsDialogModel state, IAction action)
        {
            switch (action)
            {
                case SearchEthernetDevicesAction search:
                    // A new search result replaces the earlier list; it is not added to it.
                    return new AddElectronicsDialogModel(search.EthernetDevices, state.Setups, state.IsSearchFinished);
                case SearchSetupsAction search:
                    return new AddElectronicsDialogModel(state.EthernetDevices, search.Setups, state.IsSearchFinished);
                case IsSearchFinishedChangedAction search:
                    return new AddElectronicsDialogModel(state.EthernetDevices, state.Setups, search.IsSearchFinished);
                default:
                    return state;
            }
        }
    }
}
