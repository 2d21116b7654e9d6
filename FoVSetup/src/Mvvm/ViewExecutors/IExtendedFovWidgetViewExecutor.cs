/*
 * Defines the operations the extended FoV widget's view calls on its backing logic: opening,
 * reopening and closing the widget, reading focal power and exposure limits, pushing an edited
 * per-image value to the device, setting timing and settle time, and starting autofocus.
 * EFoVParameters names which parameter a ChangeValueInDeviceAsync call targets.
 */
using System.Threading.Tasks;
using FoVSetup.Mvvm.Models;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;

namespace FoVSetup.Mvvm.ViewExecutors
{
  public enum EFoVParameters
  {
    AngleX,
    AngleY,
    Rotation,
    FocalPower,
    ExposureTime
  }
  
  public interface IExtendedFovWidgetViewExecutor : IWidgetViewExecutor<ExtendedFovWidgetModel>
  {
    void WidgetOpen();
    void WidgetReopen();
    void WidgetClose();



    (float minimum, float maximum) GetFocalPowerMinimumMaximum();

    Task ChangeValueInDeviceAsync(int position, EFoVParameters parameter, float value, bool valid);
    void SetTimePerImage(float value);
    void ToggleSettings(bool open);

    float GetExposureTimeMin();
    float GetExposureTimeMax();

    float GetExposureTime();
    void SetExposureTimeEnabled(int image, bool enabled);
    void ResetPixelSize();
    float StartAutofocus(int selectedImage, float currentFocalPower, int pixelX, int pixelY, int pixelWidth,
      int pixelHeight, int settleTime, float focalPowerMinimum, float focalPowerMax);

    void SetMirrorSettleTime(int mirrorSettleTime);
  }
}
