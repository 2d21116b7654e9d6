using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// The firmware update widget: the electronic's type, the .hex file chosen with Browse, Update,
    /// and while it runs a progress bar and the warning.
    /// </summary>
    public partial class UpdateUtilityWidgetView : UserControl
    {
        public UpdateUtilityWidgetView()
        {
            InitializeComponent();
        }
    }
}
