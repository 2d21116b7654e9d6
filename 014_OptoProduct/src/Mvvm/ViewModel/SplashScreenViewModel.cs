using System.Windows.Input;
using GeneralModuleUi.Mvvm.Module.View;
using GeneralModuleUi.Mvvm.Module.View.DynamicWidget;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralModuleUi.Mvvm.Module.ViewModel.System;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Mvvm.Platform.DynamicMdi;
using GeneralModuleUi.Services;
using OptoProduct.Mvvm.ViewExecutors;
using Prism.Commands;
using OptoProduct.Core.Services;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;
using OptoProduct.Redux.Store;
using System.Collections.Immutable;
using static EvmeVo.Helpers.EnumInfo;
using EvmeVo.Components.Electronics.OPS;
using EvmeVo.Fibers;
using EvmeVo.Fibers.Enums;
using EvmeVo.Fibers.FiberProcessing;
using EvmeVo.Fibers.FiberTypes;
using EvmeVo.Connections.Connections;
using EvmeVo.Connections.Connectors;
using EvmeVo.Connections.Links;
using EvmeVo.Constants;
using EvmeVo.Core;
using EvmeVo.Exceptions;
using EvmeVo.Services;
using EvmeVo.Services.Loaders;
using EvmeVo.Services.Savers;
using EvmeVo.SystemCore.Dtos;
using EvmeVo.SystemCore.Enums;
using EvmeVo.SystemCore.Systems;
using System.Windows;
using Unity;
using MaterialDesignThemes.Wpf;
using System.Windows.Controls;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// View model for the splash window; it reacts to no model changes and only exposes the shadow
    /// toggle.
    /// </summary>
    public class SplashScreenViewModel : AbstractWindowViewModel<ISplashScreenViewExecutor, SplashScreenModel, ReduxState>
    {
        public ICommand ToggleCommand { get; set; }

        public SplashScreenViewModel()
        {
            ToggleCommand = new DelegateCommand(() => ViewExecutor.ToggleShadow());
        }

        /// <summary>
        /// Intentionally empty: nothing on the splash screen binds to model state.
        /// </summary>
        protected override void OnViewExecutorChange(SplashScreenModel model)
        {
        }
    }
}
