using System.Windows;

namespace OptoProduct
{
    /// <summary>
    /// Empty until the UI framework brings the toolboxes and dashboards.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
