/*
 * Exposes firmware, EEPROM, configuration, current and temperature calibration values through one
 * getter per system register. Each getter passes a single ESystemValueRegisters id to
 * GetSystemRegisterValue and returns the result as an int, or as a char for the firmware type.
 * Framing and driver access come from the base transporter.
 */
using LorsaLix.Device;

namespace SharedModuleSdk.Device
{
    public abstract partial class AbstractSpecificDeviceTransporter<TDriver, TInterfaceDriver> : AbstractDeviceTransporter<TDriver, TInterfaceDriver>, ISpecificDeviceTransporter
        where TDriver : TInterfaceDriver, new()
        where TInterfaceDriver : IDeviceDriver
    {
        /// <summary>
        /// Reads register 0x2100 (MirrorEepromStructure), the same id the base class uses for
        /// vector access to the mirror EEPROM bytes.
        /// </summary>
        public int GetEepromVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.MirrorEepromStructure);
        }

        public int GetEepromSubVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.EepromSubVersion);
        }

        public int GetBoardFirmwareId()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FirmwareId);
        }

        public int GetBoardFirmwareBranch()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FwBranch);
        }
        
        /// <summary>
        /// The int is cast to char in an unchecked context, keeping its low 16 bits, so a value of
        /// 0x41 becomes 'A'.
        /// </summary>
        public char GetBoardFirmwareType()
        {
            return (char) GetSystemRegisterValue(ESystemValueRegisters.FwType);
        }
        
        public int GetBoardFirmwareMajorVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FwVersionMajor);
        }
        
        public int GetBoardFirmwareMinorVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FwVersionMinor);
        }
        
        public int GetBoardFirmwareRevisionVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FwVersionRevision);
        }

        /// <summary>
        /// FwBuild is register 0x1005 and FwVersionRevision is 0x1006, so the getters do not follow
        /// register order.
        /// </summary>
        public int GetBoardFirmwareBuildVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.FwBuild);
        }

        public int GetPartConfiguration()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.PartConfiguration);
        }

        public int GetPartConfigurationVersion()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.PartConfigurationVersion);
        }

        /// <summary>
        /// The current and temperature values are returned as raw ints, with no scaling here.
        /// </summary>
        public int GetMaxPositiveCurrent()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.MaxPositiveCurrent);
        }

        public int GetMaxNegativeCurrent()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.MaxNegativeCurrent);
        }

        public int GetTemperatureOffsetA()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.TemperatureOffsetA);
        }

        public int GetTemperatureGradientA()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.TemperatureGradientA);
        }

        public int GetTemperatureOffsetB()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.TemperatureOffsetB);
        }

        public int GetTemperatureGradientB()
        {
            return GetSystemRegisterValue(ESystemValueRegisters.TemperatureGradientB);
        }
    }
}
