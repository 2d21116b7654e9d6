/*
 * Selector contract that gives the splash screen's model from the shell's state.
 */
using GeneralModuleUi.Redux;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public interface ISplashScreenSelector : ISelector<SplashScreenModel, ReduxState>
    {
    }
}
