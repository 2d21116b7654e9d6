/*
 * Holds the widget state for an XPR input system: waveform settings, SAM, resonance frequency and
 * Q factor for axes 0 and 1, per-axis run flags and two chart point series. Each tunable float is
 * a FloatWithIcon, so a value carries its own icon flag. The constructor stores the caller's
 * values and fixes a few UI flags itself, so a new model starts with no save running, progress
 * hidden and the waveform stopped.
 */
using System.Windows;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralXprActuatorsModule.Dtos;
using LiveCharts;
using LiveCharts.Defaults;

namespace GeneralXprActuatorsModule.Mvvm.Models
{
    public abstract class AbstractXprInputSystemModel : AbstractWidgetModel
    {
        public bool IsSingleChannel { get; set; }
        public FloatWithIcon Displacement { get; set; }
        public int Frequency { get; set; }
        public FloatWithIcon TransitionTime { get; set; }
        public FloatWithIcon Phase { get; set; }
        public FloatWithIcon Offset { get; set; }
        public bool IsAxis0Running { get; set; }
        public FloatWithIcon XprSamAxis0 { get; set; }
        public FloatWithIcon ResonanceFrequencyAxis0 { get; set; }
        public FloatWithIcon QFactorAxis0 { get; set; }
        public bool IsAxis1Running { get; set; }
        public FloatWithIcon XprSamAxis1 { get; set; }
        public FloatWithIcon ResonanceFrequencyAxis1 { get; set; }
        public FloatWithIcon QFactorAxis1 { get; set; }
        public FloatWithIcon Gain { get; set; }
        /// <summary>
        /// Stored by reference from the constructor argument, so whoever built the collection and
        /// the chart see the same points.
        /// </summary>
        public ChartValues<ObservablePoint> VectorPoints0 { get; set; }
        public ChartValues<ObservablePoint> VectorPoints1 { get; set; }
        public bool SaveNotInProgress { get; set; }
        /// <summary>
        /// Hidden rather than Collapsed, so in WPF the progress element keeps its layout space
        /// while invisible.
        /// </summary>
        public Visibility ProgressVisibility { get; set; }
        public bool WaveformRunning { get; set; }
        public string SelectedWaveformType { get; set; }
        /// <summary>
        /// Not a constructor argument; the constructor sets it to true.
        /// </summary>
        public bool IsXpr { get; set; }
        public bool IsSynchronizationAvailable { get; set; }

        protected AbstractXprInputSystemModel(ActionButtonContextMenuItem[] actionList, FloatWithIcon displacement, int frequency, 
            FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon offset, bool isAxis0Running, FloatWithIcon xprSamAxis0,
            FloatWithIcon resonanceFrequencyAxis0, FloatWithIcon qFactorAxis0, bool isAxis1Running, FloatWithIcon xprSamAxis1, 
            FloatWithIcon resonanceFrequencyAxis1, FloatWithIcon qFactorAxis1, FloatWithIcon gain, ChartValues<ObservablePoint> vectorPoints0,
            ChartValues<ObservablePoint> vectorPoints1, string selectedWaveformType, bool isSingleChannel, bool isSynchronizationAvailable)
            : base(actionList)
        {
            Displacement = displacement;
            Frequency = frequency;
            TransitionTime = transitionTime;
            Phase = phase;
            Offset = offset;
            IsAxis0Running = isAxis0Running;
            XprSamAxis0 = xprSamAxis0;
            ResonanceFrequencyAxis0 = resonanceFrequencyAxis0;
            QFactorAxis0 = qFactorAxis0;
            IsAxis1Running = isAxis1Running;
            XprSamAxis1 = xprSamAxis1;
            ResonanceFrequencyAxis1 = resonanceFrequencyAxis1;
            QFactorAxis1 = qFactorAxis1;
            Gain = gain;
            VectorPoints0 = vectorPoints0;
            VectorPoints1 = vectorPoints1;
            // These four values are not passed in: they fix the start state of every model built
            // by this constructor.
            SaveNotInProgress = true;
            ProgressVisibility = Visibility.Hidden;
            WaveformRunning = false;
            SelectedWaveformType = selectedWaveformType;
            IsSingleChannel = isSingleChannel;
            IsSynchronizationAvailable = isSynchronizationAvailable;
            IsXpr = true;
        }
    }
}
