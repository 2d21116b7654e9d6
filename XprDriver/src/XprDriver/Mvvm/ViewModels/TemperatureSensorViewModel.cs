/*
 * View model of the temperature widget that copies the reading from each executor model into a
 * bindable property. It ties polling to the widget's life: start after registration, stop on
 * close, restart on reopen.
 */
using GeneralModuleUi.Mvvm.Module.ViewModel;
using XprDriver.Mvvm.Models;
using XprDriver.Mvvm.ViewExecutors;

namespace XprDriver.Mvvm.ViewModels
{
    public class TemperatureSensorViewModel :
        AbstractWidgetViewModel<ITemperatureSensorViewExecutor, TemperatureSensorModel, TemperatureSensorViewModel>
    {
        private int _temperature;

        public int Temperature
        {
            get => _temperature;
            set => SetProperty(ref _temperature, value);
        }

        public override void OnViewExecutorChange(TemperatureSensorModel model)
        {
            // The setter is skipped when the value is unchanged, so repeated equal readings raise
            // no change notice.
            if (Temperature != model.Temperature)
            {
                Temperature = model.Temperature;
            }
        }

        public override void PostRegistration()
        {
            ViewExecutorModule.StartUpdatingModel();
        }

        public override void PostCloseWidget()
        {
            ViewExecutorModule.StopUpdatingModel();
        }

        public override void PostReopenWidget()
        {
            ViewExecutorModule.RestartUpdatingModel();
        }
    }
}
