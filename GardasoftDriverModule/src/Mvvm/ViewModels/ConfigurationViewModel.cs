/*
 * View model of the configuration widget. Its two commands pass on to the executor's save and
 * clear actions. The configuration list bound by the view changes only through
 * OnViewExecutorChange, when the executor delivers a model.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Input;
using GardasoftDriverModule.Mvvm.Models;
using GardasoftDriverModule.Mvvm.ViewExecutors;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using Prism.Commands;

namespace GardasoftDriverModule.Mvvm.ViewModels
{
    public class ConfigurationViewModel :
        AbstractWidgetViewModel<IConfigurationViewExecutor, ConfigurationModel, ConfigurationViewModel>
    {
        private ImmutableList<KeyValuePair<string, string>> _configurationList;

        public ConfigurationViewModel()
        {
            // The executor's task is not awaited, so the command returns as soon as the call has
            // started.
            SaveConfigurationCommand = new DelegateCommand(() => ViewExecutorModule.SaveConfigurationToMemory());
            ClearConfigurationCommand = new DelegateCommand(() => ViewExecutorModule.ClearConfiguration());
        }

        public ICommand SaveConfigurationCommand { get; }

        public ICommand ClearConfigurationCommand { get; }

        public ImmutableList<KeyValuePair<string, string>> ConfigurationList
        {
            get => _configurationList;
            set => SetProperty(ref _configurationList, value);
        }

        public override void OnViewExecutorChange(ConfigurationModel model)
        {
            // A new list instance from the executor replaces the one shown; the same instance is
            // left in place.
            if (!ReferenceEquals(ConfigurationList, model.ConfigurationList))
            {
                ConfigurationList = model.ConfigurationList;
            }
        }

        /// <summary>
        /// The configuration is read once the widget opens; the menu reads it again.
        /// </summary>
        public override void PostRegistration()
        {
            // The task is not awaited; the rows reach the view later, through
            // OnViewExecutorChange.
            ViewExecutorModule.GetConfiguration();
        }
    }
}
