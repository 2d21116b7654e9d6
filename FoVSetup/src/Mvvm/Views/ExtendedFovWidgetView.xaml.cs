/*
 * Turns a click on one of four live-view images into an autofocus request and marks where the
 * focus region lies. Each mouse-down handler checks its own enable flag on the view model and
 * passes its index 0–3 to RunAutofocusWithParameters. That method places a focus rectangle over
 * the clicked spot in display units, converts the click into a source-image region snapped to
 * multiples of 4, shows the close-up rectangle and starts autofocus. When the running label
 * becomes disabled, the normal rectangle comes back and that image's one-shot timer restarts,
 * hiding it 3.5 seconds later. The index of the last clicked image is the state these steps share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using FoVSetup.Mvvm.ViewModels;
using System.Timers;

namespace FoVSetup.Mvvm.Views
{
    /// <summary>
    /// Interaction logic for ExtendedFovWidgetView.xaml
    /// </summary>
    public partial class ExtendedFovWidgetView
    {
        /// <summary>
        /// There is one timer per image, and each fires once after 3500 ms because AutoReset is
        /// false; starting it again later begins a new countdown.
        /// </summary>
        private readonly Timer _timerFocusRectangle0;

        private readonly Timer _timerFocusRectangle1;

        private readonly Timer _timerFocusRectangle2;

        private readonly Timer _timerFocusRectangle3;

        /// <summary>
        /// Index of the image most recently sent to autofocus; the enabled-changed handler reads it
        /// to pick which rectangles and timer to update, so it is set before StartAutoFocus is
        /// called.
        /// </summary>
        private int _selectedImage;

        public ExtendedFovWidgetView()
        {
            InitializeComponent();
            _timerFocusRectangle0 = new Timer(3500) {AutoReset = false};
            _timerFocusRectangle1 = new Timer(3500) { AutoReset = false };
            _timerFocusRectangle2 = new Timer(3500) { AutoReset = false };
            _timerFocusRectangle3 = new Timer(3500) { AutoReset = false };
            _timerFocusRectangle0.Elapsed += TimerFocusRectangleElapsed0;
            _timerFocusRectangle1.Elapsed += TimerFocusRectangleElapsed1;
            _timerFocusRectangle2.Elapsed += TimerFocusRectangleElapsed2;
            _timerFocusRectangle3.Elapsed += TimerFocusRectangleElapsed3;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so the visibility change is
        /// marshalled through the Dispatcher; the three handlers below do the same for their own
        /// rectangle.
        /// </summary>
        private void TimerFocusRectangleElapsed0(object sender, ElapsedEventArgs e)
        {
                Dispatcher.Invoke(() =>
                {
                    FocusRectangle0.Visibility = Visibility.Hidden;
                });
        }

        private void TimerFocusRectangleElapsed1(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                FocusRectangle1.Visibility = Visibility.Hidden;
            });
        }

        private void TimerFocusRectangleElapsed2(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                FocusRectangle2.Visibility = Visibility.Hidden;
            });
        }

        private void TimerFocusRectangleElapsed3(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                FocusRectangle3.Visibility = Visibility.Hidden;
            });
        }

        /// <summary>
        /// Clicks are ignored unless autofocus for image 0 is enabled on the view model; the
        /// handlers for images 1–3 follow the same pattern with their own flag and index.
        /// </summary>
        private void LiveViewImage_OnMouseDown0(object sender, MouseButtonEventArgs e)
        {
            if (((ExtendedFovWidgetViewModel)DataContext).Autofocus0Enabled)
            {
                RunAutofocusWithParameters(e, 0);
            }
        }

        private void RunAutofocusWithParameters(MouseButtonEventArgs e, int selectedPosition)
        {
            // A click while autofocus is already running does nothing, which keeps _selectedImage
            // pointing at the running image.
            if (!((ExtendedFovWidgetViewModel)DataContext).IsAutofocusRunning)
            {
                _selectedImage = selectedPosition;
                ((ExtendedFovWidgetViewModel)DataContext).ResetPixelSize();
                var imgHeight = GetImageByNumber(selectedPosition).Source.Height;
                var imgWidth = GetImageByNumber(selectedPosition).Source.Width;
                // The focus region covers one sixth of the image in each direction, both on screen
                // and in the source.
                const int divider = 6;
                var mouseLocation = e.GetPosition(GetImageByNumber(selectedPosition));
                GetFocusRectangle(selectedPosition).Width = GetImageByNumber(selectedPosition).ActualWidth / divider;
                GetFocusRectangle(selectedPosition).Height = GetImageByNumber(selectedPosition).ActualHeight / divider;
                // The rectangle's left edge is the click minus half its width, clamped to [0,
                // ActualWidth − ActualWidth/6]; with ActualWidth 600, a click at X = 20 gives 20 −
                // 50 → 0, and a click at 590 gives 540 → capped at 500.
                var x = Math.Max(mouseLocation.X - GetImageByNumber(selectedPosition).ActualWidth / (divider * 2), 0);
                x = Math.Min(x, GetImageByNumber(selectedPosition).ActualWidth - GetImageByNumber(selectedPosition).ActualWidth / divider);
                // The same clamp for the top edge, applied upper bound first, then lower bound.
                var y = Math.Min(mouseLocation.Y - GetImageByNumber(selectedPosition).ActualHeight / (divider * 2),
                    GetImageByNumber(selectedPosition).ActualHeight - GetImageByNumber(selectedPosition).ActualHeight / divider);
                y = Math.Max(y, 0);
                Canvas.SetLeft(GetFocusRectangle(selectedPosition), x);
                Canvas.SetTop(GetFocusRectangle(selectedPosition), y);
                // Region size is a sixth of the source size rounded down to a multiple of 4:
                // 1920×1080 gives 320×180, while a width of 1280 gives floor(213.3) = 213 → 212.
                var regionWidth = (int)(Math.Floor(imgWidth / divider)) / 4 * 4;
                var regionHeight = (int)(Math.Floor(imgHeight / divider)) / 4 * 4;
                // The click is mapped from display units to source pixels, the row through the flip
                // of the shown frames around the X axis, then moved back by half the region size so
                // the region is centred.
                var xCoordinateStart =
                    (int)Math.Floor(mouseLocation.X / GetImageByNumber(selectedPosition).ActualWidth * imgWidth) -
                    (int)Math.Ceiling(regionWidth / 2.0);
                var yCoordinateStart =
                    (int)Math.Floor((1 - mouseLocation.Y / GetImageByNumber(selectedPosition).ActualHeight) * imgHeight) -
                    (int)Math.Ceiling(regionHeight / 2.0);
                // The start is clamped so the region stays inside the source, then rounded down to
                // a multiple of 4, which cannot push it out again. Example: ActualWidth 800,
                // source width 1920, click X 400 → floor(0.5·1920) − 160 = 800, within [0, 1600],
                // so it stays 800; ActualHeight 400, source height 1080, click Y 100 →
                // floor(0.75·1080) − 90 = 720.
                xCoordinateStart = (int)Math.Min(Math.Max(xCoordinateStart, 0), imgWidth - regionWidth) / 4 * 4;
                yCoordinateStart = (int)Math.Min(Math.Max(yCoordinateStart, 0), imgHeight - regionHeight) / 4 * 4;
                // While autofocus runs only the close-up rectangle is shown; the normal one comes
                // back in the enabled-changed handler.
                GetFocusRectangle(selectedPosition).Visibility = Visibility.Hidden;
                GetFocusRectangleWhenCloseUp(selectedPosition).Visibility = Visibility.Visible;
                // A settle time that does not parse falls back to 10 and is written back to the
                // text box, so the shown value matches the one sent.
                if (!int.TryParse(LensSettleTimeText.Text, out var lensSettleTime))
                {
                    lensSettleTime = 10;
                    LensSettleTimeText.Text = lensSettleTime.ToString();
                }
                ((ExtendedFovWidgetViewModel)DataContext).StartAutoFocus(selectedPosition,
                    xCoordinateStart, yCoordinateStart, regionWidth, regionHeight, lensSettleTime);
            }
        }
        /// <summary>
        /// These four lookups map an index of 0–3 to the matching named element and return null for
        /// any other index; every caller here passes 0–3.
        /// </summary>
        private Rectangle GetFocusRectangleWhenCloseUp(int selectedPosition)
        {
            switch (selectedPosition)
            {
                case 0: 
                    return FocusRectangleWhenCloseUp0;
                case 1:
                    return FocusRectangleWhenCloseUp1;
                case 2:
                    return FocusRectangleWhenCloseUp2;
                case 3:
                    return FocusRectangleWhenCloseUp3;
                default:
                    return null;
            }
        }

        private Rectangle GetFocusRectangle(int selectedPosition)
        {
            switch (selectedPosition)
            {
                case 0:
                    return FocusRectangle0;
                case 1:
                    return FocusRectangle1;
                case 2:
                    return FocusRectangle2;
                case 3:
                    return FocusRectangle3;
                default:
                    return null;
            }
        }

        private Image GetImageByNumber(int selectedPosition)
        {
            switch (selectedPosition)
            {
                case 0:
                    return LiveViewImage0;
                case 1:
                    return LiveViewImage1;
                case 2:
                    return LiveViewImage2;
                case 3:
                    return LiveViewImage3;
                default:
                    return null;
            }
        }

        private Timer GetTimerForPosition(int selectedPosition)
        {
            switch (selectedPosition)
            {
                case 0:
                    return _timerFocusRectangle0;
                case 1:
                    return _timerFocusRectangle1;
                case 2:
                    return _timerFocusRectangle2;
                case 3:
                    return _timerFocusRectangle3;
                default:
                    return null;
            }
        }

        /// <summary>
        /// When the label's IsEnabled turns false, the close-up rectangle for the last autofocused
        /// image is replaced by the normal one. Stop then Start restarts the 3.5-second countdown,
        /// so a repeat within that time keeps the rectangle visible for the full period.
        /// </summary>
        private void IsAutofocusRunningLabel_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue == false)
            {
                GetFocusRectangleWhenCloseUp(_selectedImage).Visibility = Visibility.Hidden;
                GetFocusRectangle(_selectedImage).Visibility = Visibility.Visible;
                GetTimerForPosition(_selectedImage).Stop();
                GetTimerForPosition(_selectedImage).Start();
            }
        }

        private void LiveViewImage_OnMouseDown1(object sender, MouseButtonEventArgs e)
        {
            if (((ExtendedFovWidgetViewModel)DataContext).Autofocus1Enabled)
            {
                RunAutofocusWithParameters(e, 1);
            }
        }

        private void LiveViewImage_OnMouseDown2(object sender, MouseButtonEventArgs e)
        {
            if (((ExtendedFovWidgetViewModel)DataContext).Autofocus2Enabled)
            {
                RunAutofocusWithParameters(e, 2);
            }
        }

        private void LiveViewImage_OnMouseDown3(object sender, MouseButtonEventArgs e)
        {
            if (((ExtendedFovWidgetViewModel)DataContext).Autofocus3Enabled)
            {
                RunAutofocusWithParameters(e, 3);
            }
        }
    }
}
