/*
 * Holds the state shown by the input system widget. That state is shared signal settings
 * (displacement, frequency, transition time, phase, gain and offset), then per axis a running flag
 * with XPR SAM, resonance frequency and Q factor readings, and one chart point series per axis.
 * All members are plain auto-properties that raise no change notice of their own, so changes reach
 * the view only when the model is propagated.
 */
using System.Windows;
using GeneralModuleUi.Mvvm.Module.Model;
using LiveCharts;
using LiveCharts.Defaults;
using XprDriver.Dtos;

namespace XprDriver.Mvvm.Models
{
    public class InputSystemModel : AbstractWidgetModel
    {
        /// <summary>
        /// Every displayed value comes from the caller, but the constructor fixes the UI flags
        /// itself.
        /// </summary>
        public InputSystemModel(ActionButtonContextMenuItem[] actionList, FloatWithIcon displacement, int frequency, FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset, bool isAxis0Running, FloatWithIcon xprSamAxis0, FloatWithIcon resonanceFrequencyAxis0, FloatWithIcon qFactorAxis0, bool isAxis1Running, FloatWithIcon xprSamAxis1, FloatWithIcon resonanceFrequencyAxis1, FloatWithIcon qFactorAxis1, ChartValues<ObservablePoint> vectorPoints0, ChartValues<ObservablePoint> vectorPoints1) : base(actionList)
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
            VectorPoints0 = vectorPoints0;
            VectorPoints1 = vectorPoints1;
            Gain = gain;
            // Start state: saving is allowed, no waveform is running, and the progress indicator
            // is hidden yet keeps its layout space, since WPF Hidden differs from Collapsed there.
            SaveNotInProgress = true;
            ProgressVisibility = Visibility.Hidden;
            WaveformRunning = false;
        }

        public FloatWithIcon Displacement { get; set; }
    
        /// <summary>
        /// This is the only signal setting held as an int; the rest carry a float with an icon.
        /// </summary>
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

        public ChartValues<ObservablePoint> VectorPoints0 { get; set; }

        public ChartValues<ObservablePoint> VectorPoints1 { get; set; }

        public bool SaveNotInProgress { get; set; }
        public Visibility ProgressVisibility { get; set; }
        public bool WaveformRunning { get; set; }
    }
}
