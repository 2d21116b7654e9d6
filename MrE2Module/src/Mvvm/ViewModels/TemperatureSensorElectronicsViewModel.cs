/*
 * Shows the electronics temperature: each model the executor pushes is copied into a bindable
 * property. Polling starts on registration, stops when the widget closes and restarts when it
 * reopens.
 */
using GeneralModuleUi.Mvvm.Module.ViewModel;
using MrE2Module.Mvvm.Models;
using MrE2Module.Mvvm.ViewExecutors;

namespace MrE2Module.Mvvm.ViewModels
{
    public class TemperatureSensorElectronicsViewModel : AbstractWidgetViewModel<
        ITemperatureSensorElectronicsViewExecutor, TemperatureSensorElectronicsModel,
        TemperatureSensorElectronicsViewModel>
    {
        private int _temperature;

        public int Temperature
        {
            get => _temperature;
            // Goes through the base's SetProperty, the change path the view binds to.
            set => SetProperty(ref _temperature, value);
        }

        public override void OnViewExecutorChange(TemperatureSensorElectronicsModel model)
        {
            // Runs on each model change from the executor, so every 2 s while polling; 0 shows
            // until the first reading.
            Temperature = model.Temperature;
        }

        /// <summary>
        /// Polling runs while the widget is open, so a closed widget does not keep reading the
        /// board.
        /// </summary>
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
            // Reopening resumes the polling that closing stopped.
            ViewExecutorModule.RestartUpdatingModel();
        }
    }
}
