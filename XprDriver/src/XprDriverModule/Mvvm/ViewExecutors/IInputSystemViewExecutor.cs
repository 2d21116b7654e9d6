/*
 * View-side operations of the input system widget: loading parameters from the device, sending a
 * full parameter set with per-axis run flags to generate and write waveforms, and stopping
 * playback.
 */
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using XprDriver.Dtos;
using XprDriver.Mvvm.Models;

namespace XprDriverModule.Mvvm.ViewExecutors
{
    public interface IInputSystemViewExecutor : IWidgetViewExecutor<InputSystemModel>
    {
        void GetValuesFromDevice();

        void SetToDevice(int frequency, FloatWithIcon displacement,
            FloatWithIcon transitionTime, FloatWithIcon phase, FloatWithIcon gain, FloatWithIcon offset,
            FloatWithIcon xprSam0, FloatWithIcon xprResonanceFrequency0, FloatWithIcon xprQFactor0,
            FloatWithIcon xprSam1, FloatWithIcon xprResonanceFrequency1, FloatWithIcon xprQFactor1,
            bool isAxis0Running, bool isAxis1Running);

        void StopWaveform();
    }
}
