using GeneralModuleCore.Device.Gardasoft;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Driver of the Gardasoft-Driver: the text command driver of the Gardasoft bases.
    /// </summary>
    public interface IGardasoftDriverDeviceDriver : IGardasoftGeneralDeviceDriver
    {
    }
}
