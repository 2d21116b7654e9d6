/*
 * Contract for looking up, by electronics id, the XPR driver controller and its device port among
 * the holder's device entries.
 */
using GeneralModuleCore.Dtos;
using GeneralModuleUi.Holders;
using LorsaLix.Device;
using LorsaLix.Dtos;
using XprDriverModuleSdk.Device;

namespace XprDriver.Holders
{
    public interface IXprDriverDeviceControllerHolder : IHolder<EntityId, DeviceDto<IXprDriverDeviceController>>
    {
        IXprDriverDeviceController GetController(EntityId electronicsId);

        IDevicePort GetDevicePort(EntityId electronicsId);
    }
}
