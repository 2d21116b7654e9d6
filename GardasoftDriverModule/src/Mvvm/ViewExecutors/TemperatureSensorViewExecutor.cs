/*
 * Keeps the lens temperature model current. Each PeriodicUpdateModel call looks up the controller
 * for the widget's electronic id, reads the temperature from the device, stores it in the model
 * and propagates the change.
 */
namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    using GardasoftDriverModule.Holders;
    using GardasoftDriverModule.Mvvm.Models;
    using GardasoftDriverModuleSdk.Device;
    using GeneralModuleUi.Mvvm.Module.ViewExecutor;
    using Unity;

    public class TemperatureSensorViewExecutor : AbstractPeriodicModelUpdateWidgetViewExecutor<TemperatureSensorModel>, ITemperatureSensorViewExecutor
    {
        [Dependency]
        public IGardasoftDriverDeviceControllerHolder DeviceControllerHolder { private get; set; }

        public override void PostConstructor()
        {
            // The temperature shows 0.0 until the first periodic update replaces it.
            this.Model = new TemperatureSensorModel(0.0f);
        }

        public TemperatureSensorViewExecutor()
            : base(2000)
        {
        }

        protected override void PeriodicUpdateModel()
        {
            var controller = this.DeviceControllerHolder.GetController(this.WidgetId.ElectronicId);

            // The model is updated in place and the same instance is propagated.
            this.Model.LensTemperature = controller.ReadTemperature();
            this.PropagateModelChange(this.Model);
        }
    }
}
