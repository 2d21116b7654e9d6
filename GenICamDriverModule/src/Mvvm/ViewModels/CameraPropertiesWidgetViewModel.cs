/*
 * Sits between the camera properties view and its executor. Each bound property keeps its own
 * backing field and routes user edits through one helper, which updates the executor's state and
 * then starts the matching device write. Two flows share the fields. On registration a background
 * task reads feature probes and limits, then asks for the current values. When
 * OnViewExecutorChange receives a model, its values are copied into the properties with a flag
 * raised, so the copy is not sent back. Range checks use the model's limits and, for the area of
 * interest, the current size and offsets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GenICamDriverModule.Mvvm.Models;
using GenICamDriverModule.Mvvm.ViewExecutors;
using Prism.Commands;

namespace GenICamDriverModule.Mvvm.ViewModels
{
    /// <summary>
    /// The camera properties widget. Once registered it asks the executor which features the
    /// camera has, their limits and their values. Each value the user edits goes into the
    /// executor's model, and to the camera as the executor decides: at once when real-time input
    /// is on and the value lies within the camera's limits, else with SetToDeviceCommand.
    /// </summary>
    public class CameraPropertiesWidgetViewModel :
        AbstractWidgetViewModel<ICameraPropertiesWidgetViewExecutor, CameraPropertiesWidgetModel, CameraPropertiesWidgetViewModel>
    {
        /// <summary>
        /// Null until the first OnViewExecutorChange call.
        /// </summary>
        private CameraPropertiesWidgetModel _model;
        /// <summary>
        /// True only while OnViewExecutorChange copies the model into the properties; Edit then
        /// updates the field but calls neither executor method.
        /// </summary>
        private bool _isShowingModel;
        /// <summary>
        /// The backing fields below hold what the view shows; each changes only through Edit, so
        /// the executor hears only of user edits.
        /// </summary>
        private bool _isRealTimeInputEnabled;
        private double _exposureTime;
        private string _selectedAutoExposureOption;
        private double _gain;
        private string _selectedAutoGainOption;
        private double _gamma;
        private bool _isFrameRateEnabled;
        private double _frameRate;
        private int _horizontalBinning;
        private string _selectedHorizontalBinningOption;
        private int _verticalBinning;
        private string _selectedVerticalBinningOption;
        private int _horizontalSubSampling;
        private int _verticalSubSampling;
        private bool _isMirrorAroundX;
        private bool _isMirrorAroundY;
        private int _width;
        private int _height;
        private int _offsetX;
        private int _offsetY;

        public CameraPropertiesWidgetViewModel()
        {
            // The delegate starts SetToDevice and drops the returned task, so the command
            // completes before the camera writes do.
            SetToDeviceCommand = new DelegateCommand(() => ViewExecutorModule.SetToDevice());
        }

        public ICommand SetToDeviceCommand { get; }

        /// <summary>
        /// The executor's model: the option lists, the limits and the Is...Allowed flags.
        /// </summary>
        public CameraPropertiesWidgetModel Model => _model;

        public bool IsRealTimeInputEnabled
        {
            get => _isRealTimeInputEnabled;
            // The device step is an already completed task: turning real-time input on or off
            // writes nothing to the camera.
            set => Edit(ref _isRealTimeInputEnabled, value, ViewExecutorModule.SetRealTimeInput, _ => Task.CompletedTask);
        }

        public double ExposureTime
        {
            get => _exposureTime;
            // Exposure, gain, gamma and frame rate are doubles here but go to the executor as
            // floats; the range check uses the double, e.g. 10.0 against ExposureTimeMin 20 and
            // ExposureTimeMax 1000000 gives isValid false.
            set => Edit(ref _exposureTime, value, edited => ViewExecutorModule.ChangeExposureTimeInState((float) edited),
                edited => ViewExecutorModule.ChangeExposureTimeInDeviceAsync((float) edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.ExposureTimeMin, Model.ExposureTimeMax)));
        }

        public string SelectedAutoExposureOption
        {
            get => _selectedAutoExposureOption;
            // Option selections and switches pass no range check; the device call gets only the
            // value and the real-time flag.
            set => Edit(ref _selectedAutoExposureOption, value, ViewExecutorModule.SetSelectedAutoExposureOptionInState,
                edited => ViewExecutorModule.SetSelectedAutoExposureOptionInDevice(edited, IsRealTimeInputEnabled));
        }

        public double Gain
        {
            get => _gain;
            set => Edit(ref _gain, value, edited => ViewExecutorModule.ChangeGainInState((float) edited),
                edited => ViewExecutorModule.ChangeGainInDeviceAsync((float) edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.GainMin, Model.GainMax)));
        }

        public string SelectedAutoGainOption
        {
            get => _selectedAutoGainOption;
            set => Edit(ref _selectedAutoGainOption, value, ViewExecutorModule.SetSelectedAutoGainOptionInState,
                edited => ViewExecutorModule.SetSelectedAutoGainOptionInDevice(edited, IsRealTimeInputEnabled));
        }

        public double Gamma
        {
            get => _gamma;
            set => Edit(ref _gamma, value, edited => ViewExecutorModule.ChangeGammaInState((float) edited),
                edited => ViewExecutorModule.ChangeGammaInDeviceAsync((float) edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.GammaMin, Model.GammaMax)));
        }

        public bool IsFrameRateEnabled
        {
            get => _isFrameRateEnabled;
            set => Edit(ref _isFrameRateEnabled, value, ViewExecutorModule.SetFrameRateEnabledInState,
                edited => ViewExecutorModule.SetFrameRateEnabledInDeviceAsync(edited, IsRealTimeInputEnabled));
        }

        public double FrameRate
        {
            get => _frameRate;
            set => Edit(ref _frameRate, value, edited => ViewExecutorModule.ChangeFrameRateInState((float) edited),
                edited => ViewExecutorModule.ChangeFrameRateInDeviceAsync((float) edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.FrameRateMin, Model.FrameRateMax)));
        }

        public int HorizontalBinning
        {
            get => _horizontalBinning;
            set => Edit(ref _horizontalBinning, value, ViewExecutorModule.ChangeHorizontalBinningInState,
                edited => ViewExecutorModule.ChangeHorizontalBinningInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.HorizontalBinningMin, Model.HorizontalBinningMax)));
        }

        public string SelectedHorizontalBinningOption
        {
            get => _selectedHorizontalBinningOption;
            set => Edit(ref _selectedHorizontalBinningOption, value, ViewExecutorModule.SetSelectedHorizontalBinningOptionInState,
                edited => ViewExecutorModule.SetSelectedHorizontalBinningOptionInDevice(edited, IsRealTimeInputEnabled));
        }

        public int VerticalBinning
        {
            get => _verticalBinning;
            set => Edit(ref _verticalBinning, value, ViewExecutorModule.ChangeVerticalBinningInState,
                edited => ViewExecutorModule.ChangeVerticalBinningInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.VerticalBinningMin, Model.VerticalBinningMax)));
        }

        public string SelectedVerticalBinningOption
        {
            get => _selectedVerticalBinningOption;
            set => Edit(ref _selectedVerticalBinningOption, value, ViewExecutorModule.SetSelectedVerticalBinningOptionInState,
                edited => ViewExecutorModule.SetSelectedVerticalBinningOptionInDevice(edited, IsRealTimeInputEnabled));
        }

        public int HorizontalSubSampling
        {
            get => _horizontalSubSampling;
            set => Edit(ref _horizontalSubSampling, value, ViewExecutorModule.ChangeHorizontalSubSamplingInState,
                edited => ViewExecutorModule.ChangeHorizontalSubSamplingInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.HorizontalSubSamplingMin, Model.HorizontalSubSamplingMax)));
        }

        public int VerticalSubSampling
        {
            get => _verticalSubSampling;
            set => Edit(ref _verticalSubSampling, value, ViewExecutorModule.ChangeVerticalSubSamplingInState,
                edited => ViewExecutorModule.ChangeVerticalSubSamplingInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.VerticalSubSamplingMin, Model.VerticalSubSamplingMax)));
        }

        public bool IsMirrorAroundX
        {
            get => _isMirrorAroundX;
            set => Edit(ref _isMirrorAroundX, value, ViewExecutorModule.SetIsMirrorAoundXInState,
                edited => ViewExecutorModule.SetIsMirrorAroundXInDeviceAsync(edited, IsRealTimeInputEnabled));
        }

        public bool IsMirrorAroundY
        {
            get => _isMirrorAroundY;
            set => Edit(ref _isMirrorAroundY, value, ViewExecutorModule.SetIsMirrorAoundYInState,
                edited => ViewExecutorModule.SetIsMirrorAroundYInDeviceAsync(edited, IsRealTimeInputEnabled));
        }

        public int Width
        {
            get => _width;
            // The upper bound shrinks with the offset: with MaxWidthOfAoI 2048 and OffsetX 100, a
            // width of 1948 passes and 1949 does not.
            set => Edit(ref _width, value, ViewExecutorModule.ChangeWidthInState,
                edited => ViewExecutorModule.ChangeWidthInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.WidthMin, Model.MaxWidthOfAoI - OffsetX)));
        }

        public int Height
        {
            get => _height;
            // The same rule holds on the vertical axis: Height may reach MaxHeightOfAoI minus
            // OffsetY.
            set => Edit(ref _height, value, ViewExecutorModule.ChangeHeightInState,
                edited => ViewExecutorModule.ChangeHeightInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.HeightMin, Model.MaxHeightOfAoI - OffsetY)));
        }

        public int OffsetX
        {
            get => _offsetX;
            // The offset's bound is the space left beside the current width, e.g. 2048 − 1900 =
            // 148, so an offset of 200 with width 1900 is sent as not valid. The order of edits
            // therefore matters: shrinking the width first lets a larger offset pass.
            set => Edit(ref _offsetX, value, ViewExecutorModule.ChangeOffsetXInState,
                edited => ViewExecutorModule.ChangeOffsetXInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.OffsetXMin, Model.MaxWidthOfAoI - Width)));
        }

        public int OffsetY
        {
            get => _offsetY;
            set => Edit(ref _offsetY, value, ViewExecutorModule.ChangeOffsetYInState,
                edited => ViewExecutorModule.ChangeOffsetYInDeviceAsync(edited, IsRealTimeInputEnabled,
                    IsWithin(edited, Model.OffsetYMin, Model.MaxHeightOfAoI - Height)));
        }

        public override void OnViewExecutorChange(CameraPropertiesWidgetModel model)
        {
            // Raised first so each assignment below only refreshes the field and its binding,
            // without writing back to the executor or the camera.
            _isShowingModel = true;
            // Replaced before the bindings refresh, so views reading Model's limits and option
            // lists see the new instance.
            _model = model;
            RaisePropertyChanged(nameof(Model));
            // Copied through the properties, not the fields, so the view is notified of each value
            // that differs.
            IsRealTimeInputEnabled = model.IsRealTimeInputEnabled;
            ExposureTime = model.ExposureTime;
            SelectedAutoExposureOption = model.SelectedAutoExposureOption;
            Gain = model.Gain;
            SelectedAutoGainOption = model.SelectedAutoGainOption;
            Gamma = model.Gamma;
            IsFrameRateEnabled = model.IsFrameRateEnabled;
            FrameRate = model.FrameRate;
            HorizontalBinning = model.HorizontalBinning;
            SelectedHorizontalBinningOption = model.SelectedHorizontalBinningOption;
            VerticalBinning = model.VerticalBinning;
            SelectedVerticalBinningOption = model.SelectedVerticalBinningOption;
            // The model holds sub-sampling as long; the cast narrows it to the int the property
            // binds.
            HorizontalSubSampling = (int) model.HorizontalSubSampling;
            VerticalSubSampling = (int) model.VerticalSubSampling;
            IsMirrorAroundX = model.IsMirrorAroundX;
            IsMirrorAroundY = model.IsMirrorAroundY;
            Width = model.Width;
            Height = model.Height;
            OffsetX = model.OffsetX;
            OffsetY = model.OffsetY;
            // Cleared last; from here on any property change counts as a user edit.
            _isShowingModel = false;
        }

        public override void PostRegistration()
        {
            // The read runs in the background and its task is discarded, so registration returns
            // before the camera has answered.
            _ = ReadCameraAsync();
        }

        /// <summary>
        /// The probes come first: the limits are read only for the features the camera has, and
        /// GetValuesFromDevice and SetToDevice go by the flags the probes set.
        /// </summary>
        private async Task ReadCameraAsync()
        {
            var executor = ViewExecutorModule;
            // A feature whose probe is false keeps the limits the model already holds, 0 and 0 in
            // a newly built model, so IsWithin then accepts only 0 for it.
            if (executor.IsExposureTimeAllowed())
            {
                await executor.GetExposureTimeMin();
                await executor.GetExposureTimeMax();
            }

            if (executor.IsGainPresent())
            {
                await executor.GetGainMin();
                await executor.GetGainMax();
            }

            if (executor.IsGammaPresent())
            {
                await executor.GetGammaMin();
                await executor.GetGammaMax();
            }

            if (executor.IsFrameRateAllowed())
            {
                await executor.GetFrameRateMin();
                await executor.GetFrameRateMax();
            }

            // One probe covers both axes, so the horizontal and vertical limits are read together.
            if (await executor.IsBinningAllowed())
            {
                await executor.GetHorizontalBinningMin();
                await executor.GetHorizontalBinningMax();
                await executor.GetVerticalBinningMin();
                await executor.GetVerticalBinningMax();
            }

            if (await executor.IsSubSamplingAllowed())
            {
                await executor.GetHorizontalSubSamplingMin();
                await executor.GetHorizontalSubSamplingMax();
                await executor.GetVerticalSubSamplingMin();
                await executor.GetVerticalSubSamplingMax();
            }

            // The area-of-interest limits are read for every camera; the upper bounds for the
            // offsets come from the setters' arithmetic instead.
            await executor.GetWidthAoIMin();
            await executor.GetWidthMax();
            await executor.GetHeightMin();
            await executor.GetHeightMax();
            await executor.GetOffsetXMin();
            await executor.GetOffsetYMin();
            // Not awaited, as it returns nothing; it runs only after every limit read above has
            // finished.
            executor.GetValuesFromDevice();
        }

        /// <summary>
        /// A value the user edited goes into the executor's model and on to the camera; a value
        /// shown from the model goes no further.
        /// </summary>
        private void Edit<T>(ref T storage, T value, Action<T> changeInState, Func<T, Task> changeInDevice,
            [CallerMemberName] string propertyName = null)
        {
            // The executor is called only when SetProperty reports a change and no model is being
            // shown; setting a property to its current value sends nothing.
            if (SetProperty(ref storage, value, propertyName) && !_isShowingModel)
            {
                // The state is updated first, so the executor's model already holds the value when
                // the device step runs.
                changeInState(value);
                // The returned task is not awaited, so the setter returns while the write may
                // still be running.
                changeInDevice(value);
            }
        }

        /// <summary>
        /// Both bounds are inclusive: with limits 1 and 4, the values 1 and 4 pass and 0 or 5 do
        /// not; NaN fails both comparisons and is never within.
        /// </summary>
        private static bool IsWithin(double value, double minimum, double maximum)
        {
            return value >= minimum && value <= maximum;
        }
    }
}
