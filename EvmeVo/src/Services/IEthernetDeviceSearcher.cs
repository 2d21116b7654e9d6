/*
 * Searches asynchronously for Ethernet devices and returns their details as a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvmeVo.Dtos;

namespace EvmeVo.Services
{
    public interface IEthernetDeviceSearcher
    {
        Task<List<EthernetDeviceDetailDto>> SearchDevices();
    }
}
