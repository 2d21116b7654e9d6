/*
 * The splash screen's executor, whose one command toggles the main window's shadow.
 */
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.Models;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface ISplashScreenViewExecutor : IViewExecutor<SplashScreenModel>
    {
        void ToggleShadow();
    }
}
