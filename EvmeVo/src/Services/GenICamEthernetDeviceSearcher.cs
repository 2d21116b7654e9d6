/*
 * Lists the GenICam cameras that CameraFinder.Enumerate reports and turns each key/value
 * description into an Ethernet device entry of type GenICamCamera. The enumeration runs on a
 * thread-pool task so that callers can await it.
 */
using System;
using System.Collections.Generic;
using EvmeVo.Dtos;
using System.Threading.Tasks;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Basler.Pylon;

namespace EvmeVo.Services
{
    public class GenICamEthernetDeviceSearcher : IEthernetDeviceSearcher
    {
        public async Task<List<EthernetDeviceDetailDto>> SearchDevices() =>
            await Task.Run(() => GetGenICamEthernetDevices());

        private List<EthernetDeviceDetailDto> GetGenICamEthernetDevices()
        {
            try
            {
                // A missing key falls back to a default: "NoIPAddress", port 0, or an empty name
                // and serial number. The camera is opened by its serial number.
                var cameraInfos = CameraFinder.Enumerate();
                var cameras = new List<EthernetDeviceDetailDto>();
                // The serial number is stored both in the address/port pair and as the item's
                // serial number.
                cameraInfos.ForEach((cameraInfo) =>
                {
                    cameras.Add(new EthernetDeviceDetailDto(
                        new IpAddressPortPair(
                            cameraInfo.GetValueOrDefault("IpAddress", "NoIPAddress"),
                            int.Parse(cameraInfo.GetValueOrDefault("PortNr", "0")),
                            cameraInfo.GetValueOrDefault("SerialNumber", "")),
                        new ElectronicItemState(cameraInfo.GetValueOrDefault("FriendlyName", ""), 
                            new ElectronicProperties(new ElectronicType("GenICamCamera"), cameraInfo.GetValueOrDefault("SerialNumber", "")), null, false)));
                });
                return cameras;
            }
            catch
            {
                // Any exception, including one from int.Parse on a non-numeric PortNr, discards
                // every camera found so far and returns an empty list.
                return new List<EthernetDeviceDetailDto>();
            }
        }
    }
}
