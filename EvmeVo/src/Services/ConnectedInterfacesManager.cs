/*
 * Keeps connected device interfaces keyed by EntityId, with serial ports and IP address/port pairs
 * held in two separate maps; an id may be in either map or both, and lookups return null when it
 * is absent.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class ConnectedInterfacesManager : IConnectedInterfacesManager
    {
        /// <summary>
        /// Typed as IDictionary, so Add throws for an id that is already present instead of
        /// replacing the entry.
        /// </summary>
        private readonly IDictionary<EntityId, IDevicePort> _comPorts = new ConcurrentDictionary<EntityId, IDevicePort>();

        private readonly IDictionary<EntityId, IIpAddressPortPair> _ipPairs = new ConcurrentDictionary<EntityId, IIpAddressPortPair>();

        public void AddComport(EntityId electronicId, IDevicePort devicePort)
        {
            _comPorts.Add(electronicId, devicePort);
        }

        public void AddIpPair(EntityId electronicId, IIpAddressPortPair ipPair)
        {
            _ipPairs.Add(electronicId, ipPair);
        }

        public IDevicePort GetPort(EntityId electronicId)
        {
            return _comPorts.TryGetValue(electronicId, out var port) ? port : null;
        }

        public IIpAddressPortPair GetIpPair(EntityId electronicId)
        {
            return _ipPairs.TryGetValue(electronicId, out var ipPair) ? ipPair : null;
        }

        /// <summary>
        /// Clears the id from both maps; an id in neither map changes nothing.
        /// </summary>
        public void RemoveInterface(EntityId electronicId)
        {
            if (_comPorts.ContainsKey(electronicId))
                _comPorts.Remove(electronicId);
            if (_ipPairs.ContainsKey(electronicId))
                _ipPairs.Remove(electronicId);
        }

        public List<IDevicePort> GetAllConnectedComPorts()
        {
            // Copies the current values into a new list, so callers can change it without
            // affecting the stored entries.
            return _comPorts.Values.ToList();
        }

        public List<IIpAddressPortPair> GetAllConnectedIpPairs()
        {
            return _ipPairs.Values.ToList();
        }

        public void RemoveAll()
        {
            _ipPairs.Clear();
            _comPorts.Clear();
        }
    }
}
