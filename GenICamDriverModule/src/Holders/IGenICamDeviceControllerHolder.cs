using GeneralModuleUi.Holders;
using GenICamModuleSdk.Device;
using LorsaLix.Dtos;

namespace GenICamDriverModule.Holders
{
    /// <summary>
    /// Holds the controller of each connected camera by its electronic id.
    /// </summary>
    public interface IGenICamDeviceControllerHolder : IHolder<EntityId, IGenICamDeviceController>
    {
        IGenICamDeviceController GetController(EntityId electronicId);
    }
}
