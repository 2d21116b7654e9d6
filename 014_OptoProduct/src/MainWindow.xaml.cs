using System.Windows;

namespace OptoProduct
{
    /// <summary>
    /// Empty until the shell's widget issues bring the toolboxes and dashboards.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
