/*
 * Wraps a XprDriverDeviceController that it builds in its own constructor and forwards every
 * member of the controller interface to it unchanged, returning the inner results as they are. The
 * wrapper adds no logic of its own. Its role comes from the registrar, which registers this class
 * against IXprDriverInterceptorController with interface interception. Each call made through the
 * container-built proxy therefore passes the configured interception behavior first, then reaches
 * these forwarders and the device controller behind them. All state lives in the inner controller,
 * so connection, mode and channel settings are whatever that object holds.
 */
using System.Collections.Generic;
using LorsaLix.Device;
using LorsaLix.Dtos;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Utils;

namespace XprDriver.Device
{
    public class XprDriverInterceptorController : IXprDriverInterceptorController
    {
        /// <summary>
        /// The only state is set once in the constructor and never replaced, so every call on one
        /// wrapper reaches the same device controller and shares its connection.
        /// </summary>
        private IXprDriverDeviceController _sourceController;

        /// <summary>
        /// The resolver's ParameterOverride entries match the parameter names electronicsType and
        /// port by name. Renaming either parameter makes that override stop applying. The resolver
        /// currently passes a null port here.
        /// </summary>
        public XprDriverInterceptorController(ElectronicProperties electronicsType, IDevicePort port)
        {
            _sourceController = new XprDriverDeviceController(electronicsType, port);
        }

        public ElectronicProperties ElectronicsType => _sourceController.ElectronicsType;

        public List<ProductProperties> ProductTypesList => _sourceController.ProductTypesList;

        /// <summary>
        /// There are two Connect overloads, one for a device port and one for an IP address and
        /// port pair; each forwards to the inner controller and returns its success flag.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            return _sourceController.Connect(port);
        }

        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return _sourceController.Connect(ipAddressPortPair);
        }

        public void AssignProducts()
        {
            _sourceController.AssignProducts();
        }

        public void CleanUpDevice()
        {
            _sourceController.CleanUpDevice();
        }

        public void Disconnect()
        {
            _sourceController.Disconnect();
        }

        public bool IsConnected()
        {
            return _sourceController.IsConnected();
        }

        public bool Reconnect()
        {
            return _sourceController.Reconnect();
        }

        public IProperty[] GetElectronicProperties()
        {
            return _sourceController.GetElectronicProperties();
        }

        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return _sourceController.GetProductProperties(product);
        }

        public IDeviceErrorState[] GetDeviceStatus()
        {
            return _sourceController.GetDeviceStatus();
        }

        public void ResetErrorFlags()
        {
            _sourceController.ResetErrorFlags();
        }

        public bool GoToDfuMode()
        {
            return _sourceController.GoToDfuMode();
        }

        public bool ChangeModeToPro()
        {
            return _sourceController.ChangeModeToPro();
        }

        public bool ChangeModeToSimple()
        {
            return _sourceController.ChangeModeToSimple();
        }

        public string GetElectronicSerialNumber()
        {
            return _sourceController.GetElectronicSerialNumber();
        }

        public int GetBoardFirmwareId()
        {
            return _sourceController.GetBoardFirmwareId();
        }

        public int GetBoardFirmwareBranch()
        {
            return _sourceController.GetBoardFirmwareBranch();
        }

        public char GetBoardFirmwareType()
        {
            return _sourceController.GetBoardFirmwareType();
        }

        public int GetBoardFirmwareMajorVersion()
        {
            return _sourceController.GetBoardFirmwareMajorVersion();
        }

        public int GetBoardFirmwareMinorVersion()
        {
            return _sourceController.GetBoardFirmwareMinorVersion();
        }

        public int GetBoardFirmwareRevisionVersion()
        {
            return _sourceController.GetBoardFirmwareRevisionVersion();
        }

        public int GetBoardFirmwareBuildVersion()
        {
            return _sourceController.GetBoardFirmwareBuildVersion();
        }

        public int GetEepromVersion()
        {
            return _sourceController.GetEepromVersion();
        }

        public int ReadTemperature()
        {
            return _sourceController.ReadTemperature();
        }

        /// <summary>
        /// Start index and length are forwarded as given, so any range check is the inner
        /// controller's; the EEPROM readout executor calls this with a row's index and the row
        /// length.
        /// </summary>
        public byte[] GetEepromBytes(int currentIndex, int length)
        {
            return _sourceController.GetEepromBytes(currentIndex, length);
        }

        public float ReadNominalDisplacement()
        {
            return _sourceController.ReadNominalDisplacement();
        }

        public float ReadNominalT75Transition()
        {
            return _sourceController.ReadNominalT75Transition();
        }

        public float ReadXprSam(EChannel channel)
        {
            return _sourceController.ReadXprSam(channel);
        }

        public float ReadResonanceFrequency(EChannel channel)
        {
            return _sourceController.ReadResonanceFrequency(channel);
        }

        public float ReadQFactor(EChannel channel)
        {
            return _sourceController.ReadQFactor(channel);
        }

        public void WriteInputSystemStageArbitraryVector(EChannel channel)
        {
            _sourceController.WriteInputSystemStageArbitraryVector(channel);
        }

        /// <summary>
        /// The default of 0 applies only when callers hold this concrete type, because C# takes
        /// optional values from the call's static type; calls through an interface use that
        /// interface's default. The value is always passed on explicitly, so the inner controller's
        /// own default is never used.
        /// </summary>
        public void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex = 0)
        {
            _sourceController.WriteArbitraryVectorValues(channel, values, requiredStartIndex);
        }

        /// <summary>
        /// This sets the running state of both channels in one call, while the matching read below
        /// queries one channel at a time.
        /// </summary>
        public void WriteInputSignalArbitraryVectorRunning(bool channel0Running, bool channel1Running)
        {
            _sourceController.WriteInputSignalArbitraryVectorRunning(channel0Running, channel1Running);
        }

        public void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency)
        {
            _sourceController.WriteInputSignalArbitraryVectorSamplingFrequency(channel, frequency);
        }

        public void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType)
        {
            _sourceController.WriteInputSignalArbitraryVectorUnitType(channel, unitType);
        }

        public bool ReadInputSignalArbitraryVectorRunning(EChannel channel)
        {
            return _sourceController.ReadInputSignalArbitraryVectorRunning(channel);
        }
    }
}
