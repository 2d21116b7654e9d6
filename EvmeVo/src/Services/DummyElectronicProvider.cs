/*
 * Passes the device list through unchanged when it has entries, and otherwise replaces it with
 * five fixed demo devices, one per COM port. IsConnected reports success whatever it is given.
 */
using System.Collections.Immutable;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.KnowledgeBase;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class DummyElectronicProvider : IElectronicProvider
    {
        public ImmutableList<DeviceDetailDto> ProvideElectronics(ImmutableList<DeviceDetailDto> devices)
        {
            if (!devices.IsEmpty)
            {
                // Even a single real device means no demo devices are added.
                return devices;
            }

            // A new list is built on every call that finds no devices.
            return CreateDummyDevices();
        }

        private ImmutableList<DeviceDetailDto> CreateDummyDevices()
        {
            // All demo devices use the first entry of JalvinixVidPidList, so that list must not be
            // empty; COM ports 3 to 7 are used one per device.
            return ImmutableList.Create(new DeviceDetailDto(new ComPort(3, EvmeVoConstants.JalvinixVidPidList.First().Item1, EvmeVoConstants.JalvinixVidPidList.First().Item2),
                    new ElectronicItemState("DVLP1234", new ElectronicProperties(new ElectronicType("MR-E-2"), "DVLP1234"), null, false)),
                new DeviceDetailDto(new ComPort(4, EvmeVoConstants.JalvinixVidPidList.First().Item1, EvmeVoConstants.JalvinixVidPidList.First().Item2),
                    new ElectronicItemState("ICCC1234",new ElectronicProperties(new ElectronicType("ICC-4c/PWM"), "ICCC1234"), null, false)),
                new DeviceDetailDto(new ComPort(5, EvmeVoConstants.JalvinixVidPidList.First().Item1, EvmeVoConstants.JalvinixVidPidList.First().Item2),
                    new ElectronicItemState("GARD1234", new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), "GARD1234"), null, false)),
                new DeviceDetailDto(new ComPort(6, EvmeVoConstants.JalvinixVidPidList.First().Item1, EvmeVoConstants.JalvinixVidPidList.First().Item2),
                    new ElectronicItemState("GARD5678", new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), "GARD5678"), null, false)),
                new DeviceDetailDto(new ComPort(7, EvmeVoConstants.JalvinixVidPidList.First().Item1, EvmeVoConstants.JalvinixVidPidList.First().Item2),
                    new ElectronicItemState("ABCD4567", new ElectronicProperties(new ElectronicType("XPR-Driver"),"ABCD4567"), null, false)));
        }

        /// <summary>
        /// Returns true for both values of success, so callers never see a failed connection from
        /// this provider.
        /// </summary>
        public bool IsConnected(bool success)
        {
            return true;
        }
    }
}
