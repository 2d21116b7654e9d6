using EvmeVo.Dtos;
using System.Collections.Generic;
using GeneralModuleUi.Mvvm.Module.View;
using GeneralModuleUi.Mvvm.Module.View.DynamicWidget;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Services;
using OptoProduct.Mvvm.ViewExecutors;
using Prism.Commands;
using OptoProduct.Core.Services;
using OptoProduct.Mvvm.Models;
using OptoProduct.Redux.State;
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
	/// Shows a device's property pairs and its image, loaded by the executor module for this
	/// widget's electronic and product type.
	/// </summary>
	public class PropertiesWidgetViewModel : AbstractPlatformWidgetViewModel<IPropertiesWidgetViewExecutor, PropertiesWidgetModel, PropertiesWidgetViewModel>
	{
        public override void OnViewExecutorChange(PropertiesWidgetModel model)
        {
            if (model is null)
            {
                return;
            }
            this.Properties = model.Properties;
            // Raised explicitly as well, because SetProperty may not notify when the same list
            // instance is assigned again.
            this.RaisePropertyChanged(nameof(Properties));
            Image = model.Image;
        }

        ImmutableList<KeyValuePair<string, string>> _properties;
        public ImmutableList<KeyValuePair<string, string>> Properties
        {
            get => _properties;
            set
            {
                SetProperty(ref _properties, value);
            }
        }

        UserControl _image;

        public UserControl Image
        {
            get => _image;
            set
            {
                SetProperty(ref _image, value);
            }
        }

        /// <summary>
        /// Loads on first creation and again on reopen, so a reopened widget shows current
        /// properties instead of stale ones.
        /// </summary>
        public override void PostCreatingWidget()
        {
            ViewExecutorModule.LoadProperties(this.ElectronicType, this.ProductType);
        }

        public override void PostReopenWidget()
        {
            ViewExecutorModule.LoadProperties(this.ElectronicType, this.ProductType);
        }
    }
}
