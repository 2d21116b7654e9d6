/*
 * Tracks the connection interfaces of electronics by their id, COM ports and IP address/port pairs
 * alike: each is added under an id, removed by that id, and listed by kind.
 */
using System.Collections.Generic;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public interface IConnectedInterfacesManager
    {
        void AddComport(EntityId electronicId, IDevicePort devicePort);

        void AddIpPair(EntityId electronicId, IIpAddressPortPair ipPair);

        void RemoveInterface(EntityId electronicId);

        List<IDevicePort> GetAllConnectedComPorts();

        List<IIpAddressPortPair> GetAllConnectedIpPairs();
    }
}
