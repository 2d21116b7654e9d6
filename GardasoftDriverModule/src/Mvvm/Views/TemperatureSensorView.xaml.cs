/*
 * Code-behind of the temperature widget's view; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace GardasoftDriverModule.Mvvm.Views
{
    public partial class TemperatureSensorView : UserControl
    {
        public TemperatureSensorView()
        {
            InitializeComponent();
        }
    }
}
