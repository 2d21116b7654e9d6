using System.Runtime.CompilerServices;
using System.Windows.Media;
using FoVSetup.Mvvm.Models;
using FoVSetup.Mvvm.ViewExecutors;
using FoVSetup.Utils;
using Prism.Mvvm;

namespace FoVSetup.Mvvm.ViewModels
{
    /// <summary>
    /// One of the four positions of the extended FoV widget: its live image and its settings. A
    /// setting the user edits goes to the executor, with whether it lies within its limits; angles
    /// and rotation are in degrees, focal power in dioptres and exposure time in milliseconds.
    /// </summary>
    public class FovPositionViewModel : BindableBase
    {
        private readonly ExtendedFovWidgetViewModel _widget;
        private ImageSource _liveViewImage;
        private float _angleX;
        private float _angleY;
        private float _rotation;
        private float _focalPower;
        private float _exposureTime;
        private bool _exposureTimeIsEnabled;
        private bool _isAutofocusEnabled = true;

        public FovPositionViewModel(ExtendedFovWidgetViewModel widget, int position)
        {
            _widget = widget;
            Position = position;
        }

        public int Position { get; }

        public ImageSource LiveViewImage
        {
            get => _liveViewImage;
            private set => SetProperty(ref _liveViewImage, value);
        }

        public float AngleX
        {
            get => _angleX;
            set => Edit(ref _angleX, value, EFoVParameters.AngleX, IsWithin(value, FovSetupConstants.AngleMin, FovSetupConstants.AngleMax));
        }

        public float AngleY
        {
            get => _angleY;
            set => Edit(ref _angleY, value, EFoVParameters.AngleY, IsWithin(value, FovSetupConstants.AngleMin, FovSetupConstants.AngleMax));
        }

        public float Rotation
        {
            get => _rotation;
            set => Edit(ref _rotation, value, EFoVParameters.Rotation, IsWithin(value, FovSetupConstants.RotationMin, FovSetupConstants.RotationMax));
        }

        public float FocalPower
        {
            get => _focalPower;
            set => Edit(ref _focalPower, value, EFoVParameters.FocalPower, IsWithin(value, _widget.FocalPowerMinimum, _widget.FocalPowerMaximum));
        }

        public float ExposureTime
        {
            get => _exposureTime;
            set => Edit(ref _exposureTime, value, EFoVParameters.ExposureTime, IsWithin(value, _widget.ExposureTimeMinimum, _widget.ExposureTimeMaximum));
        }

        /// <summary>
        /// On: the position's exposure time, from then on the one its box shows; off: the camera's
        /// continuous auto exposure.
        /// </summary>
        public bool ExposureTimeIsEnabled
        {
            get => _exposureTimeIsEnabled;
            set
            {
                if (SetProperty(ref _exposureTimeIsEnabled, value))
                {
                    _widget.ViewExecutorModule.SetExposureTimeEnabled(Position, value);
                    if (value)
                    {
                        _widget.ViewExecutorModule.ChangeValueInDeviceAsync(Position, EFoVParameters.ExposureTime, _exposureTime,
                            IsWithin(_exposureTime, _widget.ExposureTimeMinimum, _widget.ExposureTimeMaximum));
                    }
                }
            }
        }

        /// <summary>
        /// Whether a click on the live image focuses on the clicked region.
        /// </summary>
        public bool IsAutofocusEnabled
        {
            get => _isAutofocusEnabled;
            set => SetProperty(ref _isAutofocusEnabled, value);
        }

        /// <summary>
        /// Shows the executor's model of the position, without writing it back. An exposure time
        /// the user has not set (0) leaves the camera's one shown.
        /// </summary>
        public void Show(FovImage image)
        {
            LiveViewImage = image.LiveViewImage;
            SetProperty(ref _angleX, image.AngleX, nameof(AngleX));
            SetProperty(ref _angleY, image.AngleY, nameof(AngleY));
            SetProperty(ref _rotation, image.Rotation, nameof(Rotation));
            SetProperty(ref _focalPower, image.FocalPower, nameof(FocalPower));
            SetProperty(ref _exposureTimeIsEnabled, image.ExposureTimeIsEnabled, nameof(ExposureTimeIsEnabled));
            if (image.ExposureTime > 0)
            {
                ShowExposureTime(image.ExposureTime / 1000f);
            }
        }

        public void ShowExposureTime(float exposureTime)
        {
            SetProperty(ref _exposureTime, exposureTime, nameof(ExposureTime));
        }

        private void Edit(ref float storage, float value, EFoVParameters parameter, bool valid, [CallerMemberName] string propertyName = null)
        {
            if (SetProperty(ref storage, value, propertyName))
            {
                _widget.ViewExecutorModule.ChangeValueInDeviceAsync(Position, parameter, value, valid);
            }
        }

        private static bool IsWithin(double value, double minimum, double maximum)
        {
            return value >= minimum && value <= maximum;
        }
    }
}
