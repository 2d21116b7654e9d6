/*
 * Selector contract that gives the systems toolbox's model from the shell's state.
 */
using GeneralModuleUi.Redux;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public interface ISystemsSelector : ISelector<SystemsModel, ReduxState>
    {
    }
}
