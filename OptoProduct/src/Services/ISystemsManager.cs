using System.Collections.Immutable;
using EvmeVo.Dtos;
using GeneralModuleUi.Device;
using LorsaLix.Dtos;
using OptoProduct.Device.Systems;
using OptoProduct.Dto;

namespace OptoProduct.Services
{
    /// <summary>
    /// The systems that have a widget: those of the modules' electronic types (ids up to 2000) and
    /// the platform's (above), each for the electronic types it serves.
    /// </summary>
    public interface ISystemsManager
    {
        IUiDeviceSystem GetSystemUi(ElectronicType electronicType, long systemId);

        IPlatformSystemUi GetPlatformSystemUi(long systemId);

        ImmutableList<SystemState> GetSystems(ElectronicItemState electronic, ProductItemState product);

        ImmutableList<SystemState> GetOtherSystems(ElectronicItemState electronic, ProductItemState product);
    }
}
