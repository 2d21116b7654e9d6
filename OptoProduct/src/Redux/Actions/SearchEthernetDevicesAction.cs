using System.Collections.Immutable;
using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The devices the add-electronics dialog found on the network.
    /// </summary>
    public class SearchEthernetDevicesAction : IAction
    {
        public SearchEthernetDevicesAction(ImmutableList<EthernetDeviceDetailDto> ethernetDevices)
        {
            EthernetDevices = ethernetDevices;
        }

        public ImmutableList<EthernetDeviceDetailDto> EthernetDevices { get; }
    }
}
