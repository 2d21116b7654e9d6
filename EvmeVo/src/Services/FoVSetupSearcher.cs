/*
 * Builds candidate FoV setups from discovered devices, one for each combination of a Gardasoft
 * driver, a GenICam camera and an MR-E-2 device. The driver may have been found over a serial port
 * or over Ethernet, and each case has its own loop. Device kinds are told apart by each item's
 * ElectronicType string. Setup numbers continue from availableSetupNumber through both loops.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using EvmeVo.Resources.Localization;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class FoVSetupSearcher : ISetupSearcher
    {
        public async Task<List<SetupDetailDto>> GetSetups(List<DeviceDetailDto> comportDevices, List<EthernetDeviceDetailDto> ethernetDevices, long availableSetupNumber)
        {
            var gardasoftComportDevices = comportDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "Gardasoft-Driver");
            var gardasoftEthernetDevices = ethernetDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "Gardasoft-Driver");
            var mrAEthernetDevices = ethernetDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "GenICamCamera").ToList();
            var mrEDevices = comportDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "MR-E-2").ToList();
            var setups = new List<SetupDetailDto>();
            // The counter is raised before use, so starting from 4 the first setup is named with
            // (5) and its identifier begins FoVSetup5, followed by the camera, driver and MR-E-2
            // serial numbers in that order. With 2 serial drivers, 1 camera and 3 MR-E-2 devices,
            // this loop adds 6 setups.
            foreach (var gardasoftDevice in gardasoftComportDevices)
                foreach (var mrAdev in mrAEthernetDevices)
                    foreach (var mrEdev in mrEDevices)
                        setups.Add(new SetupDetailDto(new List<EthernetDeviceDetailDto> {mrAdev}, new List<DeviceDetailDto> { gardasoftDevice, mrEdev }, new ElectronicItemState($"{Localization.FovSetupName} ({++availableSetupNumber})", new ElectronicProperties(new ElectronicType("FoVSetup"), $"FoVSetup{availableSetupNumber},{mrAdev.ElectronicItem.Properties.SerialNumber},{gardasoftDevice.ElectronicItem.Properties.SerialNumber},{mrEdev.ElectronicItem.Properties.SerialNumber}"), null, true)));
            // Ethernet drivers go into the setup's Ethernet list beside the camera, leaving only
            // the MR-E-2 device in the serial list; numbering carries on from the previous loop.
            foreach (var gardasoftDevice in gardasoftEthernetDevices)
                foreach (var mrAdev in mrAEthernetDevices)
                    foreach (var mrEdev in mrEDevices)
                        setups.Add(new SetupDetailDto(new List<EthernetDeviceDetailDto> { mrAdev, gardasoftDevice }, new List<DeviceDetailDto> { mrEdev }, new ElectronicItemState($"{Localization.FovSetupName} ({++availableSetupNumber})", new ElectronicProperties(new ElectronicType("FoVSetup"), $"FoVSetup{availableSetupNumber},{mrAdev.ElectronicItem.Properties.SerialNumber},{gardasoftDevice.ElectronicItem.Properties.SerialNumber},{mrEdev.ElectronicItem.Properties.SerialNumber}"), null, true)));
            return setups;
        }
    }
}
