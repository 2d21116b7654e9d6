/*
 * View model of the lens temperature widget. The executor updates the model periodically and hands
 * each model to OnViewExecutorChange, which copies the temperature into the bound property. The
 * widget's open, close and reopen hooks start, stop and restart those updates.
 */
using GardasoftDriverModule.Mvvm.Models;
using GardasoftDriverModule.Mvvm.ViewExecutors;
using GeneralModuleUi.Mvvm.Module.ViewModel;

namespace GardasoftDriverModule.Mvvm.ViewModels
{
    public class TemperatureSensorViewModel :
        AbstractWidgetViewModel<ITemperatureSensorViewExecutor, TemperatureSensorModel, TemperatureSensorViewModel>
    {
        private float _lensTemperature;

        public float LensTemperature
        {
            get => _lensTemperature;
            set => SetProperty(ref _lensTemperature, value);
        }

        public override void OnViewExecutorChange(TemperatureSensorModel model)
        {
            // float.Equals counts NaN as equal to NaN, so a repeated NaN reading sets nothing
            // again.
            if (!LensTemperature.Equals(model.LensTemperature))
            {
                LensTemperature = model.LensTemperature;
            }
        }

        /// <summary>
        /// Polling runs while the widget is open, so a closed widget does not keep reading the
        /// lens.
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
            ViewExecutorModule.RestartUpdatingModel();
        }
    }
}
