/*
 * Backs an input-signal settings widget for two axes. It holds shared waveform settings and
 * per-axis values as bindable properties, checks them against range rules, and hands them to the
 * view executor. After registration it asks the executor for the device values. Model updates
 * arrive through OnViewExecutorChange, which copies any differing value into its property so
 * bindings refresh. The set command reads the backing fields when it runs and passes them, with
 * both running flags, to the executor; the stop command only forwards the request.
 */
using GeneralModuleUi.Mvvm.Module.ViewModel;
using LiveCharts;
using LiveCharts.Defaults;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using XprDriver.Utils;
using AbstractWidgetViewModel = GeneralModuleUi.Mvvm.Module.ViewModel.AbstractWidgetViewModel<
	XprDriverModule.Mvvm.ViewExecutors.IInputSystemViewExecutor,
	XprDriver.Mvvm.Models.InputSystemModel,
	XprDriverModule.Mvvm.ViewModels.InputSystemViewModel>;
using MyResources = XprDriverModule.Resources.Localization.Localization;

namespace XprDriverModule.Mvvm.ViewModels
{
	/// <summary>
	/// The alias above binds the base to IInputSystemViewExecutor, InputSystemModel and this class
	/// itself. That is what gives ViewExecutorModule and the model parameter of
	/// OnViewExecutorChange their types.
	/// </summary>
	public class InputSystemViewModel : AbstractWidgetViewModel
	{
		/// <summary>
		/// Both commands are assigned in the constructor and stay null before it finishes.
		/// </summary>
		public ICommand SetToDeviceCommand { get; set; }
		public ICommand StopWaveform { get; set; }
		private bool _isAxis0Running;
		/// <summary>
		/// Every FloatWithIcon field starts as (0, false) and keeps that value until the model
		/// supplies another.
		/// </summary>
		private XprDriver.Dtos.FloatWithIcon _xprSamAxis0 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private bool _isAxis1Running;
		/// <summary>
		/// The chart collections are not initialised here, so they stay null until a model update
		/// assigns them.
		/// </summary>
		private ChartValues<ObservablePoint> _vectorPoints0;
		private ChartValues<ObservablePoint> _vectorPoints1;
		/// <summary>
		/// This defaults to false and ProgressVisibility defaults to Visibility.Visible, the enum's
		/// zero value, until the model says otherwise.
		/// </summary>
		private bool _saveNotInProgress;
		private bool _waveformRunning;
		private Visibility _progressVisibility;
		
		/// <summary>
		/// The default selection of 50 is the first entry. OnViewExecutorChange can still assign a
		/// frequency outside this list, because the setter does not check membership.
		/// </summary>
		private ObservableCollection<int> _frequencies = new ObservableCollection<int> { 50, 60 };
		private int _selectedFrequency = 50;
		private XprDriver.Dtos.FloatWithIcon _displacement = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _transitionTime = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _phase = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _offset = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _resonanceFrequencyAxis0 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _qFactorAxis0 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _xprSamAxis1 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _resonanceFrequencyAxis1 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _qFactorAxis1 = new XprDriver.Dtos.FloatWithIcon(0, false);
		private XprDriver.Dtos.FloatWithIcon _gain = new XprDriver.Dtos.FloatWithIcon(0, false);


