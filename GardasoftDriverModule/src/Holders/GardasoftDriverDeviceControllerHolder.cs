/*
 * Holds the Gardasoft-Driver controllers keyed by electronic id; GetController is a typed lookup
 * through the base holder's Get.
 */
using GardasoftDriverModuleSdk.Device;
using GeneralModuleUi.Holders;
using LorsaLix.Dtos;

namespace GardasoftDriverModule.Holders
{
    public class GardasoftDriverDeviceControllerHolder :
        AbstractHolder<EntityId, IGardasoftDriverDeviceController>, IGardasoftDriverDeviceControllerHolder
    {
        public IGardasoftDriverDeviceController GetController(EntityId electronicId)
        {
            return Get(electronicId);
        }
    }
}
