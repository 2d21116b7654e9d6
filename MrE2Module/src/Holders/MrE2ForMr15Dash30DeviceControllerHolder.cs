using GeneralModuleCore.Dtos;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device;

namespace MrE2Module.Holders
{
    public class MrE2ForMr15Dash30DeviceControllerHolder :
        AbstractHolder<EntityId, DeviceDto<IMrE2ForMr15Dash30DeviceController>>,
        IMrE2ForMr15Dash30DeviceControllerHolder
    {
        /// <summary>
        /// An unknown id throws, as Get's result is dereferenced without a check.
        /// </summary>
        public IMrE2ForMr15Dash30DeviceController GetController(EntityId electronicsId)
        {
            return Get(electronicsId).Controller;
        }
    }
}
