using GeneralModuleUi.Mvvm.Module.Model;

namespace MrE2Module.Mvvm.Models
{
    public class TemperatureSensorElectronicsModel : AbstractWidgetModel
    {
        public TemperatureSensorElectronicsModel(ActionButtonContextMenuItem[] actionList, int temperature)
            : base(actionList)
        {
            Temperature = temperature;
        }

        /// <summary>
        /// The temperature of the MR-E-2 electronics in °C, overwritten on every poll.
        /// </summary>
        public int Temperature { get; set; }
    }
}
