using System.Windows;
using GeneralModuleUi.Mvvm.Module.Model;

namespace OptoProduct.Mvvm.Models
{
    /// <summary>
    /// The firmware update widget: the .hex file chosen, the type of the electronic it updates,
    /// whether no update runs, and whether the warning not to unplug the electronic shows.
    /// </summary>
    public class UpdateUtilityWidgetModel : AbstractWidgetModel
    {
        public UpdateUtilityWidgetModel(ActionButtonContextMenuItem[] actionList, string path, string electronicType,
            bool isUpdateNotInProgress, Visibility updateWarningMessageVisibility) : base(actionList)
        {
            Path = path;
            ElectronicType = electronicType;
            IsUpdateNotInProgress = isUpdateNotInProgress;
            UpdateWarningMessageVisibility = updateWarningMessageVisibility;
        }

        public string Path { get; set; }

        public string ElectronicType { get; set; }

        public bool IsUpdateNotInProgress { get; set; }

        public Visibility UpdateWarningMessageVisibility { get; set; }
    }
}
