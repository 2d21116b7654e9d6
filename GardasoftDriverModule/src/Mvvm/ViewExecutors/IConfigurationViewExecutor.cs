/*
 * The three asynchronous actions that the configuration widget's view model calls on its executor,
 * on top of the widget contract.
 */
using System.Threading.Tasks;
using GardasoftDriverModule.Mvvm.Models;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;

namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    public interface IConfigurationViewExecutor : IWidgetViewExecutor<ConfigurationModel>
    {
        Task SaveConfigurationToMemory();

        Task ClearConfiguration();

        Task GetConfiguration();
    }
}
