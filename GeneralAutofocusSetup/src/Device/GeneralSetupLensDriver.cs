using ElE4ModuleSdk.Device;
using GardasoftDriverModuleSdk.Device;
using LorsaLix.Device;

namespace GeneralAutofocusSetup.Device
{
    /// <summary>
    /// The lens of a setup on its Gardasoft-Driver. A setup may also name an El-E-4 or an
    /// ICC-4c/PWM lens electronic; neither has a module in this program, so the lens is driven
    /// through the Gardasoft-Driver alone.
    /// </summary>
    public class GeneralSetupLensDriver : IGeneralSetupLensDriver
    {
        private readonly IGardasoftDriverDeviceController _gardasoftController;

        public GeneralSetupLensDriver(IGardasoftDriverDeviceController gardasoftController, IElE4DeviceController elE4Controller,
            ISpecificDeviceController icc4cPwmController)
        {
            _gardasoftController = gardasoftController;
        }

        public void SetDiopter(float focalPower)
        {
            _gardasoftController.SetFocalPower(focalPower);
        }

        public float SetDiopterWithResponse(float focalPower)
        {
            return _gardasoftController.SetFocalPowerWithResponse(focalPower);
        }

        public (float Minimum, float Maximum) ReadMinimumMaximumFocalPower()
        {
            return _gardasoftController.ReadMinimumMaximumFocalPower();
        }
    }
}
