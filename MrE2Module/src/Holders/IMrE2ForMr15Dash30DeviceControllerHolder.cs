using GeneralModuleCore.Dtos;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device;

namespace MrE2Module.Holders
{
    /// <summary>
    /// Holds the device controller and port of each connected MR-E-2, looked up by its electronics
    /// id.
    /// </summary>
    public interface IMrE2ForMr15Dash30DeviceControllerHolder :
        IHolder<EntityId, DeviceDto<IMrE2ForMr15Dash30DeviceController>>
    {
        IMrE2ForMr15Dash30DeviceController GetController(EntityId electronicsId);
    }
}
