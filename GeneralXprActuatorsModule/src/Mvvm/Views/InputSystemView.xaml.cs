using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace GeneralXprActuatorsModule.Mvvm.Views
{
    /// <summary>
    /// Interaction logic for InputSystemView.xaml
    /// </summary>
    public partial class InputSystemView : UserControl
    {
        public InputSystemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Waits a second and then nudges the width between 800 and 799 to force a relayout, which
        /// makes the Y axis ticks draw.
        /// </summary>
        private void VectorChart_OnLoaded(object sender, RoutedEventArgs e)
        {
            //Hack to fix bug that occurs is LiveCharts that causes the Y axis tick to not render
            System.Threading.Tasks.Task.Run(() =>
            {
                Thread.Sleep(1000);
                // The width must be changed on the UI thread; the null check skips the call while
                // the dispatcher is gone during shutdown.
                Application.Current.Dispatcher?.InvokeAsync((Action) delegate
                {
                    VectorChart.Width = VectorChart.Width == 800 ? 799 : 800;
                });
            });
        }
    }
}
