using GeneralModuleUi.Mvvm.Module.Model;

namespace GardasoftDriverModule.Mvvm.Models
{
    public class TemperatureSensorModel : AbstractWidgetModel
    {
        public TemperatureSensorModel(float lensTemperature)
        {
            LensTemperature = lensTemperature;
        }

        /// <summary>
        /// In degrees Celsius, overwritten on every poll.
        /// </summary>
        public float LensTemperature { get; set; }
    }
}
