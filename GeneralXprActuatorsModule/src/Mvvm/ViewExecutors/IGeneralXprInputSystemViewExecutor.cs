/*
 * Declares the actions an XPR input system view can trigger on top of the general widget executor:
 * reading values from the device, pushing a full set of settings to it, stopping the waveform,
 * checking the toggles and switching to single-channel mode. The view executor is typed by the
 * model it works on, as in the base interface.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Mvvm.Platform;
using GeneralXprActuatorsModule.Dtos;
using GeneralXprActuatorsModule.Mvvm.Models;

namespace GeneralXprActuatorsModule.Mvvm.ViewExecutors
{
    public interface IGeneralXprInputSystemViewExecutor<TModel> : IWidgetViewExecutor<TModel>
    {
        void GetValuesFromDevice();

        void SetTogglesToChecked();
        
        void SetToDevice(string waveformType, int frequency, FloatWithIcon displacement, FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset,
            FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0, FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1,
            FloatWithIcon xprQFactor1, bool isAxis0Running, bool isAxis1Running);

        /// <summary>
        /// Takes the same arguments as SetToDevice, so a stop call carries the full current
        /// settings, including both axis run flags, rather than none.
        /// </summary>
        void StopWaveform(string waveformType, int frequency, FloatWithIcon displacement, FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset,
            FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0, FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1,
            FloatWithIcon xprQFactor1, bool isAxis0Running, bool isAxis1Running);

        void SetSingleChannel();
    }
}
