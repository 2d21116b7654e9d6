using System;
using System.Globalization;
using System.IO;
using GeneralModuleCore.Device.Gardasoft;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Transporter of the Gardasoft-Driver: each member sends one text command and parses the
    /// reply. A reply it does not expect, or none, throws an InvalidDataException that names the
    /// command and the reply.
    /// </summary>
    public class GardasoftDriverDeviceTransporter : AbstractGardasoftGeneralTransporter<IGardasoftDriverDeviceDriver>,
        IGardasoftDriverDeviceTransporter
    {
        /// <summary>
        /// "LT": the connected lens type; an empty reply means no lens.
        /// </summary>
        private const string LensTypeCommand = "LT";

        /// <summary>
        /// "CF": the configuration, one "NAME=value" setting a line.
        /// </summary>
        private const string ReadConfigurationCommand = "CF";

        /// <summary>
        /// "SV": stores the configuration in the controller's memory, so it is kept at power-up.
        /// </summary>
        private const string SaveConfigurationCommand = "SV";

        /// <summary>
        /// "CL": clears the configuration back to the controller's defaults.
        /// </summary>
        private const string ClearConfigurationCommand = "CL";

        /// <summary>
        /// "ER&lt;index&gt;,&lt;length&gt;": reads lens EEPROM bytes; the reply is two hex digits a
        /// byte.
        /// </summary>
        private const string ReadEepromCommand = "ER";

        /// <summary>
        /// "EW&lt;index&gt;,&lt;hex bytes&gt;": writes lens EEPROM bytes, two hex digits a byte.
        /// </summary>
        private const string WriteEepromCommand = "EW";

        /// <summary>
        /// "TM": the lens temperature in degrees Celsius, e.g. "31.5".
        /// </summary>
        private const string TemperatureCommand = "TM";

        /// <summary>
        /// "FP&lt;dioptres&gt;": sets the lens's focal power, e.g. "FP-0.5"; the controller answers
        /// with the focal power it has set, e.g. "-0.5".
        /// </summary>
        private const string FocalPowerCommand = "FP";

        /// <summary>
        /// "FR": the lens's focal power range in dioptres, lowest and highest, e.g. "-2,3".
        /// </summary>
        private const string FocalPowerRangeCommand = "FR";

        public GardasoftDriverDeviceTransporter()
        {
            Driver = new GardasoftDriverDeviceDriver();
        }

        public string GetLensType()
        {
            return SendCommand(LensTypeCommand);
        }

        public string[] ReadConfiguration()
        {
            return SendCommand(ReadConfigurationCommand)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        public void SaveConfigurationToMemory()
        {
            Driver.SendCommandWithNoResponseLocked(SaveConfigurationCommand);
        }

        public void ClearConfiguration()
        {
            Driver.SendCommandWithNoResponseLocked(ClearConfigurationCommand);
        }

        public byte[] GetEepromBytes(int index, int length)
        {
            var command = $"{ReadEepromCommand}{index},{length}";
            var reply = SendCommand(command);
            try
            {
                var bytes = Convert.FromHexString(reply);
                if (bytes.Length == length)
                {
                    return bytes;
                }
            }
            catch (FormatException)
            {
            }

            throw UnexpectedReply(command, reply);
        }

        public void SetEepromBytes(int index, byte[] bytes)
        {
            Driver.SendCommandWithNoResponseLocked($"{WriteEepromCommand}{index},{Convert.ToHexString(bytes)}");
        }

        public float ReadTemperature()
        {
            var reply = SendCommand(TemperatureCommand);
            if (!float.TryParse(reply, NumberStyles.Float, CultureInfo.InvariantCulture, out var temperature))
            {
                throw UnexpectedReply(TemperatureCommand, reply);
            }

            return temperature;
        }

        public void SetFocalPower(float focalPower)
        {
            Driver.SendCommandWithNoResponseLocked(FocalPowerCommandFor(focalPower));
        }

        public float SetFocalPowerWithResponse(float focalPower)
        {
            var command = FocalPowerCommandFor(focalPower);
            var reply = SendCommand(command);
            return float.TryParse(reply, NumberStyles.Float, CultureInfo.InvariantCulture, out var focalPowerSet)
                ? focalPowerSet
                : throw UnexpectedReply(command, reply);
        }

        public (float Minimum, float Maximum) ReadMinimumMaximumFocalPower()
        {
            var reply = SendCommand(FocalPowerRangeCommand);
            var range = reply.Split(',');
            if (range.Length == 2
                && float.TryParse(range[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var minimum)
                && float.TryParse(range[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var maximum))
            {
                return (minimum, maximum);
            }

            throw UnexpectedReply(FocalPowerRangeCommand, reply);
        }

        private static string FocalPowerCommandFor(float focalPower)
        {
            return FocalPowerCommand + focalPower.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The reply to the command; a missing reply (the driver has logged why) throws.
        /// </summary>
        private string SendCommand(string command)
        {
            return Driver.SendCommandWithResponseLocked(command) ?? throw UnexpectedReply(command, null);
        }

        private static InvalidDataException UnexpectedReply(string command, string reply)
        {
            return new InvalidDataException(
                $"The Gardasoft-Driver answered \"{command}\" with {(reply == null ? "nothing" : $"\"{reply}\"")}.");
        }
    }
}
