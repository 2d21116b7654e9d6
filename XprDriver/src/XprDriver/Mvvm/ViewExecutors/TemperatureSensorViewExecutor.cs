/*
 * Polls the device temperature at the interval from XprConstants and pushes each reading into the
 * widget model. On each tick it looks up the controller for the widget's electronics id again,
 * stores the read value and propagates the model. PostConstructor starts the model with a 0
 * reading and no menu items.
 */
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using Unity;
using XprDriver.Holders;
using XprDriver.Mvvm.Models;
using XprDriver.Utils;

namespace XprDriver.Mvvm.ViewExecutors
{
    public class TemperatureSensorViewExecutor :
        AbstractPeriodicModelUpdateWidgetViewExecutor<TemperatureSensorModel>, ITemperatureSensorViewExecutor
    {
        [Dependency]
        public IXprDriverDeviceControllerHolder ProductControllerHolder { private get; set; }

        public override void PostConstructor()
        {
            Model = new TemperatureSensorModel(new ActionButtonContextMenuItem[] { }, 0);
        }

        public TemperatureSensorViewExecutor() : base(XprConstants.TemperatureReadInterval)
        {
        }

        protected override void PeriodicUpdateModel()
        {
            var controller = ProductControllerHolder.GetController(WidgetId.ElectronicId);

            Model.Temperature = controller.ReadTemperature();

            PropagateModelChange(Model);
        }
    }
}
