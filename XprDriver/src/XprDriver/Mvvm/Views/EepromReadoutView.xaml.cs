/*
 * The EEPROM readout view's code-behind; InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace XprDriver.Mvvm.Views
{
    public partial class EepromReadoutView : UserControl
    {
        public EepromReadoutView()
        {
            InitializeComponent();
        }
    }
}
