/*
 * Connects electronics from a setup, a COM-port device or an Ethernet device, each connect giving
 * back an ElectronicItemState that Disconnect and Reconnect then take. It also lists available
 * ports, Ethernet devices and setups, and reads an electronic's properties as key/value string
 * pairs.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public interface IElectronicsManager
    {
        ElectronicItemState Connect(SetupDetailDto setup, List<EntityId> requiredElectronics);

        ElectronicItemState Connect(DeviceDetailDto device);

        ElectronicItemState Connect(EthernetDeviceDetailDto device);

        void Disconnect(ElectronicItemState electronic);

        /// <summary>
        /// Probes one port and returns the device details found on it.
        /// </summary>
        DeviceDetailDto TryToConnect(IDevicePort devicePort);

        ImmutableList<KeyValuePair<string, string>> GetProperties(EntityId electronicId, ElectronicType electronicType);

        bool Reconnect(ElectronicItemState device);

        ImmutableList<DeviceDetailDto> GetAvailablePorts();

        Task<ImmutableList<EthernetDeviceDetailDto>> GetAvailableEthernetDevices();

        Task<ImmutableList<SetupDetailDto>> GetAvailableSetups(List<DeviceDetailDto> comportDevices, List<EthernetDeviceDetailDto> ethernetDevices);
    }
}
