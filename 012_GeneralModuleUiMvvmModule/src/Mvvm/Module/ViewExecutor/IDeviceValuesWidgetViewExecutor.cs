using System.Threading.Tasks;

namespace GeneralModuleUi.Mvvm.Module
{
    /// <summary>
    /// Adds an awaitable read of values from the device.
    /// </summary>
    public interface IDeviceValuesWidgetViewExecutor<TModel> : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
    {
        Task GetValuesFromDevice();
    }
}