		//getter and setter
		public bool SaveNotInProgress
		{
			// This and every following property share one pattern: reads return the backing field,
			// and writes go through SetProperty so bound controls are notified.
			get { return _saveNotInProgress; }
			set { SetProperty(ref _saveNotInProgress, value); }
		}
		public bool WaveformRunning
		{
			get { return _waveformRunning; }
			set { SetProperty(ref _waveformRunning, value); }
		}
		public Visibility ProgressVisibility
		{
			get { return _progressVisibility; }
			set { SetProperty(ref _progressVisibility, value); }
		}
		public XprDriver.Dtos.FloatWithIcon Gain
		{
			get { return _gain; }
			set { SetProperty(ref _gain, value); }
		}
		/// <summary>
		/// The model supplies these chart series whole; this class never builds or edits points
		/// itself.
		/// </summary>
		public ChartValues<ObservablePoint> VectorPoints0
		{
			get { return _vectorPoints0; }
			set { SetProperty(ref _vectorPoints0, value); }
		}
		public ChartValues<ObservablePoint> VectorPoints1
		{
			get { return _vectorPoints1; }
			set { SetProperty(ref _vectorPoints1, value); }
		}
		public ObservableCollection<int> Frequencies
		{
			get { return _frequencies; }
			set { SetProperty(ref _frequencies, value); }
		}
		public bool IsAxis0Running
		{
			get { return _isAxis0Running; }
			set { SetProperty(ref _isAxis0Running, value); }
		}
		public bool IsAxis1Running
		{
			get { return _isAxis1Running; }
			set { SetProperty(ref _isAxis1Running, value); }
		}
		public int SelectedFrequency
		{
			get { return _selectedFrequency; }
			set { SetProperty(ref _selectedFrequency, value); }
		}
		public XprDriver.Dtos.FloatWithIcon Offset
		{
			get { return _offset; }
			set { SetProperty(ref _offset, value); }
		}
		public XprDriver.Dtos.FloatWithIcon Displacement
		{
			get { return _displacement; }
			set { SetProperty(ref _displacement, value); }
		}
		public XprDriver.Dtos.FloatWithIcon TransitionTime
		{
			get { return _transitionTime; }
			set { SetProperty(ref _transitionTime, value); }
		}
		public XprDriver.Dtos.FloatWithIcon Phase
		{
			get { return _phase; }
			set { SetProperty(ref _phase, value); }
		}
		public XprDriver.Dtos.FloatWithIcon XprSamAxis0
		{
			get { return _xprSamAxis0; }
			set { SetProperty(ref _xprSamAxis0, value); }
		}
		public XprDriver.Dtos.FloatWithIcon XprSamAxis1
		{
			get { return _xprSamAxis1; }
			set { SetProperty(ref _xprSamAxis1, value); }
		}
		public XprDriver.Dtos.FloatWithIcon ResonanceFrequencyAxis0
		{
			get { return _resonanceFrequencyAxis0; }
			set { SetProperty(ref _resonanceFrequencyAxis0, value); }
		}
		public XprDriver.Dtos.FloatWithIcon ResonanceFrequencyAxis1
		{
			get { return _resonanceFrequencyAxis1; }
			set { SetProperty(ref _resonanceFrequencyAxis1, value); }
		}
		public XprDriver.Dtos.FloatWithIcon QFactorAxis0
		{
			get { return _qFactorAxis0; }
			set { SetProperty(ref _qFactorAxis0, value); }
		}
		public XprDriver.Dtos.FloatWithIcon QFactorAxis1
		{
			get { return _qFactorAxis1; }
			set { SetProperty(ref _qFactorAxis1, value); }
		}

		public InputSystemViewModel()
        {
			// The lambda reads the fields when the command executes, not when it is created, so it
			// sends whatever the properties hold at that moment. Most arguments share the
			// FloatWithIcon type, so swapping two would still compile; keep this order matched to
			// SetToDevice's parameters.
			SetToDeviceCommand = new DelegateCommand(() => ViewExecutorModule.SetToDevice(
                _selectedFrequency, 
                _displacement, 
                _transitionTime, 
                _phase,
                _gain, 
                _offset, 
                _xprSamAxis0, 
                _resonanceFrequencyAxis0, 
                _qFactorAxis0, 
                _xprSamAxis1, 
                _resonanceFrequencyAxis1, 
                _qFactorAxis1,
                _isAxis0Running,
                _isAxis1Running));
			// The stop request carries no values; the executor alone decides how to end the
			// waveform.
			StopWaveform = new DelegateCommand(() => ViewExecutorModule.StopWaveform());
		}

