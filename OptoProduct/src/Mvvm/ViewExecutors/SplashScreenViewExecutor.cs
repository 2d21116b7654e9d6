/*
 * Splash screen executor: its part of the state is the shadow-window flag, and its one command
 * dispatches the action that toggles that flag.
 */
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The splash screen, shown while the platform starts.
    /// </summary>
    public class SplashScreenViewExecutor : AbstractViewExecutor<ISplashScreenSelector, SplashScreenModel, ReduxState>, ISplashScreenViewExecutor
    {
        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.IsShadowWindowOpen;
        }

        public void ToggleShadow()
        {
            // MainWindow shows its shadow overlay while the store's IsShadowWindowOpen is true.
            Dispatch(new ToggleShadowWindowAction());
        }
    }
}
