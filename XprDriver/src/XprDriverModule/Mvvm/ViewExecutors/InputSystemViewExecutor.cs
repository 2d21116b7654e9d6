/*
 * Drives the input system widget by holding an InputSystemModel with waveform parameters for two
 * axes. It loads them from the device controller, regenerates and plots both axis waveforms, and
 * writes them to the device's arbitrary vectors. Loading from the device, through menu action 0 or
 * GetValuesFromDevice, replaces out-of-range readings with defaults and replots without writing.
 * SetToDevice copies the view's values into the model, regenerates, and starts a background save.
 * Only one save runs at a time, guarded by _lock and the model's SaveNotInProgress flag: the flag
 * is cleared when a save starts and set again by the background task when it ends.
 */
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LiveCharts;
using LiveCharts.Defaults;
using MathNet.Numerics;
using MathNet.Numerics.Optimization;
using LorsaLix.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using XprDriver.Dtos;
using XprDriver.Holders;
using XprDriver.Mvvm.Models;
using XprDriver.Services;
using XprDriver.Utils;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Device.Systems;
using XprDriverModuleSdk.Utils;
using static XprDriver.Services.SignalGeneratorService;

namespace XprDriverModule.Mvvm.ViewExecutors
{
    public class InputSystemViewExecutor : AbstractWidgetViewExecutor<InputSystemModel>, IInputSystemViewExecutor
    {
        /// <summary>
        /// Resolved by Unity property injection; the controller is looked up by
        /// WidgetId.ElectronicId on each device operation rather than cached.
        /// </summary>
        [Dependency]
        public IXprDriverDeviceControllerHolder ProductControllerHolder { private get; set; }
        /// <summary>
        /// Builds the sample lists for both axes in GenerateWaveform.
        /// </summary>
        [Dependency]
        public ISignalGeneratorService SignalGeneratorService { private get; set; }

        /// <summary>
        /// Serializes the check-and-clear of SaveNotInProgress in SetVectorsToDevice so two
        /// concurrent saves cannot both start; it is not held during the background vector writes.
        /// </summary>
        private object _lock = new object();

