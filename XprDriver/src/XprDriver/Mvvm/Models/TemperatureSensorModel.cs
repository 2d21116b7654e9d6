/*
 * Model of the temperature widget, holding one integer reading that starts at 0 and is overwritten
 * by each periodic read.
 */
using GeneralModuleUi.Mvvm.Module.Model;

namespace XprDriver.Mvvm.Models
{
    public class TemperatureSensorModel : AbstractWidgetModel
    {
        public TemperatureSensorModel(ActionButtonContextMenuItem[] actionList, int temperature) : base(actionList)
        {
            Temperature = temperature;
        }

        public int Temperature { get; set; }
    }
}
