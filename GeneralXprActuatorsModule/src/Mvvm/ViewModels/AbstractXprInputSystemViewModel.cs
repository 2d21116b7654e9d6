/*
 * An abstract view model that holds the waveform and per-axis settings for a two-axis input system
 * widget and mirrors a model reported by a view executor. Data flows both ways.
 * OnViewExecutorChange copies each differing model value into the bound properties, and the two
 * commands pass the current backing fields in a fixed order to the executor's SetToDevice or
 * StopWaveform. PostRegistration asks the executor to read the device and set the toggles.
 * AddValidationRules registers range checks on most float settings. The frequency is stored as an
 * int but exposed as text, with -1 standing for an empty entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GeneralXprActuatorsModule.Dtos;
using GeneralXprActuatorsModule.Mvvm.ViewExecutors;
using LiveCharts;
using LiveCharts.Defaults;
using log4net;
using Microsoft.Win32;
using GeneralXprActuatorsModule.Mvvm.Views;
using GeneralModuleUi.Interfaces;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using GeneralXprActuatorsModule.Mvvm.Models;
using Prism.Commands;
using Prism.Events;
using EepromDecodersModule.Interfaces;
using GeneralXprActuatorsModule.Item.Wrappers;
using System.Windows;
using GeneralXprActuatorsModule.Resources;
using GeneralXprActuatorsModule.Utils;
using Prism.Mvvm;
using System.Windows.Input;
using GeneralXprActuatorsModule.Item.Enums;

namespace GeneralXprActuatorsModule.Mvvm.ViewModels
{
    public abstract class AbstractXprInputSystemViewModel<TViewExecutor, TModel, TViewModel> : 
        AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
        where TViewExecutor : IGeneralXprInputSystemViewExecutor<TModel>
        where TModel : AbstractXprInputSystemModel
        where TViewModel : AbstractXprInputSystemViewModel<TViewExecutor, TModel, TViewModel>
    {
        /// <summary>
        /// The offered frequencies are 50 and 60, and the selected frequency below starts at the
        /// first of them.
        /// </summary>
        private ObservableCollection<int> _frequencies = new ObservableCollection<int> { 50, 60 };
        /// <summary>
        /// -1 marks an empty frequency entry. The SelectedFrequency setter clamps parsed numbers to
        /// at least 0, so -1 only comes from empty text or from the model.
        /// </summary>
        private int _selectedFrequency = 50;
        /// <summary>
        /// Each FloatWithIcon starts at 0 with its flag false. OnViewExecutorChange replaces these
        /// objects with the model's instances rather than editing them.
        /// </summary>
        private FloatWithIcon _displacement = new FloatWithIcon(0f, false);
        private FloatWithIcon _transitionTime = new FloatWithIcon(0f, false);
        private FloatWithIcon _phase = new FloatWithIcon(0f, false);
        private FloatWithIcon _offset = new FloatWithIcon(0f, false);
        private FloatWithIcon _xprSamAxis0 = new FloatWithIcon(0f, false);
        private FloatWithIcon _resonanceFrequencyAxis0 = new FloatWithIcon(0f, false);
        private FloatWithIcon _qFactorAxis0 = new FloatWithIcon(0f, false);
        private FloatWithIcon _xprSamAxis1 = new FloatWithIcon(0f, false);
        private FloatWithIcon _resonanceFrequencyAxis1 = new FloatWithIcon(0f, false);
        private FloatWithIcon _qFactorAxis1 = new FloatWithIcon(0f, false);
        private FloatWithIcon _gain = new FloatWithIcon(0f, false);

        /// <summary>
        /// The entries are localized display strings. Whatever text is chosen is passed unchanged
        /// to the executor as the waveform type.
        /// </summary>
        private ObservableCollection<string> _waveformTypes =
            new ObservableCollection<string>
            {
                Localization.InputSystem_WaveformType_SquareWaveform,
                Localization.InputSystem_WaveformType_CircularWaveform
            };
        private bool _isAxis0Running;
        private bool _isAxis1Running;
        private ChartValues<ObservablePoint> _vectorPoints0;
        private ChartValues<ObservablePoint> _vectorPoints1;
        private int _chartWidth = 799;
        private bool _saveNotInProgress;
        private bool _waveformRunning;
        private Visibility _progressVisibility;
        /// <summary>
        /// This stays null until the view sets SelectedWaveformType, and the commands pass it as it
        /// is.
        /// </summary>
        private string _selectedWaveformType;
        private bool _isSingleChannel;
        private bool _isSynchronizationAvailable;

        public bool IsSingleChannel
        {
            get => _isSingleChannel;
            set => SetProperty(ref _isSingleChannel, value);
        }

        /// <summary>
        /// This only forwards to the executor. IsSingleChannel changes later, when the executor
        /// reports a model through OnViewExecutorChange.
        /// </summary>
        public void SetSingleChannel()
        {
            ViewExecutorModule.SetSingleChannel();
        }


        public ICommand SetToDeviceCommand { get; set; }

        public ICommand StopWaveform { get; set; }

        /// <summary>
        /// The command lambdas read the fields and ViewExecutorModule when they run, not here, so
        /// they always send the values current at click time.
        /// </summary>
        public AbstractXprInputSystemViewModel()
        {
            SetToDeviceCommand = new DelegateCommand(() =>
            {
                // The argument order must match the executor's parameters. It is waveform,
                // frequency, displacement, transition time, phase, gain and offset, then the axis
                // 0 triple, the axis 1 triple, and the two running flags. The frequency goes as
                // the raw int, so an empty entry is sent as -1.
                ViewExecutorModule.SetToDevice(_selectedWaveformType, _selectedFrequency, _displacement, _transitionTime, _phase, _gain, _offset,
                    _xprSamAxis0, _resonanceFrequencyAxis0,_qFactorAxis0,_xprSamAxis1, _resonanceFrequencyAxis1, _qFactorAxis1,
                    _isAxis0Running,_isAxis1Running  );
            });

            StopWaveform = new DelegateCommand(() =>
                {
                    // Stopping sends the same full set of values in the same order as
                    // SetToDeviceCommand.
                    ViewExecutorModule.StopWaveform(_selectedWaveformType, _selectedFrequency, _displacement, _transitionTime, _phase, _gain, _offset,
                        _xprSamAxis0, _resonanceFrequencyAxis0,_qFactorAxis0,_xprSamAxis1, _resonanceFrequencyAxis1, _qFactorAxis1,
                        _isAxis0Running,_isAxis1Running
                        );
                });
        }


        public bool SaveNotInProgress
        {
            get => _saveNotInProgress;
            set => SetProperty(ref _saveNotInProgress, value);
        }

        /// <summary>
        /// The setter writes the field directly without SetProperty, so a code assignment raises no
        /// change notification.
        /// </summary>
        public string SelectedWaveformType
        {
            get => _selectedWaveformType;
            set => _selectedWaveformType = value;
        }

        public bool WaveformRunning
        {
            get => _waveformRunning;
            set => SetProperty(ref _waveformRunning, value);
        }


        /// <summary>
        /// The executor controls this through the model's ProgressVisibility, which is copied in
        /// OnViewExecutorChange.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get => _progressVisibility;
            set => SetProperty(ref _progressVisibility, value);

        }

        public FloatWithIcon Gain
        {
            get => _gain;
            set => SetProperty(ref _gain, value);
        }

        /// <summary>
        /// These are assigned the model's own chart collections in OnViewExecutorChange, so the
        /// chart shows whatever the model puts in them.
        /// </summary>
        public ChartValues<ObservablePoint> VectorPoints0
        {
            get => _vectorPoints0;
            set => SetProperty(ref _vectorPoints0, value);
        }

        public ChartValues<ObservablePoint> VectorPoints1
        {
            get => _vectorPoints1;
            set => SetProperty(ref _vectorPoints1, value);
        }



        public ObservableCollection<int> Frequencies
        {
            get => _frequencies;
            set => SetProperty(ref _frequencies, value);
        }

        public ObservableCollection<string> WaveformTypes
        {
            get => _waveformTypes;
            set => SetProperty(ref _waveformTypes, value);
        }

        public bool IsAxis0Running
        {
            get => _isAxis0Running;
            set => SetProperty(ref _isAxis0Running, value);
        }

        public bool IsAxis1Running
        {
            get => _isAxis1Running;
            set => SetProperty(ref _isAxis1Running, value);
        }


        /// <summary>
        /// Text maps to the stored int as follows. "" becomes -1, and the getter returns "" again.
        /// "75" becomes 75. "-5" becomes 0 through Math.Max. "abc" fails to parse and leaves the
        /// value unchanged, with no notification.
        /// </summary>
        public string SelectedFrequency
        {
            get => -1 != _selectedFrequency ? $"{_selectedFrequency}" : "";
            set
            {
                if (value == "")
                {
                    SetProperty(ref _selectedFrequency, -1);
                    return;
                }

                if (int.TryParse(value, out var result))
                {
                    SetProperty(ref _selectedFrequency, Math.Max(result, 0));
                }
            }
        }

        public FloatWithIcon Offset
        {
            get => _offset;
            set => SetProperty(ref _offset, value);
        }

        public FloatWithIcon Displacement
        {
            get => _displacement;
            set => SetProperty(ref _displacement, value);
        }

        public FloatWithIcon TransitionTime
        {
            get => _transitionTime;
            set => SetProperty(ref _transitionTime, value);
        }

        public FloatWithIcon Phase
        {
            get => _phase;
            set => SetProperty(ref _phase, value);
        }

        public FloatWithIcon XprSamAxis0
        {
            get => _xprSamAxis0;
            set => SetProperty(ref _xprSamAxis0, value);
        }

        public FloatWithIcon XprSamAxis1
        {
            get => _xprSamAxis1;
            set => SetProperty(ref _xprSamAxis1, value);
        }

        public FloatWithIcon ResonanceFrequencyAxis0
        {
            get => _resonanceFrequencyAxis0;
            set => SetProperty(ref _resonanceFrequencyAxis0, value);
        }

        public FloatWithIcon ResonanceFrequencyAxis1
        {
            get => _resonanceFrequencyAxis1;
            set => SetProperty(ref _resonanceFrequencyAxis1, value);
        }

        public FloatWithIcon QFactorAxis0
        {
            get => _qFactorAxis0;
            set => SetProperty(ref _qFactorAxis0, value);
        }

        public FloatWithIcon QFactorAxis1
        {
            get => _qFactorAxis1;
            set => SetProperty(ref _qFactorAxis1, value);
        }

        /// <summary>
        /// Each rule names a property, its localized label, a minimum and maximum, and a selector
        /// that reads the backing field's Value. The two trailing flags are passed identically for
        /// every rule.
        /// </summary>
        protected override void AddValidationRules()
        {
            Rules.AddRange(nameof(TransitionTime), Localization.InputSignal_TransitionTime_WithUnit,
                XprConstants.Limits.XprTransitionTimeMinimum, XprConstants.Limits.XprTransitionTimeMaximum,
                (x) => x._transitionTime.Value, true, true);
            Rules.AddRange(nameof(Displacement), Localization.InputSignal_Displacement_WithUnit,
                XprConstants.Limits.XprDisplacementMinimum, XprConstants.Limits.XprDisplacementMaximum,
                (x) => x._displacement.Value, true, true);
            // Phase is bounded only by the float type's own range, so no narrower limit applies.
            // Offset and Gain have no rule here.
            Rules.AddRange(nameof(Phase), Localization.InputSignal_Phase_WithUnit,
                float.MinValue, float.MaxValue,
                (x) => x._phase.Value, true, true);
            // Axis 0 and axis 1 share the same SAM, resonance frequency and Q factor limits.
            Rules.AddRange(nameof(XprSamAxis0), Localization.InputSignal_XprSam_WithUnit,
                XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum,
                (x) => x._xprSamAxis0.Value, true, true);
            Rules.AddRange(nameof(ResonanceFrequencyAxis0), Localization.InputSignal_ResonanceFrequency_WithUnit,
                XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum,
                (x) => x._resonanceFrequencyAxis0.Value, true, true);
            Rules.AddRange(nameof(QFactorAxis0), Localization.InputSignal_QFactor_WithUnit,
                XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum,
                (x) => x._qFactorAxis0.Value, true, true);
            Rules.AddRange(nameof(XprSamAxis1), Localization.InputSignal_XprSam_WithUnit,
                XprConstants.Limits.XprSamMinimum, XprConstants.Limits.XprSamMaximum,
                (x) => x._xprSamAxis1.Value, true, true);
            Rules.AddRange(nameof(ResonanceFrequencyAxis1), Localization.InputSignal_ResonanceFrequency_WithUnit,
                XprConstants.Limits.XprResonanceFrequencyMinimum, XprConstants.Limits.XprResonanceFrequencyMaximum,
                (x) => x._resonanceFrequencyAxis1.Value, true, true);
            Rules.AddRange(nameof(QFactorAxis1), Localization.InputSignal_QFactor_WithUnit,
                XprConstants.Limits.XprQFactorMinimum, XprConstants.Limits.XprQFactorMaximum,
                (x) => x._qFactorAxis1.Value, true, true);
        }

        /// <summary>
        /// The device values are requested before the toggles are set to checked.
        /// </summary>
        public override void PostRegistration()
        {
            ViewExecutorModule.GetValuesFromDevice();
            ViewExecutorModule.SetTogglesToChecked();
        }

        /// <summary>
        /// Each property is compared with the model and assigned only when they differ.
        /// Notifications are raised in the order of the checks below. The FloatWithIcon and chart
        /// comparisons use != on the objects, not on their float values.
        /// </summary>
        public override void OnViewExecutorChange(TModel model)
        {
            // Single-channel mode is updated first, so bindings that depend on it change before
            // the axis values do.
            if (IsSingleChannel != model.IsSingleChannel)
            {
                IsSingleChannel = model.IsSingleChannel;
            }

            if (Displacement != model.Displacement)
            {
                Displacement = model.Displacement;
            }

            // The comparison is done on the string form because the property is text. A model
            // frequency of -1 reads as "-1" against "" and is written back as "", which stores -1
            // again.
            if (SelectedFrequency != model.Frequency.ToString())
            {
                // This leaves _selectedFrequency equal to model.Frequency in both cases, because
                // "" maps back to -1.
                SelectedFrequency = -1 != model.Frequency ? model.Frequency.ToString() : "";
            }

            if (TransitionTime != model.TransitionTime)
            {
                TransitionTime = model.TransitionTime;
            }

            if (Phase != model.Phase)
            {
                Phase = model.Phase;
            }

            if (Offset != model.Offset)
            {
                Offset = model.Offset;
            }

            // Each axis's running flag is copied before that axis's parameters. The commands send
            // these flags back to the executor.
            if (IsAxis0Running != model.IsAxis0Running)
            {
                IsAxis0Running = model.IsAxis0Running;
            }

            if (XprSamAxis0 != model.XprSamAxis0)
            {
                XprSamAxis0 = model.XprSamAxis0;
            }

            if (ResonanceFrequencyAxis0 != model.ResonanceFrequencyAxis0)
            {
                ResonanceFrequencyAxis0 = model.ResonanceFrequencyAxis0;
            }

            if (QFactorAxis0 != model.QFactorAxis0)
            {
                QFactorAxis0 = model.QFactorAxis0;
            }

            if (IsAxis1Running != model.IsAxis1Running)
            {
                IsAxis1Running = model.IsAxis1Running;
            }

            if (XprSamAxis1 != model.XprSamAxis1)
            {
                XprSamAxis1 = model.XprSamAxis1;
            }

            if (ResonanceFrequencyAxis1 != model.ResonanceFrequencyAxis1)
            {
                ResonanceFrequencyAxis1 = model.ResonanceFrequencyAxis1;
            }

            if (QFactorAxis1 != model.QFactorAxis1)
            {
                QFactorAxis1 = model.QFactorAxis1;
            }

            if (Gain != model.Gain)
            {
                Gain = model.Gain;
            }

            // This assigns the model's collection instance, so later point changes the model makes
            // in place show up without another assignment.
            if (VectorPoints0 != model.VectorPoints0)
            {
                VectorPoints0 = model.VectorPoints0;
            }

            if (VectorPoints1 != model.VectorPoints1)
            {
                VectorPoints1 = model.VectorPoints1;
            }

            // SaveNotInProgress, ProgressVisibility and WaveformRunning are taken only from the
            // model. This view model never changes them itself.
            if (SaveNotInProgress != model.SaveNotInProgress)
            {
                SaveNotInProgress = model.SaveNotInProgress;
            }

            if (ProgressVisibility != model.ProgressVisibility)
            {
                ProgressVisibility = model.ProgressVisibility;
            }

            if (WaveformRunning != model.WaveformRunning)
            {
                WaveformRunning = model.WaveformRunning;
            }

            if (IsSynchronizationAvailable != model.IsSynchronizationAvailable)
            {
                IsSynchronizationAvailable = model.IsSynchronizationAvailable;
            }


        }

        /// <summary>
        /// This is set only from the model in OnViewExecutorChange.
        /// </summary>
        public bool IsSynchronizationAvailable
        {
            get => _isSynchronizationAvailable;
            set => SetProperty(ref _isSynchronizationAvailable, value);
        }
    }
}
