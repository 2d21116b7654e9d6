/*
 * Gives the electronics part of the toolbox state, as ToolboxReducer keeps it.
 */
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class ElectronicsSelector : IElectronicsSelector
    {
        public ElectronicsState Select(ReduxState state)
        {
            return state.ToolboxState.Electronics;
        }
    }
}
