using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// The add-electronics dialog: serial devices, network devices and setups, one tab each.
    /// </summary>
    public partial class AddElectronicsDialogView : UserControl
    {
        public AddElectronicsDialogView()
        {
            InitializeComponent();
        }
    }
}
