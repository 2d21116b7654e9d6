using GeneralModuleUi.Dto;
using GeneralModuleUi.Redux;

namespace MrE2Module.Redux.Actions
{
    /// <summary>
    /// Shows or hides the edit and write panel of a mirror EEPROM widget.
    /// </summary>
    public class MirrorEepromToggleSettingsAction : IWidgetAction
    {
        public MirrorEepromToggleSettingsAction(WidgetId widgetId)
        {
            WidgetId = widgetId;
        }

        public WidgetId WidgetId { get; set; }
    }
}