        public override void PostConstructor()
        {
            // The two menu items carry ids 0 and 4, which ExecuteMenuItem dispatches on. Values
            // here are built without the isIconVisible flag that marks fallback defaults
            // elsewhere, and both chart series start empty until a waveform is generated.
            Model = new InputSystemModel(
                 new[] {
                     new ActionButtonContextMenuItem(Resources.Localization.Localization.MenuItems_ReadValuesFromDevice, 0),
                     new ActionButtonContextMenuItem(Resources.Localization.Localization.MenuItems_PopulateByDefaultValues, 4),
                 },
                 new FloatWithIcon(XprConstants.DefaultValues.XprDisplacementDefault), 50,
            new FloatWithIcon(XprConstants.DefaultValues.XprTransitionTimeDefault), new FloatWithIcon(90f), new FloatWithIcon(1f), new FloatWithIcon(XprConstants.DefaultValues.XprDefaultOffset),
            true, new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault), new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault), new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault),
            true, new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault), new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault), new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault),
            new ChartValues<ObservablePoint>(), new ChartValues<ObservablePoint>());
        }

        /// <summary>
        /// Any id other than 0 or 4 is ignored.
        /// </summary>
        public override void ExecuteMenuItem(int actionItemId)
        {
            switch (actionItemId)
            {
                case 0:
                    GetValuesFromDevice();
                    break;
                case 4:
                    PopulateByDefault();
                    break;
            }
        }

        /// <summary>
        /// Resets displacement, transition time and the per-axis SAM, resonance frequency and Q
        /// factor to defaults with the icon shown. Frequency, phase, gain, offset and the axis
        /// running flags keep their values, and nothing is replotted or written to the device.
        /// </summary>
        private void PopulateByDefault()
        {
            Model.Displacement = new FloatWithIcon(XprConstants.DefaultValues.XprDisplacementDefault, isIconVisible: true);
            Model.TransitionTime = new FloatWithIcon(XprConstants.DefaultValues.XprTransitionTimeDefault, isIconVisible: true);
            Model.ResonanceFrequencyAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault, isIconVisible: true);
            Model.ResonanceFrequencyAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault, isIconVisible: true);
            Model.XprSamAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault, isIconVisible: true);
            Model.XprSamAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault, isIconVisible: true);
            Model.QFactorAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault, isIconVisible: true);
            Model.QFactorAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault, isIconVisible: true);

            PropagateModelChange(Model);
        }

        /// <summary>
        /// Reads each parameter through TryToGetValueFromDevice, so a reading outside its limits is
        /// replaced by the default and flagged with the icon rather than rejected.
        /// </summary>
        public void GetValuesFromDevice()
        {
            var xprController = ProductControllerHolder.GetController(WidgetId.ElectronicId);

            Model.Displacement = TryToGetValueFromDevice(xprController.ReadNominalDisplacement(),
                XprConstants.Limits.XprDisplacementMinimum, XprConstants.Limits.XprDisplacementMaximum, XprConstants.DefaultValues.XprDisplacementDefault);

            Model.TransitionTime = TryToGetValueFromDevice(xprController.ReadNominalT75Transition(),
                XprConstants.Limits.XprTransitionTimeMinimum, XprConstants.Limits.XprTransitionTimeMaximum, XprConstants.DefaultValues.XprTransitionTimeDefault);

            Model.XprSamAxis0 = TryToGetValueFromDevice(xprController.ReadXprSam(EChannel.Channel0),
                XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum, XprConstants.DefaultValues.XprSamDefault);

            Model.XprSamAxis1 = TryToGetValueFromDevice(xprController.ReadXprSam(EChannel.Channel1),
                XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum, XprConstants.DefaultValues.XprSamDefault);

            Model.ResonanceFrequencyAxis0 = TryToGetValueFromDevice(xprController.ReadResonanceFrequency(EChannel.Channel0),
                XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum, XprConstants.DefaultValues.XprResonanceFrequencyDefault);

            Model.ResonanceFrequencyAxis1 = TryToGetValueFromDevice(xprController.ReadResonanceFrequency(EChannel.Channel1),
                XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum, XprConstants.DefaultValues.XprResonanceFrequencyDefault);

            Model.QFactorAxis0 = TryToGetValueFromDevice(xprController.ReadQFactor(EChannel.Channel0),
                XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum, XprConstants.DefaultValues.XprQFactorDefault);

            Model.QFactorAxis1 = TryToGetValueFromDevice(xprController.ReadQFactor(EChannel.Channel1),
                XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum, XprConstants.DefaultValues.XprQFactorDefault);

            Model.IsAxis0Running = xprController.ReadInputSignalArbitraryVectorRunning(EChannel.Channel0);
            Model.IsAxis1Running = xprController.ReadInputSignalArbitraryVectorRunning(EChannel.Channel1);
            // True if either axis reports its vector running; for example, axis 0 false and axis 1
            // true gives true.
            Model.WaveformRunning = Model.IsAxis0Running || Model.IsAxis1Running;

            // Replots from the loaded values without writing back to the device.
            GenerateWaveform(false);
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Both axes share frequency, displacement, transition time, gain and offset, and each uses
        /// its own SAM, resonance frequency and Q factor. Axis 0 is fixed at phase 0 while axis 1
        /// takes the model's phase. Polynomial order 14 is passed, and samplingFrequency is left at
        /// the interface default of 10000.
        /// </summary>
        private void GenerateWaveform(bool setToDevice)
        {
            var axis0Values = SignalGeneratorService.GenerateWaveformWithGainOffset(Model.Frequency,
                Model.Displacement.Value, Model.TransitionTime.Value, Model.XprSamAxis0.Value,
                Model.ResonanceFrequencyAxis0.Value, Model.QFactorAxis0.Value, 0, Model.Gain.Value, Model.Offset.Value, 14);

            var axis1Values = SignalGeneratorService.GenerateWaveformWithGainOffset(Model.Frequency,
                Model.Displacement.Value, Model.TransitionTime.Value, Model.XprSamAxis1.Value,
                Model.ResonanceFrequencyAxis1.Value, Model.QFactorAxis1.Value, Model.Phase.Value, Model.Gain.Value, Model.Offset.Value, 14);

            // The plot is updated either way, even when SetVectorsToDevice returns early because a
            // save is already running.
            if (setToDevice)
            {
                SetVectorsToDevice(axis0Values, axis1Values);
            }

            UpdatePlot(axis0Values, axis1Values);
        }

        private void SetVectorsToDevice((List<double> Axis0Times, List<double> Axis0Values) axis0Values,
            (List<double> Axis1Times, List<double> Axis1Values) axis1Values)
        {
            lock (_lock)
            {
				// A save already in progress makes this call return without touching the device;
				// the new waveform is only plotted, not queued.
				if (!Model.SaveNotInProgress)
				{
					return;
				}

				var controller = ProductControllerHolder.GetController(WidgetId.ElectronicId);

				// Staging, unit type and the 10000 Hz sampling frequency are written on the
				// calling thread for both channels, whichever axes run, before any vector data.
				// That rate equals the generator's default sampling frequency used in
				// GenerateWaveform.
				controller.WriteInputSystemStageArbitraryVector(EChannel.Channel0);
				controller.WriteInputSystemStageArbitraryVector(EChannel.Channel1);
				controller.WriteInputSignalArbitraryVectorUnitType(EChannel.Channel0, EUnitType.Current);
				controller.WriteInputSignalArbitraryVectorUnitType(EChannel.Channel1, EUnitType.Current);
				controller.WriteInputSignalArbitraryVectorSamplingFrequency(EChannel.Channel0, 10000f);
				controller.WriteInputSignalArbitraryVectorSamplingFrequency(EChannel.Channel1, 10000f);

				// Cleared inside the lock so a concurrent call sees it and returns at the check
				// above; the background task sets it back.
				Model.SaveNotInProgress = false;
				Model.ProgressVisibility = Visibility.Visible;
				PropagateModelChange(Model);

				// Device writes of full vectors run off the calling thread; the lock is released
				// before they finish. They write the axes chosen for this save, whatever a later
				// request sets on the model meanwhile.
				var isAxis0Running = Model.IsAxis0Running;
				var isAxis1Running = Model.IsAxis1Running;
				Task.Run(() =>
				{
					SaveWaveformToArbitraryVector(axis0Values, axis1Values, controller, isAxis0Running, isAxis1Running);
				});
			}
        }

        /// <summary>
        /// Runs on a thread-pool thread. Only axes flagged running get new vector values. The run
        /// flags for both channels are then written together, so an axis flagged off is written as
        /// not running and receives no new values.
        /// </summary>
        private void SaveWaveformToArbitraryVector(
                    (List<double> Axis0Times, List<double> Axis0Values) axis0Values,
                    (List<double> Axis1Times, List<double> Axis1Values) axis1Values,
                    IXprDriverDeviceController controller, bool isAxis0Running, bool isAxis1Running)
        {
            try
            {
                if (isAxis0Running)
                {
                    controller.WriteArbitraryVectorValues(EChannel.Channel0, NormalizeValues(axis0Values.Axis0Values), 0);
                }

                if (isAxis1Running)
                {
                    controller.WriteArbitraryVectorValues(EChannel.Channel1, NormalizeValues(axis1Values.Axis1Values), 0);
                }

                controller.WriteInputSignalArbitraryVectorRunning(isAxis0Running, isAxis1Running);
                ShowNotification(Resources.Localization.Localization.ValuesWriteSuccess, ENotificationType.Success, 5000);

                // The model is marked running when an axis runs, as the device then reports it.
                Model.WaveformRunning = isAxis0Running || isAxis1Running;
            }
            catch (Exception)
            {
                // Any exception from a vector write or the run-flag write lands here;
                // WaveformRunning then keeps its previous value, and the notification is the only
                // report.
                ShowNotification(Resources.Localization.Localization.ValuesWriteFailed, ENotificationType.Error, 5000);
            }

            // Whether the writes succeeded or threw, saving is possible again.
			Model.SaveNotInProgress = true;
			Model.ProgressVisibility = Visibility.Hidden;
			// This propagation is issued from the background thread, not the caller's.
			PropagateModelChange(Model);
        }

        /// <summary>
        /// Each sample is cast to float first and then scaled, so sample s is written as (float)s ×
        /// XprGainFactor + XprDefaultOffset. The model's own Gain and Offset go to the generator
        /// instead, and this fixed scaling is applied on top of them.
        /// </summary>
        private List<float> NormalizeValues(List<double> currentValues)
        {
            return currentValues.Select(currentValue => (float)currentValue * XprConstants.DefaultValues.XprGainFactor + XprConstants.DefaultValues.XprDefaultOffset).ToList();
        }

        /// <summary>
        /// Overwrites the model with every value from the view, then regenerates with setToDevice
        /// true. The vector writes continue in the background, so this returns before the device
        /// holds the new vectors. WaveformRunning is updated only once that save succeeds.
        /// </summary>
        public void SetToDevice(int frequency, FloatWithIcon displacement,
            FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset,
            FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0,
            FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1, FloatWithIcon xprQFactor1,
            bool isAxis0Running, bool isAxis1Running)
        {
            Model.Frequency = frequency;
            Model.Displacement = displacement;
            Model.TransitionTime = transitionTime;
            Model.Gain = gain;
            Model.Offset = offset;
            Model.XprSamAxis0 = xprSam0;
            Model.XprSamAxis1 = xprSam1;
            Model.Phase = phase;
            Model.QFactorAxis0 = xprQFactor0;
            Model.QFactorAxis1 = xprQFactor1;
            Model.ResonanceFrequencyAxis0 = xprResonanceFrequency0;
            Model.ResonanceFrequencyAxis1 = xprResonanceFrequency1;
            Model.IsAxis0Running = isAxis0Running;
            Model.IsAxis1Running = isAxis1Running;

            GenerateWaveform(true);
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Writes false for both channels and clears WaveformRunning, without waiting for or
        /// checking a save in progress.
        /// </summary>
        public void StopWaveform()
        {
            ProductControllerHolder.GetController(WidgetId.ElectronicId).WriteInputSignalArbitraryVectorRunning(false, false);
            Model.WaveformRunning = false;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Bounds are inclusive: with limits 0 and 10, readings 0 and 10 are kept, while 10.5
        /// becomes the default with the icon visible. A NaN reading fails both comparisons and also
        /// falls back to the default.
        /// </summary>
        private FloatWithIcon TryToGetValueFromDevice(float value, float minimum, float maximum, float defaultValue)
        {
            if (IsInRange(value, minimum, maximum))
            {
                return new FloatWithIcon(value);
            }

            return new FloatWithIcon(defaultValue, isIconVisible: true);
        }

        private bool IsInRange(float value, float minimum, float maximum)
        {
            return value >= minimum && value <= maximum;
        }

        /// <summary>
        /// Each time is paired with the value at the same index, so a values list must be at least
        /// as long as its times list. Values are multiplied by 1000 for display only; the written
        /// vectors use the unscaled samples. New ChartValues replace each series rather than
        /// updating it in place.
        /// </summary>
        private void UpdatePlot((List<double> Axis0Times, List<double> Axis0Values) axis0Values,
                (List<double> Axis1Times, List<double> Axis1Values) axis1Values)
        {
            var points0 = axis0Values.Axis0Times.Select((tim, index) => new ObservablePoint(tim, axis0Values.Axis0Values[index] * 1000d));
            var points1 = axis1Values.Axis1Times.Select((tim, index) => new ObservablePoint(tim, axis1Values.Axis1Values[index] * 1000d));
            Model.VectorPoints0 = new ChartValues<ObservablePoint>(points0);
            Model.VectorPoints1 = new ChartValues<ObservablePoint>(points1);
        }
    }
}
