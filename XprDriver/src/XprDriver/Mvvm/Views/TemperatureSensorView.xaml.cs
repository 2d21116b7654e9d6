/*
 * WPF user control code-behind whose constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace XprDriver.Mvvm.Views
{
    public partial class TemperatureSensorView : UserControl
    {
        public TemperatureSensorView()
        {
            InitializeComponent();
        }
    }
}
