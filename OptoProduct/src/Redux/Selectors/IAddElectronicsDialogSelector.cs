/*
 * Selector contract that reads the add-electronics dialog's model from the shell's state.
 */
using GeneralModuleUi.Redux;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public interface IAddElectronicsDialogSelector : ISelector<AddElectronicsDialogModel, ReduxState>
    {
    }
}
