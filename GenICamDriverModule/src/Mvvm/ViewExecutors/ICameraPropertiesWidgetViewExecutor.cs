/*
 * Declares the calls the camera properties view model makes on its executor, in two phases. Right
 * after registration the view model awaits the probes and, for each feature found, its limits,
 * then calls GetValuesFromDevice. Afterwards each edited value arrives as an ...InState call
 * followed at once by the matching ...InDevice call. The ...InDevice calls receive the view
 * model's current real-time flag and, for numeric values, whether the value passed its range
 * check.
 */
using System.Threading.Tasks;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GenICamDriverModule.Mvvm.Models;

namespace GenICamDriverModule.Mvvm.ViewExecutors
{
    /// <summary>
    /// The camera properties widget's executor as its view model uses it: a probe (Is...) and the
    /// limits (Get...Min/Max) per feature, a ...InState and a ...InDevice call per edited value, and
    /// SetToDevice and GetValuesFromDevice for all values at once.
    /// </summary>
    public interface ICameraPropertiesWidgetViewExecutor : IWidgetViewExecutor<CameraPropertiesWidgetModel>
    {
        /// <summary>
        /// Started by SetToDeviceCommand, whose delegate does not await the returned task.
        /// </summary>
        Task SetToDevice();

        /// <summary>
        /// Synchronous, and called last by the view model, after every limit read has been awaited.
        /// </summary>
        void GetValuesFromDevice();

        void ChangeExposureTimeInState(float exposureTimeValue);

        /// <summary>
        /// isValid is the view model's check against ExposureTimeMin and ExposureTimeMax; the value
        /// is the view model's double cast to float.
        /// </summary>
        Task ChangeExposureTimeInDeviceAsync(float exposureTimeValue, bool isRealTimeInputEnabled, bool isValid);

        /// <summary>
        /// The exposure limits come back as double and the other float limits as float, matching
        /// the model's property types.
        /// </summary>
        Task<double> GetExposureTimeMin();

        Task<double> GetExposureTimeMax();

        /// <summary>
        /// Has no device counterpart: the flag changes only state, and later ...InDevice calls
        /// receive it as their isRealTimeInputEnabled argument.
        /// </summary>
        void SetRealTimeInput(bool value);

        void SetSelectedAutoExposureOptionInState(string value);

        Task SetSelectedAutoExposureOptionInDevice(string value, bool isRealTimeInputEnabled);

        Task<float> GetFrameRateMin();

        Task<float> GetFrameRateMax();

        Task ChangeFrameRateInDeviceAsync(float frameRateValue, bool isRealTimeInputEnabled, bool isValid);

        void ChangeFrameRateInState(float frameRateValue);

        void SetFrameRateEnabledInState(bool value);

        Task SetFrameRateEnabledInDeviceAsync(bool value, bool isRealTimeInputEnabled);

        void SetSelectedAutoGainOptionInState(string value);

        Task SetSelectedAutoGainOptionInDevice(string value, bool isRealTimeInputEnabled);

        void ChangeGainInState(float gainValue);

        Task ChangeGainInDeviceAsync(float gainValue, bool isRealTimeInputEnabled, bool isValid);

        Task<float> GetGainMin();

        Task<float> GetGainMax();

        void ChangeGammaInState(float gammaValue);

        Task ChangeGammaInDeviceAsync(float gammaValue, bool isRealTimeInputEnabled, bool isValid);

        Task<float> GetGammaMin();

        Task<float> GetGammaMax();

        void ChangeHorizontalBinningInState(int horizontalBinningValue);

        Task ChangeHorizontalBinningInDeviceAsync(int horizontalBinningValue, bool isRealTimeInputEnabled, bool isValid);

        Task<int> GetHorizontalBinningMin();

        Task<int> GetHorizontalBinningMax();

        void SetSelectedHorizontalBinningOptionInState(string selectedHorizontalBinningOption);

        Task SetSelectedHorizontalBinningOptionInDevice(string selectedHorizontalBinningOption, bool isRealTimeInputEnabled);

        /// <summary>
        /// This probe and IsSubSamplingAllowed are awaited, while the exposure, gain, gamma and
        /// frame-rate probes return plain bools.
        /// </summary>
        Task<bool> IsBinningAllowed();

        /// <summary>
        /// Read only when IsBinningAllowed returned true; both axes share that one probe.
        /// </summary>
        Task<int> GetVerticalBinningMin();

        Task<int> GetVerticalBinningMax();

        void ChangeVerticalBinningInState(int verticalBinningValue);

        Task ChangeVerticalBinningInDeviceAsync(int verticalBinningValue, bool isRealTimeInputEnabled, bool isValid);

        void SetSelectedVerticalBinningOptionInState(string selectedVerticalBinningOption);

        Task SetSelectedVerticalBinningOptionInDevice(string selectedVerticalBinningOption, bool isRealTimeInputEnabled);

        void ChangeVerticalSubSamplingInState(int value);

        Task ChangeVerticalSubSamplingInDeviceAsync(int value, bool isRealTimeInputEnabled, bool isValid);

        void ChangeHorizontalSubSamplingInState(int value);

        Task ChangeHorizontalSubSamplingInDeviceAsync(int value, bool isRealTimeInputEnabled, bool isValid);

        Task<bool> IsSubSamplingAllowed();

        Task<int> GetHorizontalSubSamplingMin();

        Task<int> GetHorizontalSubSamplingMax();

        Task<int> GetVerticalSubSamplingMin();

        Task<int> GetVerticalSubSamplingMax();

        /// <summary>
        /// The mirror, switch and option setters take no isValid, as the view model checks no range
        /// for them.
        /// </summary>
        Task SetIsMirrorAroundXInDeviceAsync(bool value, bool isRealTimeInputEnabled);

        void SetIsMirrorAoundXInState(bool value);

        Task SetIsMirrorAroundYInDeviceAsync(bool value, bool isRealTimeInputEnabled);

        void SetIsMirrorAoundYInState(bool value);

        /// <summary>
        /// The width and height limits and the offset minimums are read for every camera, with no
        /// probe first.
        /// </summary>
        Task<int> GetWidthAoIMin();

        Task<int> GetWidthMax();

        void ChangeWidthInState(int widthValue);

        Task ChangeWidthInDeviceAsync(int widthValue, bool isRealTimeInputEnabled, bool isValid);

        void ChangeOffsetXInState(int offsetXValue);

        Task ChangeOffsetXInDeviceAsync(int offsetXValue, bool isRealTimeInputEnabled, bool isValid);

        /// <summary>
        /// There is no offset maximum: the view model derives it from MaxWidthOfAoI − Width.
        /// </summary>
        Task<int> GetOffsetXMin();

        Task<int> GetHeightMin();

        Task<int> GetHeightMax();

        void ChangeHeightInState(int heightValue);

        Task ChangeHeightInDeviceAsync(int heightValue, bool isRealTimeInputEnabled, bool isValid);

        void ChangeOffsetYInState(int offsetYValue);

        Task ChangeOffsetYInDeviceAsync(int offsetYValue, bool isRealTimeInputEnabled, bool isValid);

        Task<int> GetOffsetYMin();

        /// <summary>
        /// Called once at start-up; a false result skips reading the gamma limits.
        /// </summary>
        bool IsGammaPresent();

        bool IsGainPresent();

        bool IsExposureTimeAllowed();

        bool IsFrameRateAllowed();
    }
}
