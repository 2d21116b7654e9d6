/*
 * Binds the input system device system to its view model and view for the module UI, labelled with
 * a localized name.
 */
using GeneralModuleUi.Device;
using Unity;
using XprDriver.Mvvm.Views;
using XprDriverModule.Mvvm.ViewModels;
using XprDriverModuleSdk.Device.Systems;
using XprDriverModule.Resources.Localization;

namespace XprDriverModule.Device.Systems
{
    public class InputSystemUiDeviceSystem : AbstractUiModuleDeviceSystem<InputSystemDeviceSystem, InputSystemViewModel, InputSystemView>
    {
        public override string Label => Localization.InputSystemName;
    }
}
