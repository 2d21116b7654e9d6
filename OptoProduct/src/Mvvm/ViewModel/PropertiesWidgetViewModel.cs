/*
 * Shows a list of name/value properties and an image for a widget. When the widget is created or
 * reopened, it asks the view executor module to load properties for its electronic and product
 * type. The resulting model arrives in OnViewExecutorChange, which copies both values into
 * bindable properties.
 */
using EvmeVo.Dtos;
using System.Collections.Generic;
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
	public class PropertiesWidgetViewModel : AbstractPlatformWidgetViewModel<IPropertiesWidgetViewExecutor, PropertiesWidgetModel, PropertiesWidgetViewModel>
	{
        public override void OnViewExecutorChange(PropertiesWidgetModel model)
        {
            if (model is null)
            {
                return;
            }
            this.Properties = model.Properties;
            // An explicit notification follows the assignment, so bindings re-read Properties even
            // when the setter raised none, for example when the same list instance comes back.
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

        public override void PostCreatingWidget()
        {
            // Created and reopened widgets load the same way, both keyed on ElectronicType and
            // ProductType from the base class.
            ViewExecutorModule.LoadProperties(this.ElectronicType, this.ProductType);
        }

        public override void PostReopenWidget()
        {
            ViewExecutorModule.LoadProperties(this.ElectronicType, this.ProductType);
        }
    }
}
