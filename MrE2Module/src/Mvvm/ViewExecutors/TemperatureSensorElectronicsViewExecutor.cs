using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using MrE2Module.Holders;
using MrE2Module.Mvvm.Models;
using Unity;

namespace MrE2Module.Mvvm.ViewExecutors
{
    /// <summary>
    /// Polls the temperature of the MR-E-2 electronics every 2 s into the model; the base pushes
    /// the model to the view after each reading.
    /// </summary>
    public class TemperatureSensorElectronicsViewExecutor :
        AbstractPeriodicModelUpdateWidgetViewExecutor<TemperatureSensorElectronicsModel>,
        ITemperatureSensorElectronicsViewExecutor
    {
        [Dependency]
        public IMrE2ForMr15Dash30DeviceControllerHolder ProductControllersHolder { private get; set; }

        public TemperatureSensorElectronicsViewExecutor() : base(2000)
        {
        }

        public override void PostConstructor()
        {
            Model = new TemperatureSensorElectronicsModel(new ActionButtonContextMenuItem[] { }, 0);
        }

        protected override void PeriodicUpdateModel()
        {
            Model.Temperature = ProductControllersHolder.GetController(WidgetId.ElectronicId)
                .ReadTemperatureElectronic();
        }
    }
}
