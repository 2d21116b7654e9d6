/*
 * Holds the values the camera properties view model binds to and checks against, as plain settable
 * properties. The view model copies each current value into its own fields when
 * OnViewExecutorChange receives this model. It reads the limits here to decide whether an edited
 * value is within range, and its edits come back through the executor's ...InState calls.
 */
using System.Collections.Generic;
using GeneralModuleUi.Mvvm.Module.Model;

namespace GenICamDriverModule.Mvvm.Models
{
    /// <summary>
    /// The camera's settings as the widget shows them, their limits, and whether the camera has
    /// each feature (the Is...Allowed flags, which the executor's probes fill).
    /// </summary>
    public class CameraPropertiesWidgetModel : AbstractWidgetModel
    {
        /// <summary>
        /// Only the real-time flag, the option lists and the selections are set here; every numeric
        /// value, limit and Is...Allowed flag starts at its default of 0 or false until something
        /// sets it afterwards.
        /// </summary>
        public CameraPropertiesWidgetModel(ActionButtonContextMenuItem[] modelContextMenuItems, bool isRealTimeInputEnabled,
            List<string> autoExposureOptions, string selectedAutoExposureOption, string selectedAutoGainOption,
            List<string> binningOptions, string selectedHorizontalBinningOption, string selectedVerticalBinningOption)
            : base(modelContextMenuItems)
        {
            IsRealTimeInputEnabled = isRealTimeInputEnabled;
            AutoExposureOptions = autoExposureOptions;
            SelectedAutoExposureOption = selectedAutoExposureOption;
            SelectedAutoGainOption = selectedAutoGainOption;
            BinningOptions = binningOptions;
            SelectedHorizontalBinningOption = selectedHorizontalBinningOption;
            SelectedVerticalBinningOption = selectedVerticalBinningOption;
        }

        /// <summary>
        /// When set, each edited value is written to the camera at once; otherwise only by
        /// SetToDevice.
        /// </summary>
        public bool IsRealTimeInputEnabled { get; set; }

        /// <summary>
        /// Get-only, so the list instance is fixed at construction, though its entries can still
        /// change.
        /// </summary>
        public List<string> AutoExposureOptions { get; }

        /// <summary>
        /// A single list is given for both binning selections, horizontal and vertical.
        /// </summary>
        public List<string> BinningOptions { get; }

        public string SelectedAutoExposureOption { get; set; }

        public string SelectedAutoGainOption { get; set; }

        public string SelectedHorizontalBinningOption { get; set; }

        public string SelectedVerticalBinningOption { get; set; }

        /// <summary>
        /// Held as double, while the executor takes exposure time as float; the view model casts
        /// when it passes an edit on.
        /// </summary>
        public double ExposureTime { get; set; }

        public double ExposureTimeMin { get; set; }

        public double ExposureTimeMax { get; set; }

        public double Gain { get; set; }

        /// <summary>
        /// The gain, gamma and frame-rate limits are float while their values are double; the view
        /// model's range check widens them to double.
        /// </summary>
        public float GainMin { get; set; }

        public float GainMax { get; set; }

        public double Gamma { get; set; }

        public float GammaMin { get; set; }

        public float GammaMax { get; set; }

        public bool IsFrameRateEnabled { get; set; }

        public double FrameRate { get; set; }

        public float FrameRateMin { get; set; }

        public float FrameRateMax { get; set; }

        public int HorizontalBinning { get; set; }

        public int HorizontalBinningMin { get; set; }

        public int HorizontalBinningMax { get; set; }

        public int VerticalBinning { get; set; }

        public int VerticalBinningMin { get; set; }

        public int VerticalBinningMax { get; set; }

        /// <summary>
        /// Long here but int in its limits and in the view model, which casts it to int when
        /// showing the model.
        /// </summary>
        public long HorizontalSubSampling { get; set; }

        public int HorizontalSubSamplingMin { get; set; }

        public int HorizontalSubSamplingMax { get; set; }

        public long VerticalSubSampling { get; set; }

        public int VerticalSubSamplingMin { get; set; }

        public int VerticalSubSamplingMax { get; set; }

        public bool IsMirrorAroundX { get; set; }

        public bool IsMirrorAroundY { get; set; }

        public int Width { get; set; }

        public int WidthMin { get; set; }

        /// <summary>
        /// Width has no maximum of its own: the view model accepts widths up to MaxWidthOfAoI minus
        /// OffsetX, e.g. 2048 − 100 = 1948.
        /// </summary>
        public int MaxWidthOfAoI { get; set; }

        public int Height { get; set; }

        public int HeightMin { get; set; }

        public int MaxHeightOfAoI { get; set; }

        /// <summary>
        /// Offsets have only a minimum here; the view model takes the upper bound as MaxWidthOfAoI
        /// − Width (or MaxHeightOfAoI − Height), so offset plus size stays within the area.
        /// </summary>
        public int OffsetX { get; set; }

        public int OffsetXMin { get; set; }

        public int OffsetY { get; set; }

        public int OffsetYMin { get; set; }

        /// <summary>
        /// The shown view model never reads these flags; it calls the executor's probes instead.
        /// </summary>
        public bool IsExposureTimeAllowed { get; set; }

        public bool IsGainAllowed { get; set; }

        public bool IsGammaAllowed { get; set; }

        public bool IsFrameRateAllowed { get; set; }

        public bool IsBinningAllowed { get; set; }

        public bool IsSubSamplingAllowed { get; set; }

        public bool IsMirroringAllowed { get; set; }
    }
}
