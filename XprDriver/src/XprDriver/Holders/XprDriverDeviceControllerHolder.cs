/*
 * Keeps device entries keyed by electronics id and hands out the controller or the device port of
 * one entry; both lookups read the entry without a null check.
 */
using GeneralModuleCore.Dtos;
using GeneralModuleUi.Holders;
using LorsaLix.Device;
using LorsaLix.Dtos;
using XprDriverModuleSdk.Device;

namespace XprDriver.Holders
{
    public class XprDriverDeviceControllerHolder :
        AbstractHolder<EntityId, DeviceDto<IXprDriverDeviceController>>, IXprDriverDeviceControllerHolder
    {
        public IXprDriverDeviceController GetController(EntityId electronicsId)
        {
            return Get(electronicsId).Controller;
        }

        public IDevicePort GetDevicePort(EntityId electronicsId)
        {
            return Get(electronicsId).DevicePort;
        }
    }
}