		/// <summary>
		/// Registers one range rule per validated property. Each rule takes the property name, a
		/// localized label with unit, the limits, and a selector that reads the backing field's
		/// Value. Gain, Offset and SelectedFrequency get no rule here.
		/// </summary>
		protected override void AddValidationRules()
		{
            // Transition time is accepted from 0.5 to 3.05.
            Rules.AddRange(nameof(TransitionTime),
                MyResources.InputSignal_TransitionTime_WithUnit,
                XprConstants.Limits.XprTransitionTimeMinimum,
                XprConstants.Limits.XprTransitionTimeMaximum,
                x => x._transitionTime.Value);

            // Displacement is bounded by the shared limit constants, the same ones any other
            // consumer of XprConstants.Limits would see.
            Rules.AddRange(nameof(Displacement),
                MyResources.InputSignal_Displacement_WithUnit,
                XprConstants.Limits.XprDisplacementMinimum,
                XprConstants.Limits.XprDisplacementMaximum,
                x => x._displacement.Value);

            // The limits span the whole float range, so this rule puts no practical bound on the
            // phase.
            Rules.AddRange(nameof(Phase),
                MyResources.InputSignal_Phase_WithUnit,
                float.MinValue,
                float.MaxValue,
                x => x._phase.Value);

            // Axis 0 and axis 1 use the same limits and labels, so the label alone does not tell
            // which axis a message refers to.
            Rules.AddRange(nameof(XprSamAxis0),
                MyResources.InputSignal_XprSam_WithUnit,
                XprConstants.Limits.XprSamMinimum,
                XprConstants.Limits.XprSamMaximum,
                x => x._xprSamAxis0.Value);

            Rules.AddRange(nameof(ResonanceFrequencyAxis0),
                MyResources.InputSignal_ResonanceFrequency_WithUnit,
                XprConstants.Limits.XprResonanceFrequencyMinimum,
                XprConstants.Limits.XprResonanceFrequencyMaximum,
                x => x._resonanceFrequencyAxis0.Value);

            Rules.AddRange(nameof(QFactorAxis0),
                MyResources.InputSignal_QFactor_WithUnit,
                XprConstants.Limits.XprQFactorMinimum,
                XprConstants.Limits.XprQFactorMaximum,
                x => x._qFactorAxis0.Value);

            // These three rules mirror the axis-0 rules field for field; keep both sets in step
            // when a limit changes.
            Rules.AddRange(nameof(XprSamAxis1),
                MyResources.InputSignal_XprSam_WithUnit,
                XprConstants.Limits.XprSamMinimum,
                XprConstants.Limits.XprSamMaximum,
                x => x._xprSamAxis1.Value);

            Rules.AddRange(nameof(ResonanceFrequencyAxis1),
                MyResources.InputSignal_ResonanceFrequency_WithUnit,
                XprConstants.Limits.XprResonanceFrequencyMinimum,
                XprConstants.Limits.XprResonanceFrequencyMaximum,
                x => x._resonanceFrequencyAxis1.Value);

            Rules.AddRange(nameof(QFactorAxis1),
                MyResources.InputSignal_QFactor_WithUnit,
                XprConstants.Limits.XprQFactorMinimum,
                XprConstants.Limits.XprQFactorMaximum,
                x => x._qFactorAxis1.Value);
        }

		/// <summary>
		/// Runs after registration and requests the current device values, so the widget does not
		/// keep showing its zero defaults.
		/// </summary>
		public override void PostRegistration()
		{
			ViewExecutorModule.GetValuesFromDevice();
		}

		/// <summary>
		/// Copies each model value into its property only when != reports a difference, so an
		/// unchanged value skips the setter. For the FloatWithIcon and chart properties, the result
		/// depends on how those types define !=.
		/// </summary>
		public override void OnViewExecutorChange(XprDriver.Mvvm.Models.InputSystemModel model)
		{
            if (Displacement != model.Displacement)
            {
                Displacement = model.Displacement;
            }

            // The model calls this value Frequency; it maps onto the selected entry of the combo
            // list.
            if (SelectedFrequency != model.Frequency)
            {
                SelectedFrequency = model.Frequency;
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

            // The running flags update before the axis values; SetToDevice later sends them back
            // alongside those values.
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

            // Assignment stores the model's collection instance itself, not a copy, so the view
            // model and the model share the same points.
            if (VectorPoints0 != model.VectorPoints0)
            {
                VectorPoints0 = model.VectorPoints0;
            }

            if (VectorPoints1 != model.VectorPoints1)
            {
                VectorPoints1 = model.VectorPoints1;
            }

            // SaveNotInProgress, ProgressVisibility and WaveformRunning are driven only from the
            // model; nothing in this class sets them otherwise.
            if (SaveNotInProgress != model.SaveNotInProgress)
            {
                SaveNotInProgress = model.SaveNotInProgress;
            }

            if (ProgressVisibility != model.ProgressVisibility)
            {
                ProgressVisibility = model.ProgressVisibility;
            }
            // This is the last property synced, and the only one whose check sits without a blank
            // line before it.
            if (WaveformRunning != model.WaveformRunning)
            {
                WaveformRunning = model.WaveformRunning;
            }
        }
    }
}
