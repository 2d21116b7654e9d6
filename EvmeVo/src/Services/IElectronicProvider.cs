using System.Collections.Immutable;
using EvmeVo.Dtos;

namespace EvmeVo.Services
{
    /// <summary>
    /// The last say on a serial search and on a connection result (hardware or development mode).
    /// </summary>
    public interface IElectronicProvider
    {
        ImmutableList<DeviceDetailDto> ProvideElectronics(ImmutableList<DeviceDetailDto> devices);

        bool IsConnected(bool success);
    }
}
