using System.Collections.ObjectModel;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Redux;

namespace MrE2Module.Redux.Actions
{
    /// <summary>
    /// Replaces the rows of a mirror EEPROM widget with rows read from the device or a file.
    /// </summary>
    public class ChangeMirrorEepromDataFileAction : IWidgetAction
    {
        public ChangeMirrorEepromDataFileAction(WidgetId widgetId, ObservableCollection<EepromDataRow> eepromData)
        {
            WidgetId = widgetId;
            EepromData = eepromData;
        }

        public WidgetId WidgetId { get; set; }

        public ObservableCollection<EepromDataRow> EepromData { get; }
    }
}
