/*
 * The common contract of COM, Ethernet and setup details: each exposes its electronic item.
 */
using JetBrains.Annotations;
using LorsaLix.Device;

namespace EvmeVo.Dtos
{
    public interface IConnectionInterfaceDeviceDetail
    {
        [NotNull] ElectronicItemState ElectronicItem { get; set; }
    }
}
