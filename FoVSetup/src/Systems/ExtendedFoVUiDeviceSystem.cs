/*
 * Pairs the extended field-of-view device system with its widget view model and view as the
 * generic base type's arguments, and labels it with a localized name.
 */
using FoVSetup.Mvvm.ViewModels;
using FoVSetup.Mvvm.Views;
using FoVSetup.Resources;
using GeneralModuleUi.Device;
using Unity;

namespace FoVSetup.Systems
{
    public class ExtendedFoVUiDeviceSystem : AbstractUiModuleDeviceSystem<ExtendedFoVDeviceSystem, ExtendedFovWidgetViewModel, ExtendedFovWidgetView>
    {
        public override string Label => Localization.SystemName_ExtendedFov;
    }
}
