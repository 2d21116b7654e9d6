using System.Windows;

namespace OptoProduct.Mvvm.Views
{
    /// <summary>
    /// Shown while the platform starts, until the main window opens.
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        public SplashScreenWindow()
        {
            InitializeComponent();
        }
    }
}
