using System.Windows.Controls;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// The properties widget: the module's picture, and each property under its key.
    /// </summary>
    public partial class PropertiesWidgetView : UserControl
    {
        public PropertiesWidgetView()
        {
            InitializeComponent();
        }
    }
}
