/*
 * Backs the splash screen window with a single command that asks the view executor to toggle the
 * window's shadow.
 */
using System.Windows.Input;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Services;
using OptoProduct.Mvvm.ViewExecutors;
using Prism.Commands;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;
using System.Collections.Immutable;
using EvmeVo.Services;
using System.Windows;
using Unity;
using System.Windows.Controls;

namespace OptoProduct.Mvvm.ViewModel
{
    public class SplashScreenViewModel : AbstractWindowViewModel<ISplashScreenViewExecutor, SplashScreenModel, ReduxState>
    {
        public ICommand ToggleCommand { get; set; }

        public SplashScreenViewModel()
        {
            ToggleCommand = new DelegateCommand(() => ViewExecutor.ToggleShadow());
        }

        /// <summary>
        /// Left empty: no model state is copied into the view model, so the splash screen binds
        /// nothing that changes with it.
        /// </summary>
        protected override void OnViewExecutorChange(SplashScreenModel model)
        {
        }
    }
}
