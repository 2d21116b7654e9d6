/*
 * Code-behind of the temperature widget's view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace MrE2Module.Mvvm.Views
{
    public partial class TemperatureSensorElectronicsView : UserControl
    {
        public TemperatureSensorElectronicsView()
        {
            InitializeComponent();
        }
    }
}
