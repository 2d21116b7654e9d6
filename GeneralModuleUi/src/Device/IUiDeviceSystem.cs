using GeneralModuleUi.Dto;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// The widget of one device system: its system id, the name shown for it and the widget it
    /// builds.
    /// </summary>
    public interface IUiDeviceSystem
    {
        long Id { get; }

        string Label { get; }

        WidgetUi GetUiWidget(WidgetId widgetId);
    }
}
