/*
 * Bundles the three device handles a FoV setup uses: the GenICam controller, the MrE2 controller
 * and the lens driver.
 */
using GeneralAutofocusSetup.Device;
using GenICamModuleSdk.Device;
using MrE2ModuleSdk.Device;

namespace FoVSetup.Module
{
  public interface IFovSetupController
  {
    // devices
    IGenICamDeviceController GenICamController { get; }
    IMrE2ForMr15Dash30DeviceController MrE2Controller { get; }
    IGeneralSetupLensDriver LensDriver { get; }
  }
}
