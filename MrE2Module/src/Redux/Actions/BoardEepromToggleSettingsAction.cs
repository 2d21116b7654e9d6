using GeneralModuleUi.Dto;
using GeneralModuleUi.Redux;

namespace MrE2Module.Redux.Actions
{
    /// <summary>
    /// Shows or hides the edit and write panel of a board EEPROM widget.
    /// </summary>
    public class BoardEepromToggleSettingsAction : IWidgetAction
    {
        public BoardEepromToggleSettingsAction(WidgetId widgetId)
        {
            WidgetId = widgetId;
        }

        public WidgetId WidgetId { get; set; }
    }
}
