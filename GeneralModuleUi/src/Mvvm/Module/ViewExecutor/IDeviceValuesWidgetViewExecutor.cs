/*
 * Adds to the widget executor contract an asynchronous read of values from a device.
 */
using System.Threading.Tasks;
using GeneralModuleUi.Mvvm.Module.Model;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    public interface IDeviceValuesWidgetViewExecutor<TModel> : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
    {
        Task GetValuesFromDevice();
    }
}
