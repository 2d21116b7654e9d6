/*
 * Builds candidate camera setups by pairing every Gardasoft driver with every GenICam camera.
 * Drivers found over a serial port and drivers found over Ethernet are handled in two loops that
 * share one running setup number taken from availableSetupNumber. Each setup's identifier joins
 * the type name, its number, and the camera and driver serial numbers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvmeVo.Dtos;
using EvmeVo.Resources.Localization;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class GenICamGardasoftSetupSearcher : ISetupSearcher
    {
        public async Task<List<SetupDetailDto>> GetSetups(List<DeviceDetailDto> comportDevices, List<EthernetDeviceDetailDto> ethernetDevices, long availableSetupNumber)
        {
            var gardasoftComportDevices = comportDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "Gardasoft-Driver");
            var gardasoftEthernetDevices = ethernetDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "Gardasoft-Driver");
            var genICamEthernetDevices = ethernetDevices.Where(device => device.ElectronicItem.Properties.Type.Type == "GenICamCamera").ToList();
            var setups = new List<SetupDetailDto>();
            // Serial-port drivers go into the setup's serial list and the camera into its Ethernet
            // list. With 2 such drivers and 3 cameras, this loop adds 6 setups; starting from 10,
            // they are numbered 11 to 16.
            foreach (var gardasoftDevice in gardasoftComportDevices)
                foreach (var genICamDevice in genICamEthernetDevices)
                    setups.Add(new SetupDetailDto(new List<EthernetDeviceDetailDto> { genICamDevice },
                                                  new List<DeviceDetailDto> { gardasoftDevice },
                                                  new ElectronicItemState($"{Localization.CameraLensSetupName} ({++availableSetupNumber})", 
                                                                          new ElectronicProperties(new ElectronicType("GenICamGardasoftSetup"), $"GenICamGardasoftSetup{availableSetupNumber},{genICamDevice.ElectronicItem.Properties.SerialNumber},{gardasoftDevice.ElectronicItem.Properties.SerialNumber}"), null, true)));
            // Ethernet drivers join the camera in the Ethernet list and the serial list stays
            // empty; numbering continues where the previous loop stopped.
            foreach (var gardasoftDevice in gardasoftEthernetDevices)
                foreach (var genICamDevice in genICamEthernetDevices)
                    setups.Add(new SetupDetailDto(new List<EthernetDeviceDetailDto> { genICamDevice, gardasoftDevice },
                                                  new List<DeviceDetailDto>(),
                                                  new ElectronicItemState($"{Localization.CameraLensSetupName} ({++availableSetupNumber})",
                                                                          new ElectronicProperties(new ElectronicType("GenICamGardasoftSetup"), $"GenICamGardasoftSetup{availableSetupNumber},{genICamDevice.ElectronicItem.Properties.SerialNumber},{gardasoftDevice.ElectronicItem.Properties.SerialNumber}"), null, true)));
            return setups;
        }
    }
}
