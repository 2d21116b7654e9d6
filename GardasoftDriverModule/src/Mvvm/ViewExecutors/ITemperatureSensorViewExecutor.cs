/*
 * Executor of the temperature widget; starting, stopping and restarting the periodic updates come
 * from its base.
 */
using GardasoftDriverModule.Mvvm.Models;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;

namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    public interface ITemperatureSensorViewExecutor : IPeriodicModelUpdateWidgetViewExecutor<TemperatureSensorModel>
    {
    }
}
