/*
 * Exposes the protected OnMouseWheel so that other controls can pass wheel events on to this
 * scroll viewer.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace GeneralXprActuatorsModule.Mvvm.Views
{
    public class WidgetScrollViewer : ScrollViewer
    {
        public void OnMouseWheelTrigger(MouseWheelEventArgs e)
        {
            OnMouseWheel(e);
        }
    }
}
