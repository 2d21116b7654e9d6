using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using GeneralModuleCore.Device;
using LorsaLix.Device;
using XprDriverModuleSdk.Device.Registers;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// In-memory XPR-Driver board used in place of hardware in development mode. Registers, the
    /// actuator EEPROM image and the arbitrary vector of each channel are kept here: what is
    /// written through it is read back, and the EEPROM-derived values are decoded from the image
    /// as the real transporter decodes the device EEPROM.
    /// </summary>
    public class DummyXprDriverDeviceTransporter : IXprDriverDeviceTransporter
    {
        /// <summary>
        /// The image ends after the actuator header (0x1160..0x117F), the last block the widgets
        /// read.
        /// </summary>
        private const int EepromSize = 0x1180;

        /// <summary>
        /// Byte of the actuator header holding its structure version.
        /// </summary>
        private const int EepromVersionIndex = 0x1163;

        /// <summary>
        /// Register store keyed by register id, seeded with the firmware registers, the board
        /// temperature and stopped channels.
        /// </summary>
        private readonly IDictionary<int, ValueType> _registers = new ConcurrentDictionary<int, ValueType>
        {
            [(int) ESystemValueRegisters.FirmwareId] = 14099700,
            [(int) ESystemValueRegisters.FwBranch] = 1,
            [(int) ESystemValueRegisters.FwType] = (int) 'j',
            [(int) ESystemValueRegisters.FwVersionMajor] = 1,
            [(int) ESystemValueRegisters.FwVersionMinor] = 2,
            [(int) ESystemValueRegisters.FwVersionRevision] = 0,
            [(int) ESystemValueRegisters.FwBuild] = 7,
            [(int) XprDriverRegisters.DeviceTemperature] = 32,
            [(int) XprDriverRegisters.Ism005VpuRunChannel0] = 0,
            [(int) XprDriverRegisters.Ism005VpuRunChannel1] = 0
        };

        private readonly byte[] _eeprom = new byte[EepromSize];

        private readonly List<float>[] _arbitraryVectors = {new List<float>(), new List<float>()};

        private bool _isConnected;

        public DummyXprDriverDeviceTransporter()
        {
            InitializeEeprom();
        }

        /// <summary>
        /// An actuator header of structure version 2: serial, nominal T75 and displacement and, per
        /// channel, SAM, resonance frequency and Q factor as little-endian 16-bit values. The raw
        /// values give 2 ms T75, 0.45 deg displacement, SAM 2.0/1.95, 100/102 Hz and Q 100/95. The
        /// CRC bytes stay zero: the XPR-Driver EEPROM structure manager checks no CRC.
        /// </summary>
        private void InitializeEeprom()
        {
            _eeprom[EepromVersionIndex] = 2;
            Encoding.UTF8.GetBytes("XPRA1234").CopyTo(_eeprom, XprDriverSdkConstants.SerialNumberEepromIndex);
            _eeprom[XprDriverSdkConstants.NominalT75TransitionEepromIndex] = 150;
            _eeprom[XprDriverSdkConstants.NominalDisplacementEepromIndex] = 90;
            WriteEepromUShort(XprDriverSdkConstants.XprSamChannel0EepromIndex, 2000);
            WriteEepromUShort(XprDriverSdkConstants.ResonanceFrequencyChannel0EepromIndex, 25000);
            WriteEepromUShort(XprDriverSdkConstants.QFactorChannel0EepromIndex, 10000);
            WriteEepromUShort(XprDriverSdkConstants.XprSamChannel1EepromIndex, 1950);
            WriteEepromUShort(XprDriverSdkConstants.ResonanceFrequencyChannel1EepromIndex, 25500);
            WriteEepromUShort(XprDriverSdkConstants.QFactorChannel1EepromIndex, 9500);
        }

        private void WriteEepromUShort(int index, ushort value)
        {
            BitConverter.GetBytes(value).CopyTo(_eeprom, index);
        }

        private ushort ReadEepromUShort(int index)
        {
            return BitConverter.ToUInt16(_eeprom, index);
        }

        /// <summary>
        /// The port is not used; the board is always found.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            _isConnected = true;
            return true;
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
            _isConnected = true;
            return true;
        }

        /// <summary>
        /// The serial of the XPR-Driver that the development electronic provider lists.
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            return "ABCD4567";
        }

        public bool ChangeModeToPro()
        {
            return true;
        }

        public bool ChangeModeToSimple()
        {
            return true;
        }

        public bool GoToDfuMode()
        {
            return true;
        }

        public int GetBoardFirmwareBranch()
        {
            return (int) _registers[(int) ESystemValueRegisters.FwBranch];
        }

        public char GetBoardFirmwareType()
        {
            return (char) (int) _registers[(int) ESystemValueRegisters.FwType];
        }

        public int GetBoardFirmwareId()
        {
            return (int) _registers[(int) ESystemValueRegisters.FirmwareId];
        }

        public int GetBoardFirmwareMajorVersion()
        {
            return (int) _registers[(int) ESystemValueRegisters.FwVersionMajor];
        }

        public int GetBoardFirmwareMinorVersion()
        {
            return (int) _registers[(int) ESystemValueRegisters.FwVersionMinor];
        }

        public int GetBoardFirmwareRevisionVersion()
        {
            return (int) _registers[(int) ESystemValueRegisters.FwVersionRevision];
        }

        public int GetBoardFirmwareBuildVersion()
        {
            return (int) _registers[(int) ESystemValueRegisters.FwBuild];
        }

        /// <summary>
        /// The structure version stored in the actuator header of the image.
        /// </summary>
        public int GetEepromVersion()
        {
            return _eeprom[EepromVersionIndex];
        }

        public string GetProductSerialNumber()
        {
            return Encoding.UTF8.GetString(GetEepromBytes(XprDriverSdkConstants.SerialNumberEepromIndex, 8));
        }

        public int ReadTemperature()
        {
            return (int) _registers[(int) XprDriverRegisters.DeviceTemperature];
        }

        /// <summary>
        /// A copy of the image bytes; a range outside the image gets no answer (null), as from a
        /// device that does not reply.
        /// </summary>
        public byte[] GetEepromBytes(int currentIndex, int length)
        {
            if (currentIndex < 0 || length < 0 || currentIndex + length > _eeprom.Length)
            {
                return null;
            }

            var bytes = new byte[length];
            Array.Copy(_eeprom, currentIndex, bytes, 0, length);
            return bytes;
        }

        public float ReadNominalDisplacement()
        {
            return 0.005F * _eeprom[XprDriverSdkConstants.NominalDisplacementEepromIndex];
        }

        public float ReadNominalT75Transition()
        {
            return (500F + 10F * _eeprom[XprDriverSdkConstants.NominalT75TransitionEepromIndex]) / 1000;
        }

        public float ReadXprSam(EChannel channel)
        {
            return 0.001F * ReadEepromUShort(channel == EChannel.Channel0
                ? XprDriverSdkConstants.XprSamChannel0EepromIndex
                : XprDriverSdkConstants.XprSamChannel1EepromIndex);
        }

        public float ReadResonanceFrequency(EChannel channel)
        {
            return 0.004F * ReadEepromUShort(channel == EChannel.Channel0
                ? XprDriverSdkConstants.ResonanceFrequencyChannel0EepromIndex
                : XprDriverSdkConstants.ResonanceFrequencyChannel1EepromIndex);
        }

        public float ReadQFactor(EChannel channel)
        {
            return 0.01F * ReadEepromUShort(channel == EChannel.Channel0
                ? XprDriverSdkConstants.QFactorChannel0EepromIndex
                : XprDriverSdkConstants.QFactorChannel1EepromIndex);
        }

        public void WriteInputSystemStageArbitraryVector(EChannel channel)
        {
            if (channel == EChannel.Channel0)
            {
                _registers[(int) XprDriverRegisters.InputSignalStageSystemChannel0] = (int) XprDriverRegisters.SystemIdS1ArbitraryVectorChannel0;
            }
            else
            {
                _registers[(int) XprDriverRegisters.InputSignalStageSystemChannel1] = (int) XprDriverRegisters.SystemIdS1ArbitraryVectorChannel1;
            }
        }

        /// <summary>
        /// As on the board, both channels stop before the new values replace the channel's vector.
        /// </summary>
        public void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex)
        {
            WriteInputSignalArbitraryVectorRunning(false, false);
            _arbitraryVectors[(int) channel] = new List<float>(values);
        }

        public void WriteInputSignalArbitraryVectorRunning(bool channel0Running, bool channel1Running)
        {
            _registers[(int) XprDriverRegisters.Ism005VpuRunChannel0] = channel0Running ? 1 : 0;
            _registers[(int) XprDriverRegisters.Ism005VpuRunChannel1] = channel1Running ? 1 : 0;
        }

        public void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency)
        {
            _registers[(int) (channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuFrequencyChannel0 : XprDriverRegisters.Ism005VpuFrequencyChannel1)] = frequency;
        }

        public void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType)
        {
            _registers[(int) (channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuUnitChannel0 : XprDriverRegisters.Ism005VpuUnitChannel1)] = (int) unitType;
        }

        public bool ReadInputSignalArbitraryVectorRunning(EChannel channel)
        {
            return (int) _registers[(int) (channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuRunChannel0 : XprDriverRegisters.Ism005VpuRunChannel1)] == 1;
        }
    }
}
