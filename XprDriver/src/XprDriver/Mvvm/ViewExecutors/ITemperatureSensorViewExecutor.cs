/*
 * The temperature sensor widget's executor, updating TemperatureSensorModel periodically through
 * the general interface.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using XprDriver.Mvvm.Models;

namespace XprDriver.Mvvm.ViewExecutors
{
    public interface ITemperatureSensorViewExecutor : IPeriodicModelUpdateWidgetViewExecutor<TemperatureSensorModel>
    {
    }
}
