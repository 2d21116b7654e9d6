/*
 * WPF user control whose constructor does nothing more than load its XAML-defined layout.
 */
using System.Windows.Controls;

namespace GenICamDriverModule.Mvvm.Views
{
    public partial class CameraPropertiesWidgetView : UserControl
    {
        public CameraPropertiesWidgetView()
        {
            InitializeComponent();
        }
    }
}
