using System;
using System.Text;
using GardasoftDriverModuleSdk.Utils;
using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// In-memory Gardasoft-Driver with an EL-16-40-TC lens, used in place of hardware in
    /// development mode. It keeps the configuration lines, the lens EEPROM image and the lens
    /// temperature, and answers the transporter's commands from them: a cleared configuration and
    /// written EEPROM bytes are read back.
    /// </summary>
    public class DummyGardasoftDriverDeviceTransporter : IGardasoftDriverDeviceTransporter
    {
        private const int EepromSize = 256;

        /// <summary>
        /// The focal power range of its lens in dioptres, as the analog profile of its
        /// configuration spans it.
        /// </summary>
        private const float MinimumFocalPower = -2;
        private const float MaximumFocalPower = 3;

        /// <summary>
        /// A configuration in the switched mode, with an analog profile, a waveform and a step
        /// sequence set up.
        /// </summary>
        private static readonly string[] Configuration =
        {
            "CH=1", "MODE=1", "AFP=2.5", "IFP=-1.25", "IP=127.0.0.1", "TRIG=1",
            "ANALOG=0 V: -2 dpt, 10 V: 3 dpt", "WAVE=Sine 10 Hz, -1 to 2 dpt", "EEPROM=Off",
            "CABLE=2 m", "OPT=0x00", "RES=210 Hz", "STEP=4 steps, 50 ms"
        };

        /// <summary>
        /// What a cleared controller holds: continuous mode at 0 dpt and nothing set up.
        /// </summary>
        private static readonly string[] ClearedConfiguration =
        {
            "CH=1", "MODE=0", "AFP=0", "IFP=0", "IP=127.0.0.1", "TRIG=0", "EEPROM=Off",
            "CABLE=2 m", "OPT=0x00", "RES=210 Hz"
        };

        private readonly object _lock = new object();

        private readonly byte[] _eeprom = new byte[EepromSize];

        private string[] _configuration = Configuration;

        private bool _isConnected;

        public DummyGardasoftDriverDeviceTransporter()
        {
            InitializeEeprom();
        }

        /// <summary>
        /// A lens EEPROM of layout version 6, sub-version 2 (the layout the EEPROM decoders module
        /// reads): serial "LENS1234" and one temperature series of five points, 0 to 4 dpt at 0
        /// to 100 mA. The header is 276 bits; a series starts with a 14-bit header, and each point
        /// holds 12 bits of focal power (raw / 200 - 5 dpt) and 16 bits of current (raw / 100 mA).
        /// </summary>
        private void InitializeEeprom()
        {
            _eeprom[1] = 6;
            _eeprom[2] = 2;
            Encoding.ASCII.GetBytes("LENS1234").CopyTo(_eeprom, GardasoftDriverSdkConstants.LensSerialNumberEepromIndex);
            // The number of series is stored minus one, so 0 announces one series.
            WriteBits(272, 4, 0);
            for (var point = 0; point < 5; point++)
            {
                WriteBits(276 + 14 + point * 28, 12, 1000 + point * 200);
                WriteBits(276 + 26 + point * 28, 16, point * 2500);
            }
        }

        /// <summary>
        /// Bit n of the image is bit n % 8 of byte n / 8; the value goes in lowest bit first.
        /// </summary>
        private void WriteBits(int startIndex, int bitLength, int value)
        {
            for (var bit = 0; bit < bitLength; bit++)
            {
                if (((value >> bit) & 1) == 1)
                {
                    _eeprom[(startIndex + bit) / 8] |= (byte)(1 << ((startIndex + bit) % 8));
                }
            }
        }

        public bool Connect(IDevicePort port)
        {
            return _isConnected = true;
        }

        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return _isConnected = true;
        }

        public void Disconnect()
        {
            _isConnected = false;
        }

        public bool IsConnected()
        {
            return _isConnected;
        }

        public bool Reconnect()
        {
            return _isConnected = true;
        }

        /// <summary>
        /// Like the real controller, the dummy is not asked for a serial number.
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            return null;
        }

        public string GetLensType()
        {
            return "EL-16-40-TC";
        }

        public string[] ReadConfiguration()
        {
            lock (_lock)
            {
                return (string[])_configuration.Clone();
            }
        }

        /// <summary>
        /// The dummy keeps its configuration as long as it lives; there is no other memory to
        /// store it in.
        /// </summary>
        public void SaveConfigurationToMemory()
        {
        }

        public void ClearConfiguration()
        {
            lock (_lock)
            {
                _configuration = ClearedConfiguration;
            }
        }

        /// <summary>
        /// A copy of the bytes; a range past the image throws ArgumentOutOfRangeException.
        /// </summary>
        public byte[] GetEepromBytes(int index, int length)
        {
            lock (_lock)
            {
                return _eeprom.AsSpan(index, length).ToArray();
            }
        }

        public void SetEepromBytes(int index, byte[] bytes)
        {
            lock (_lock)
            {
                bytes.CopyTo(_eeprom.AsSpan(index));
            }
        }

        public float ReadTemperature()
        {
            return 31.5f;
        }

        public void SetFocalPower(float focalPower)
        {
            SetFocalPowerWithResponse(focalPower);
        }

        /// <summary>
        /// Like a lens, it goes no further than its range.
        /// </summary>
        public float SetFocalPowerWithResponse(float focalPower)
        {
            return Math.Clamp(focalPower, MinimumFocalPower, MaximumFocalPower);
        }

        public (float Minimum, float Maximum) ReadMinimumMaximumFocalPower()
        {
            return (MinimumFocalPower, MaximumFocalPower);
        }
    }
}
