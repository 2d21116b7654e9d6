/*
 * Code-behind of the configuration widget's view; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace GardasoftDriverModule.Mvvm.Views
{
    public partial class ConfigurationView : UserControl
    {
        public ConfigurationView()
        {
            InitializeComponent();
        }
    }
}
