/*
 * Builds per-axis current waveforms for a two-axis actuator widget from the model's parameters,
 * checks them against a current limit, plots them, and can write them to the device on a
 * background task. Derived executors supply the device-specific parts: sampling rate,
 * normalization gain, vector setup and writing, stopping, and reading values back. SetToDevice and
 * StopWaveform copy the view's parameters into Model and then publish it through
 * PropagateModelChange. Calibration values come from EEPROM readers that turn stored codes into
 * scaled floats, and a default is used when a value is out of range or the model is
 * single-channel. Device writes are gated by Model.SaveNotInProgress, which is checked and cleared
 * under a lock, so only one background write runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralXprActuatorsModule.Dtos;
using GeneralXprActuatorsModule.Extensions;
using GeneralXprActuatorsModule.Mvvm.Models;
using GeneralXprActuatorsModule.Resources;
using GeneralXprActuatorsModule.Services;
using GeneralXprActuatorsModule.Utils;
using LiveCharts.Defaults;
using LorsaLix.Dtos;
using Unity.Attributes;
namespace GeneralXprActuatorsModule.Mvvm.ViewExecutors {
    public abstract class AbstractXprInputSystemViewExecutor<TModel> : AbstractWidgetViewExecutor<TModel>, IGeneralXprInputSystemViewExecutor<TModel>
        where TModel : AbstractXprInputSystemModel {
        /// <summary>
        /// Unity sets this injected service through the public setter. Only this class reads it,
        /// through the private getter.
        /// </summary>
        [Dependency]
        public ISignalGeneratorService SignalGeneratorService { private get; set; }
        /// <summary>
        /// Guards the check-and-clear of Model.SaveNotInProgress in SetVectorsToDevice. The
        /// background task sets the flag back to true without taking this lock.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Menu actions run only when Model.IsXpr is true. Only ids 0 (read from device) and 4
        /// (restore defaults) are handled, and any other id does nothing.
        /// </summary>
        public override void ExecuteMenuItem(int actionItemId) {
            if (Model.IsXpr) {
                switch (actionItemId) {
                    case 0:
                        GetValuesFromDevice();
                        break;
                    case 4:
                        PopulateByDefault();
                        break;
                }
            }
        }

        /// <summary>
        /// Resets each calibration and shape field to the single-channel or dual-channel default
        /// set. Every value is flagged true, the same flag TryToGetValueFromDevice uses for a
        /// fallback. Frequency, phase, gain and offset are left unchanged.
        /// </summary>
        private void PopulateByDefault() {
            if (Model.IsSingleChannel) {
                Model.Displacement = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprDisplacementDefault, true);
                Model.TransitionTime = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprTransitionTimeDefault, true);
                Model.ResonanceFrequencyAxis0 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprResonanceFrequencyDefault, true);
                Model.ResonanceFrequencyAxis1 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprResonanceFrequencyDefault, true);
                Model.XprSamAxis0 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprSamDefault, true);
                Model.XprSamAxis1 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprSamDefault, true);
                Model.QFactorAxis0 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprQFactorDefault, true);
                Model.QFactorAxis1 = new FloatWithIcon(XprConstants.SingleChannelDefaultValues.XprQFactorDefault, true);
            } else {
                Model.Displacement = new FloatWithIcon(XprConstants.DefaultValues.XprDisplacementDefault, true);
                Model.TransitionTime = new FloatWithIcon(XprConstants.DefaultValues.XprTransitionTimeDefault, true);
                Model.ResonanceFrequencyAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault, true);
                Model.ResonanceFrequencyAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprResonanceFrequencyDefault, true);
                Model.XprSamAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault, true);
                Model.XprSamAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprSamDefault, true);
                Model.QFactorAxis0 = new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault, true);
                Model.QFactorAxis1 = new FloatWithIcon(XprConstants.DefaultValues.XprQFactorDefault, true);
            }
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Generates both axes with the same frequency, displacement, gain and offset. Axis 0
        /// always uses phase 0 and axis 1 uses Model.Phase, so the phase is the offset between the
        /// axes. With setToDevice false the result is only plotted.
        /// </summary>
        protected void GenerateWaveform(bool setToDevice) {
            var type = StringToWaveformType(Model.SelectedWaveformType);
            GeneratedWaveformDto axis0Values, axis1Values;
            var samplingRate = GetSamplingRate();
            // Any waveform name other than the square one takes the circular branch. The square
            // generator also takes the transition time and returns up and down transition lists,
            // while the circular result is wrapped with null transitions.
            if (type == EWaveformType.Square) {
                axis0Values = SignalGeneratorService.GenerateSquareWaveformWithGainOffset(Model.Frequency, Model.Displacement.Value,
                    Model.TransitionTime.Value, Model.XprSamAxis0.Value, Model.ResonanceFrequencyAxis0.Value, Model.QFactorAxis0.Value, 0,
                    Model.Gain.Value, Model.Offset.Value, 14, samplingRate);
                axis1Values = SignalGeneratorService.GenerateSquareWaveformWithGainOffset(Model.Frequency, Model.Displacement.Value,
                    Model.TransitionTime.Value, Model.XprSamAxis1.Value, Model.ResonanceFrequencyAxis1.Value, Model.QFactorAxis1.Value, Model.Phase.Value,
                    Model.Gain.Value, Model.Offset.Value, 14, samplingRate);
            } else {
                axis0Values = new GeneratedWaveformDto(
                    SignalGeneratorService.GenerateCircularWaveformWithGainOffset(Model.Frequency, Model.Displacement.Value,
                     Model.XprSamAxis0.Value, Model.ResonanceFrequencyAxis0.Value, Model.QFactorAxis0.Value, 0,
                    Model.Gain.Value, Model.Offset.Value, 1, samplingRate), null, null);
                axis1Values = new GeneratedWaveformDto(
                    SignalGeneratorService.GenerateCircularWaveformWithGainOffset(Model.Frequency, Model.Displacement.Value,
                    Model.XprSamAxis1.Value, Model.ResonanceFrequencyAxis1.Value, Model.QFactorAxis1.Value, Model.Phase.Value,
                    Model.Gain.Value, Model.Offset.Value, 1, samplingRate), null, null);
            }

            // Checked before anything is written or plotted, so a waveform over the limit leaves
            // both the device and the chart unchanged. Axis 1 is ignored in single-channel mode.
            // Max() throws on an empty list, and SetToDevice catches that as a generation failure.
            if (axis0Values.Waveform.Item2.Max() > XprConstants.MaxCurrent ||
                (axis1Values.Waveform.Item2.Max() > XprConstants.MaxCurrent && !Model.IsSingleChannel)) {
                ShowNotification(string.Format(Localization.WaveformGreaterThanMaxCurrent, XprConstants.MaxCurrent), ENotificationType.Error);
                return;
            }
            if (setToDevice) {
                SetVectorsToDevice(axis0Values, axis1Values);
            }
            UpdatePlot(axis0Values.Waveform, axis1Values.Waveform);
        }

        /// <summary>
        /// If a save is already in progress the call returns silently. Otherwise
        /// SetArbitraryVectorValues runs on the calling thread, the flag is cleared and the
        /// progress indicator shown, and only then is the write started on the thread pool.
        /// </summary>
        private void SetVectorsToDevice(GeneratedWaveformDto axis0Values, GeneratedWaveformDto axis1Values) {
            lock (_lock) {
                if (!Model.SaveNotInProgress) return;
                SetArbitraryVectorValues();
                Model.SaveNotInProgress = false;
                Model.ProgressVisibility = Visibility.Visible;
                PropagateModelChange(Model);
                // The task is not awaited. Its failures are caught inside
                // SaveWaveformToArbitraryVector and shown as a notification.
                Task.Run(() => SaveWaveformToArbitraryVector(axis0Values, axis1Values));
            }
        }

        /// <summary>
        /// Only the current values and transitions are scaled. The time axis is passed through
        /// unchanged, and null transitions from circular waveforms stay null because
        /// NormalizeValues passes null through.
        /// </summary>
        private void SaveWaveformToArbitraryVector(GeneratedWaveformDto axis0Values, GeneratedWaveformDto axis1Values) {
            try {
                WriteVectorValuesAndStart(
                    new GeneratedWaveformDto((axis0Values.Waveform.Item1, NormalizeValues(axis0Values.Waveform.Item2)),
                        NormalizeValues(axis0Values.UpTransition), NormalizeValues(axis0Values.DownTransition)),
                    new GeneratedWaveformDto((axis1Values.Waveform.Item1, NormalizeValues(axis1Values.Waveform.Item2)),
                        NormalizeValues(axis1Values.UpTransition), NormalizeValues(axis1Values.DownTransition)));
                ShowNotification(Localization.ValuesWriteSuccess, ENotificationType.Success);
                // Set only after a write succeeds. A failed write leaves WaveformRunning as it
                // was.
                Model.WaveformRunning = true;
            }
            catch {
                ShowNotification(Localization.WaveformGenerationFailedError, ENotificationType.Error);
            }
            // Runs after both success and failure, so a later SetVectorsToDevice can start a new
            // write and the progress indicator is hidden again.
            Model.SaveNotInProgress = true;
            Model.ProgressVisibility = Visibility.Hidden;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Factor that NormalizeValues applies to every current value before it is written to the
        /// device.
        /// </summary>
        protected abstract float DriverNormalizationGain { get; }

        /// <summary>
        /// Passed to both waveform generators, so it sets the time step of every generated point.
        /// </summary>
        protected abstract float GetSamplingRate();

        /// <summary>
        /// Scales each value by DriverNormalizationGain. For example, a gain of 2 turns [0.1, 0.2]
        /// into [0.2, 0.4]. A null list returns null rather than throwing.
        /// </summary>
        protected List<double> NormalizeValues(List<double> currentValues) {
            return currentValues?.Select(currentValue => (currentValue * DriverNormalizationGain) + 0).ToList();
        }

        /// <summary>
        /// Called under the lock on the calling thread, before the background write starts.
        /// </summary>
        protected abstract void SetArbitraryVectorValues();

        /// <summary>
        /// Runs on a thread-pool task. Any exception it throws is reported as a waveform generation
        /// failure.
        /// </summary>
        protected abstract void WriteVectorValuesAndStart(GeneratedWaveformDto axis0CurrentList, GeneratedWaveformDto axis1CurrentList);

        /// <summary>
        /// Marks both axes as running in the model only. Nothing is sent to the device.
        /// </summary>
        public void SetTogglesToChecked() {
            Model.IsAxis0Running = true;
            Model.IsAxis1Running = true;
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Copies every view parameter into Model before generating, so the model keeps the new
        /// values even when generation fails or the current limit rejects the waveform. The model
        /// is published after the attempt in either case.
        /// </summary>
        public void SetToDevice(string waveformType, int frequency, FloatWithIcon displacement, FloatWithIcon transitionTime,
            FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset, FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0,
            FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1, FloatWithIcon xprQFactor1, bool isAxis0Running, bool isAxis1Running) {
            Model.SelectedWaveformType = waveformType;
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
            try {
                GenerateWaveform(true);
            } catch {
                ShowNotification(Localization.WaveformGenerationFailedError, ENotificationType.Error);
            }
            PropagateModelChange(Model);
        }

        /// <summary>
        /// The device is stopped before the parameters are stored. The same parameter list as
        /// SetToDevice is stored so the view keeps its settings, and WaveformRunning is then
        /// cleared.
        /// </summary>
        public void StopWaveform(string waveformType, int frequency, FloatWithIcon displacement, FloatWithIcon transitionTime,
            FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset, FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0,
            FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1, FloatWithIcon xprQFactor1, bool isAxis0Running, bool isAxis1Running) {
            StopWaveformOnDevice();
            Model.SelectedWaveformType = waveformType;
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
            Model.WaveformRunning = false;
            PropagateModelChange(Model);
        }

        protected abstract void StopWaveformOnDevice();

        /// <summary>
        /// Switches the model into single-channel mode. After this, the EEPROM readers skip the
        /// device and return NaN, and the current-limit check ignores axis 1.
        /// </summary>
        public void SetSingleChannel() {
            Model.IsSingleChannel = true;
            PropagateModelChange(Model);
        }

        public abstract void GetValuesFromDevice();

        /// <summary>
        /// Pairs each time with the value at the same index and multiplies the value by 1000 for
        /// the chart. Each value list must be at least as long as its time list. If either axis has
        /// more than 500 points, both charts are cleared and a warning is shown. This method does
        /// not call PropagateModelChange itself.
        /// </summary>
        private void UpdatePlot((List<double>, List<double>) axis0Values, (List<double>, List<double>) axis1Values) {
            var newPointsChart0 = axis0Values.Item1.Select((tim, index) => new ObservablePoint(tim, axis0Values.Item2[index] * 1000d)).ToList();
            var newPointsChart1 = axis1Values.Item1.Select((tim, index) => new ObservablePoint(tim, axis1Values.Item2[index] * 1000d)).ToList();
            if (newPointsChart1.Count() > 500 || newPointsChart0.Count() > 500) {
                ShowNotification(Localization.TooManyPointsError, ENotificationType.Warning);
                Model.VectorPoints0 = new LiveCharts.ChartValues<ObservablePoint>();
                Model.VectorPoints1 = new LiveCharts.ChartValues<ObservablePoint>();
            } else {
                Model.VectorPoints0 = new LiveCharts.ChartValues<ObservablePoint>(newPointsChart0);
                Model.VectorPoints1 = new LiveCharts.ChartValues<ObservablePoint>(newPointsChart1);
            }
        }

        /// <summary>
        /// The flag is false for a value read from the device and true for a fallback default. The
        /// range is inclusive, and NaN fails both comparisons, so it always falls back. For
        /// example, 12 with limits 0..10 yields the default, flagged true.
        /// </summary>
        protected FloatWithIcon TryToGetValueFromDevice(float value, float minimum, float maximum, float defaultValue) {
            return IsInRange(value, minimum, maximum) ? new FloatWithIcon(value, false) : new FloatWithIcon(defaultValue, true);
        }

        private bool IsInRange(float value, float minimum, float maximum) {
            return value >= minimum && value <= maximum;
        }

        /// <summary>
        /// Compares against the localized square-waveform string, so the match follows the current
        /// resource language. Any other value, including null, maps to Circular.
        /// </summary>
        protected EWaveformType StringToWaveformType(string type) {
            if (type == Localization.InputSystem_WaveformType_SquareWaveform) {
                return EWaveformType.Square;
            }
            return EWaveformType.Circular;
        }

        /// <summary>
        /// getBytes receives an EEPROM index and length and may return null, which the readers turn
        /// into NaN and so into the default. In single-channel mode every reader returns NaN, so
        /// every field gets its single-channel default. Nothing is published to the view here.
        /// </summary>
        protected void UpdateModelFromEeprom(Func<int, int, byte[]> getBytes) {
            Model.Displacement = TryToGetValueFromDevice(ReadNominalDisplacement(getBytes), XprConstants.Limits.XprDisplacementMinimum, XprConstants.Limits.XprDisplacementMaximum, Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprDisplacementDefault : XprConstants.DefaultValues.XprDisplacementDefault);
            Model.TransitionTime = TryToGetValueFromDevice(ReadNominalT75Transition(getBytes), XprConstants.Limits.XprTransitionTimeMinimum, XprConstants.Limits.XprTransitionTimeMaximum, Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprTransitionTimeDefault : XprConstants.DefaultValues.XprTransitionTimeDefault);
            Model.XprSamAxis0 = TryToGetValueFromDevice(ReadXprSam(getBytes, ETwoChannel.Channel0), XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprSamDefault : XprConstants.DefaultValues.XprSamDefault);
            Model.XprSamAxis1 = TryToGetValueFromDevice(ReadXprSam(getBytes, ETwoChannel.Channel1), XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprSamDefault : XprConstants.DefaultValues.XprSamDefault);
            Model.ResonanceFrequencyAxis0 = TryToGetValueFromDevice(ReadResonanceFrequency(getBytes, ETwoChannel.Channel0), XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprResonanceFrequencyDefault : XprConstants.DefaultValues.XprResonanceFrequencyDefault);
            Model.ResonanceFrequencyAxis1 = TryToGetValueFromDevice(ReadResonanceFrequency(getBytes, ETwoChannel.Channel1), XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprResonanceFrequencyDefault : XprConstants.DefaultValues.XprResonanceFrequencyDefault);
            Model.QFactorAxis0 = TryToGetValueFromDevice(ReadQFactor(getBytes, ETwoChannel.Channel0), XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprQFactorDefault : XprConstants.DefaultValues.XprQFactorDefault);
            Model.QFactorAxis1 = TryToGetValueFromDevice(ReadQFactor(getBytes, ETwoChannel.Channel1), XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum,
                Model.IsSingleChannel ? XprConstants.SingleChannelDefaultValues.XprQFactorDefault : XprConstants.DefaultValues.XprQFactorDefault);
        }

        /// <summary>
        /// The stored code is multiplied by 0.005. For example, a code of 200 gives 1.0.
        /// </summary>
        protected float ReadNominalDisplacement(Func<int, int, byte[]> getBytes) {
            if (Model.IsSingleChannel) return float.NaN;
            var value = getBytes(XprConstants.Eeprom.NominalDisplacementEepromIndex, XprConstants.Eeprom.NominalDisplacementEepromLength);
            if (value == null) { return float.NaN; }
            var displacementCode = ConvertToUShort(value);
            return 0.005f * displacementCode;
        }

        /// <summary>
        /// The value is computed in integer arithmetic before the float division. For example, a
        /// code of 50 gives (500 + 500) / 1000 = 1.0 ms. The largest 16-bit code gives 655.85.
        /// </summary>
        protected float ReadNominalT75Transition(Func<int, int, byte[]> getBytes) {
            if (Model.IsSingleChannel) return float.NaN;
            var value = getBytes(XprConstants.Eeprom.NominalT75TransitionEepromIndex, XprConstants.Eeprom.NominalT75TransitionEepromLength);
            if (value == null) { return float.NaN; }
            var t75Code = ConvertToUShort(value);
            return (500 + 10 * t75Code) / 1000f;   //ms
        }

        public float ReadXprSam(Func<int, int, byte[]> getBytes, ETwoChannel channel) {
            if (Model.IsSingleChannel) return float.NaN;
            var value = getBytes(channel == ETwoChannel.Channel0 ? XprConstants.Eeprom.XprSamChannel0EepromIndex : XprConstants.Eeprom.XprSamChannel1EepromIndex, XprConstants.Eeprom.XprSamEepromLength);
            if (value == null) { return float.NaN; }
            // The bytes are reversed before conversion, unlike displacement and resonance
            // frequency. On a little-endian machine, stored bytes {1, 2} become code 258, so the
            // value is 0.258.
            var xprSamCode = ConvertToUShort(value.Reverse().ToArray());
            return 0.001f * xprSamCode;
        }

        public float ReadResonanceFrequency(Func<int, int, byte[]> getBytes, ETwoChannel channel) {
            if (Model.IsSingleChannel) return float.NaN;
            var value = getBytes(channel == ETwoChannel.Channel0 ? XprConstants.Eeprom.ResonanceFrequencyChannel0EepromIndex : XprConstants.Eeprom.ResonanceFrequencyChannel1EepromIndex, XprConstants.Eeprom.ResonanceFrequencyEepromLength);
            if (value == null) { return float.NaN; }
            var xprResonanceFrequencyCode = ConvertToUShort(value);
            // A code of 250 gives 0.004 × 250 = 1 Hz.
            return 0.004f * xprResonanceFrequencyCode; //Hz
        }

        public float ReadQFactor(Func<int, int, byte[]> getBytes, ETwoChannel channel) {
            if (Model.IsSingleChannel) return float.NaN;
            var value = getBytes(channel == ETwoChannel.Channel0 ? XprConstants.Eeprom.QFactorChannel0EepromIndex : XprConstants.Eeprom.QFactorChannel1EepromIndex, XprConstants.Eeprom.QFactorEepromLength);
            if (value == null) { return float.NaN; }
            // Reversed like the SAM value. For example, a code of 150 gives a Q factor of 1.5.
            var xprQFactorCode = ConvertToUShort(value.Reverse().ToArray());
            return 0.01f * xprQFactorCode;
        }

        /// <summary>
        /// A single byte is padded with a zero second byte, which on a little-endian machine keeps
        /// the byte's own value. Longer arrays use only their first two bytes. An empty array makes
        /// BitConverter throw.
        /// </summary>
        private ushort ConvertToUShort(byte[] value) {
            return value.Length == 1 ? BitConverter.ToUInt16(new[] { value[0], (byte)0 }, 0) : BitConverter.ToUInt16(value, 0);
        }
    }
}
