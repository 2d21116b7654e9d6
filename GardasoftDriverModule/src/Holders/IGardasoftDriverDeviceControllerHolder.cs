using GardasoftDriverModuleSdk.Device;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;

namespace GardasoftDriverModule.Holders
{
    /// <summary>
    /// Holds the controller of each connected Gardasoft-Driver by its electronic id.
    /// </summary>
    public interface IGardasoftDriverDeviceControllerHolder : IHolder<EntityId, IGardasoftDriverDeviceController>
    {
        /// <summary>
        /// Null for an id that is not held.
        /// </summary>
        IGardasoftDriverDeviceController GetController(EntityId electronicId);
    }
}
