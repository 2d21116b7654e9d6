/*
 * Gives the add-electronics dialog the dialog part of the state, the instance DialogReducer keeps.
 */
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class AddElectronicsDialogSelector : IAddElectronicsDialogSelector
    {
        public AddElectronicsDialogModel Select(ReduxState state)
        {
            return state.DialogState;
        }
    }
}
