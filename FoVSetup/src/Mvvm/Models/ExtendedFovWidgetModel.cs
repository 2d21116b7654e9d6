/*
 * Widget model holding the two context-menu actions and the four FovImage positions, Image0 to
 * Image3, that the view executor cycles through, plus two view flags.
 */
using GeneralModuleUi.Mvvm.Module.Model;
using MrE2ModuleSdk.Dto;

namespace FoVSetup.Mvvm.Models
{
    public class ExtendedFovWidgetModel : AbstractWidgetModel
    {
        public ExtendedFovWidgetModel(ActionButtonContextMenuItem[] actionList, FovImage image0, FovImage image1, FovImage image2, FovImage image3) : base(actionList)
        {
            Image0 = image0;
            Image1 = image1;
            Image2 = image2;
            Image3 = image3;
        }

        public FovImage Image0 { get; set; }
        public FovImage Image1 { get; set; }
        public FovImage Image2 { get; set; }
        public FovImage Image3 { get; set; }

        /// <summary>
        /// Flipped by ToggleSettings. While AutofocusRunning is set, ChangeValueInDeviceAsync
        /// ignores user edits.
        /// </summary>
        public bool SettingsOpen { get; set; }
        public bool AutofocusRunning { get; set; }
    }
}
