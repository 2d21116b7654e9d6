/*
 * Shows a driver's stored configuration as a list of label/value text pairs, and lets the user
 * save that configuration to the device's memory or clear it. Each device action looks up the
 * controller for the widget's electronic id through the injected holder, then runs the blocking
 * device call inside Task.Run. A read passes the raw string array to the translator service.
 * TranslateConfiguration then appends rows in a fixed order through the Populate helpers, and
 * GetConfiguration stores the immutable result on the model. Save and clear first ask for Yes/No
 * confirmation, and clear re-reads the configuration afterwards.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using GardasoftDriverModule.Holders;
using GardasoftDriverModule.Mvvm.Models;
using GardasoftDriverModule.Resources;
using GardasoftDriverModule.Services;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using Unity;
using Localization = GardasoftDriverModule.Resources.Localization;

namespace GardasoftDriverModule.Mvvm.ViewExecutors
{
    public class ConfigurationViewExecutor : AbstractWidgetViewExecutor<ConfigurationModel>,
        IConfigurationViewExecutor
    {
        [Dependency]
        public IGardasoftDriverDeviceControllerHolder ControllerHolder { private get; set; }

        [Dependency]
        public IGardasoftDriverModeEnumToStringConverterService GardasoftDriverModeEnumToStringConverter { private get; set; }
     
        [Dependency]
        public IConfigurationTranslatorService ConfigurationTranslatorService { private get; set; }
        /// <summary>
        /// The model starts with an empty list and a single context-menu entry, whose id 0 is the
        /// only one ExecuteMenuItem acts on.
        /// </summary>
        public override void PostConstructor()
        {
            Model = new ConfigurationModel(new[]
                {
                    new ActionButtonContextMenuItem(Localization.ReadValuesFromDevice, 0)
                }, ImmutableList.Create<KeyValuePair<string, string>>());
        }


        /// <summary>
        /// The confirmation dialog blocks on the calling thread. If the user declines, the method
        /// finishes without any device call.
        /// </summary>
        public async Task SaveConfigurationToMemory()
        {
            if (IsSaveConfirmed())
            {
                var controller = ControllerHolder.GetController(WidgetId.ElectronicId);

                // The controller is looked up on the calling thread, and only the device call
                // itself runs on the thread pool.
                await Task.Run(() =>
                {
                    controller.SaveConfigurationToMemory();
                });
            }
        }

        /// <summary>
        /// Any result other than Yes counts as declining.
        /// </summary>
        bool IsSaveConfirmed()
        {
            return MessageBox.Show(Localization.ConfirmSaveConfigurationMessage, Localization.ConfirmSaveConfigurationHeader, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }
        bool IsClearConfirmed()
        {
            return MessageBox.Show(Localization.ConfirmClearConfigurationMessage, Localization.ConfirmClearConfigurationHeader, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }


        public async Task ClearConfiguration()
        {
            if (IsClearConfirmed())
            {
                var controller = ControllerHolder.GetController(WidgetId.ElectronicId);

                await Task.Run(() =>
                {
                    controller.ClearConfiguration();
                });
                // The read starts only after the awaited clear has finished, so the list shows the
                // device's state after clearing.
                await GetConfiguration();
            }
        }

        public override void ExecuteMenuItem(int actionItemId)
        {
            // Any other id is ignored. The read is started without awaiting it, so this method
            // returns before the list is updated.
            if (actionItemId == 0)
            {
                GetConfiguration();
            }
        }

        public async Task GetConfiguration()
        {
            var controller = ControllerHolder.GetController(WidgetId.ElectronicId);
            
            // The raw string array returned by the device goes unchanged to the translator
            // service.
            var configuration = await Task.Run(() =>
            {
                return controller.ReadConfiguration();

            });

            // After the await, execution resumes on the captured context. The whole list is
            // replaced rather than edited in place, and the model is then passed to
            // PropagateModelChange.
            Model.ConfigurationList = TranslateConfiguration(configuration);
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Rows are appended in display order: basic, analog profile, waveform, EEPROM range,
        /// other, resonant frequency, step sequence. Sections whose data is null are left out,
        /// except analog profile and step sequence, which are always added and show the localized
        /// None text when their text is null.
        /// </summary>
        ImmutableList<KeyValuePair<string, string>> TranslateConfiguration(string[] configuration)
        {
            var data = ConfigurationTranslatorService.TranslateConfiguration(configuration);
            var configurationList = new List<KeyValuePair<string, string>>();
            PopulateBasicConfiguration(data, configurationList);      

            PopuplateAnalogConfiguration(data, configurationList);

            PopulateWaveformConfiguration(data, configurationList);

            // The EEPROM range row is added only when the widget has no ProductId.
            if (WidgetId.ProductId == null)
            {
                PopulateEepromConfiguration(data, configurationList);

            }

            PopulateOtherConfiguration(data, configurationList);

            PopulateResonanceFrequencyConfiguration(data, configurationList);

          

            PopulateStepConfiguration(data, configurationList);

            return configurationList.ToImmutableList();
        }

      

        static void PopulateStepConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            configurationList.Add(new KeyValuePair<string, string>(Localization.StepSequence, configuration.StepConfiguration.Configuration ?? Localization.None));
        }

        static void PopulateResonanceFrequencyConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            if (configuration.ResonanceFrequency != null)
            {
                configurationList.Add(new KeyValuePair<string, string>(Localization.LensResonantFrequency, configuration.ResonanceFrequency));
            }
        }

        static void PopulateOtherConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            if (configuration.OtherConfiguration != null)
            {
                // Both rows come from the same section, so they are added or skipped together.
                configurationList.Add(new KeyValuePair<string, string>(Localization.CableLength, configuration.OtherConfiguration.CableLength));
                configurationList.Add(new KeyValuePair<string, string>(Localization.OptionFlags, configuration.OtherConfiguration.OptionFlag));
            }
        }

        static void PopulateEepromConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            if (configuration.EepromConfiguration != null)
            {
                configurationList.Add(new KeyValuePair<string, string>(Localization.NoEEPROMRange, configuration.EepromConfiguration));
            }
        }

        static void PopuplateAnalogConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            configurationList.Add(new KeyValuePair<string, string>(Localization.AnalogProfile, configuration.AnalogProfileConfiguration.Configuration ?? Localization.None));
          
        }

        void PopulateBasicConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            if (configuration.BasicConfiguration != null)
            {
                // Channel is formatted with the current culture. The focal powers use the
                // invariant culture, so for example 1.5 shows as "1.5" rather than "1,5" under a
                // comma-decimal culture.
                configurationList.Add(new KeyValuePair<string, string>(Localization.Channel, configuration.BasicConfiguration.Channel.ToString()));
                // The mode text comes from the injected converter service, which is why this
                // helper is an instance method while the other helpers are static.
                configurationList.Add(new KeyValuePair<string, string>(Localization.OperationMode, GardasoftDriverModeEnumToStringConverter.ConverModeToString(configuration.BasicConfiguration.DriverMode)));
                configurationList.Add(new KeyValuePair<string, string>(Localization.ActiveFocalPower, configuration.BasicConfiguration.ActiveFocalPower.ToString(CultureInfo.InvariantCulture)));
                configurationList.Add(new KeyValuePair<string, string>(Localization.IdleFocalPower, configuration.BasicConfiguration.IdleFocalPower.ToString(CultureInfo.InvariantCulture)));
                configurationList.Add(new KeyValuePair<string, string>(Localization.IP, configuration.BasicConfiguration.Ip));
                // A true flag shows the ActiveTriggerSense text, and false shows the
                // IdleTriggerSense text.
                configurationList.Add(new KeyValuePair<string, string>(Localization.TriggerSense, configuration.BasicConfiguration.TriggerSenseFlag ? Localization.ActiveTriggerSense : Localization.IdleTriggerSense));
            }
        }

        static void PopulateWaveformConfiguration(GardasoftConfiguration configuration, List<KeyValuePair<string, string>> configurationList)
        {
            if (configuration.WaveformConfiguration != null)
            {
                configurationList.Add(new KeyValuePair<string, string>(Localization.Waveform, configuration.WaveformConfiguration.WaveformConfigurationText));
            }
        }
    }
}
