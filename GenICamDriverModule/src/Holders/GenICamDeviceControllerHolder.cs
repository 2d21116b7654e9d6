using GeneralModuleUi.Holders;
using GenICamModuleSdk.Device;
using LorsaLix.Dtos;

namespace GenICamDriverModule.Holders
{
    public class GenICamDeviceControllerHolder : AbstractHolder<EntityId, IGenICamDeviceController>, IGenICamDeviceControllerHolder
    {
        /// <summary>
        /// Null for an id that is not held.
        /// </summary>
        public IGenICamDeviceController GetController(EntityId electronicId)
        {
            return Get(electronicId);
        }
    }
}
