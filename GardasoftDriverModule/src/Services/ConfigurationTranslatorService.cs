using System.Collections.Generic;
using System.Globalization;

namespace GardasoftDriverModule.Services
{
    /// <summary>
    /// Reads the controller's "NAME=value" configuration lines: CH (channel), MODE (operation mode
    /// number), AFP and IFP (active and idle focal power), IP, TRIG (1: the active trigger sense),
    /// ANALOG, WAVE, EEPROM, CABLE, OPT (option flags), RES (lens resonant frequency) and STEP.
    /// Other lines are skipped; a later line replaces an earlier one of the same name.
    /// </summary>
    public class ConfigurationTranslatorService : IConfigurationTranslatorService
    {
        public GardasoftConfiguration TranslateConfiguration(string[] configuration)
        {
            var settings = new Dictionary<string, string>();
            foreach (var line in configuration)
            {
                var parts = line.Split('=', 2);
                if (parts.Length == 2)
                {
                    settings[parts[0].Trim()] = parts[1].Trim();
                }
            }

            string Get(string name) => settings.TryGetValue(name, out var value) ? value : null;

            return new GardasoftConfiguration
            {
                // The basic section comes with the channel line; a number that does not parse
                // throws.
                BasicConfiguration = Get("CH") == null
                    ? null
                    : new BasicConfiguration
                    {
                        Channel = int.Parse(Get("CH"), CultureInfo.InvariantCulture),
                        DriverMode = (EGardasoftDriverMode)int.Parse(Get("MODE") ?? "0", CultureInfo.InvariantCulture),
                        ActiveFocalPower = float.Parse(Get("AFP") ?? "0", CultureInfo.InvariantCulture),
                        IdleFocalPower = float.Parse(Get("IFP") ?? "0", CultureInfo.InvariantCulture),
                        Ip = Get("IP"),
                        TriggerSenseFlag = Get("TRIG") == "1"
                    },
                AnalogProfileConfiguration = new AnalogProfileConfiguration { Configuration = Get("ANALOG") },
                WaveformConfiguration = Get("WAVE") == null
                    ? null
                    : new WaveformConfiguration { WaveformConfigurationText = Get("WAVE") },
                EepromConfiguration = Get("EEPROM"),
                OtherConfiguration = Get("CABLE") == null && Get("OPT") == null
                    ? null
                    : new OtherConfiguration { CableLength = Get("CABLE"), OptionFlag = Get("OPT") },
                ResonanceFrequency = Get("RES"),
                StepConfiguration = new StepConfiguration { Configuration = Get("STEP") }
            };
        }
    }
}
