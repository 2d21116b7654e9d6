/*
 * Full-screen window showing up to four live images. Moving the mouse opens a popup and shows the
 * minimize button, then restarts a one-shot 2.5-second timer whose Elapsed handler hides both
 * again, so the controls disappear once the mouse stays still. Escape or the minimize button
 * closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;

namespace FoVSetup.Mvvm.Views
{
    /// <summary>
    /// Interaction logic for FullScreenFovView.xaml
    /// </summary>
    public partial class FullScreenFovView
    {

        private Timer _timer;

        public FullScreenFovView()
        {
            InitializeComponent();
            _timer = new Timer(2500) {AutoReset = false};
            _timer.Elapsed += TimerElapsed;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                ScreenPopup.IsOpen = false;
                MinimizeButton.Visibility = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Can be called from any thread because the assignment runs through the Dispatcher; an
        /// index other than 0–3 is ignored.
        /// </summary>
        public void UpdateLiveImageSource(int image, ImageSource bitmapSource)
        {
            Dispatcher.Invoke(() =>
            {
                switch (image)
                {
                    case 0: FullScreenImage0.Source = bitmapSource;
                        break;
                    case 1: FullScreenImage1.Source = bitmapSource;
                        break;
                    case 2: FullScreenImage2.Source = bitmapSource;
                        break;
                    case 3: FullScreenImage3.Source = bitmapSource;
                        break;
                }
            });
        }

        private void FullScreenFovView_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void FullScreenFovView_OnMouseMove(object sender, MouseEventArgs e)
        {
            // Stop before Start resets the countdown on every move instead of letting an earlier
            // countdown expire.
            _timer.Stop();
            _timer.Start();
            Dispatcher.Invoke(() =>
            {
                ScreenPopup.IsOpen = true;
                MinimizeButton.Visibility = Visibility.Visible;
            });
        }

        private void MinimizeButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
