/*
 * Finds setups asynchronously from COM-port and Ethernet devices already found, given
 * availableSetupNumber.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvmeVo.Dtos;

namespace EvmeVo.Services
{
    public interface ISetupSearcher
    {
        Task<List<SetupDetailDto>> GetSetups(List<DeviceDetailDto> comportDevices, List<EthernetDeviceDetailDto> ethernetDevices, long availableSetupNumber);
    }
}
