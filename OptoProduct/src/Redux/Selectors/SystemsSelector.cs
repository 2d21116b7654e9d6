/*
 * Builds a new SystemsModel on each call from the systems state's two lists and its expanded flag.
 */
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class SystemsSelector : ISystemsSelector
    {
        public SystemsModel Select(ReduxState state)
        {
            return new SystemsModel(state.SystemsState.Systems, state.SystemsState.OtherSystems, state.SystemsState.Expanded);
        }
    }
}
