/*
 * Selector contract that reads the electronics state from the shell's state.
 */
using GeneralModuleUi.Redux;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public interface IElectronicsSelector : ISelector<ElectronicsState, ReduxState>
    {
    }
}
