using System.Linq;
using System.Threading.Tasks;
using FoVSetup.Mvvm.Models;
using FoVSetup.Mvvm.ViewExecutors;
using FoVSetup.Utils;
using GeneralModuleUi.Mvvm.Module.ViewModel;

namespace FoVSetup.Mvvm.ViewModels
{
    /// <summary>
    /// The extended FoV widget: the live images of the four positions the setup cycles through,
    /// their settings, the time each position is shown, and click-to-autofocus. Opening the widget
    /// starts the cycle, closing it stops it.
    /// </summary>
    public class ExtendedFovWidgetViewModel :
        AbstractWidgetViewModel<IExtendedFovWidgetViewExecutor, ExtendedFovWidgetModel, ExtendedFovWidgetViewModel>
    {
        private bool _isAutofocusRunning;
        private bool _settingsOpen;
        private float _timePerImage = FovSetupConstants.TimePerImage;

        public ExtendedFovWidgetViewModel()
        {
            Positions = Enumerable.Range(0, 4).Select(position => new FovPositionViewModel(this, position)).ToArray();
        }

        public FovPositionViewModel[] Positions { get; }

        public bool Autofocus0Enabled => Positions[0].IsAutofocusEnabled;

        public bool Autofocus1Enabled => Positions[1].IsAutofocusEnabled;

        public bool Autofocus2Enabled => Positions[2].IsAutofocusEnabled;

        public bool Autofocus3Enabled => Positions[3].IsAutofocusEnabled;

        public bool IsAutofocusRunning
        {
            get => _isAutofocusRunning;
            private set => SetProperty(ref _isAutofocusRunning, value);
        }

        /// <summary>
        /// The settings of the positions show; the widget's Settings menu item toggles them.
        /// </summary>
        public bool SettingsOpen
        {
            get => _settingsOpen;
            private set => SetProperty(ref _settingsOpen, value);
        }

        /// <summary>
        /// Milliseconds each position is shown; a time outside the limits is kept in the box only.
        /// </summary>
        public float TimePerImage
        {
            get => _timePerImage;
            set
            {
                if (SetProperty(ref _timePerImage, value) && value >= FovSetupConstants.TimePerImageMin &&
                    value <= FovSetupConstants.TimePerImageMax)
                {
                    ViewExecutorModule.SetTimePerImage(value);
                }
            }
        }

        public float FocalPowerMinimum { get; private set; }

        public float FocalPowerMaximum { get; private set; }

        public float ExposureTimeMinimum { get; private set; }

        public float ExposureTimeMaximum { get; private set; }

        public override void OnViewExecutorChange(ExtendedFovWidgetModel model)
        {
            IsAutofocusRunning = model.AutofocusRunning;
            SettingsOpen = model.SettingsOpen;
            Positions[0].Show(model.Image0);
            Positions[1].Show(model.Image1);
            Positions[2].Show(model.Image2);
            Positions[3].Show(model.Image3);
        }

        /// <summary>
        /// Reads the limits of the lens and the camera, then starts the cycle.
        /// </summary>
        public override void PostRegistration()
        {
            (FocalPowerMinimum, FocalPowerMaximum) = ViewExecutorModule.GetFocalPowerMinimumMaximum();
            ExposureTimeMinimum = ViewExecutorModule.GetExposureTimeMin();
            ExposureTimeMaximum = ViewExecutorModule.GetExposureTimeMax();
            var exposureTime = ViewExecutorModule.GetExposureTime();
            foreach (var position in Positions)
            {
                position.ShowExposureTime(exposureTime);
            }

            ViewExecutorModule.WidgetOpen();
        }

        public override void PostCloseWidget()
        {
            ViewExecutorModule.WidgetClose();
        }

        public override void PostReopenWidget()
        {
            ViewExecutorModule.WidgetReopen();
        }

        public void ResetPixelSize()
        {
            ViewExecutorModule.ResetPixelSize();
        }

        /// <summary>
        /// Focuses the position on the region, in camera pixels, on the thread pool, so the view
        /// goes on showing the frames; the position then keeps the focal power found.
        /// </summary>
        public void StartAutoFocus(int position, int pixelX, int pixelY, int pixelWidth, int pixelHeight, int settleTime)
        {
            Task.Run(() =>
            {
                Positions[position].FocalPower = ViewExecutorModule.StartAutofocus(position, Positions[position].FocalPower,
                    pixelX, pixelY, pixelWidth, pixelHeight, settleTime, FocalPowerMinimum, FocalPowerMaximum);
            });
        }
    }
}
