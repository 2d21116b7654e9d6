/*
 * Maps between the module's enums by reading their attributes through reflection. A control mode's
 * ControlModeAtribute supplies its input signal option, while input-stage systems and register
 * systems are paired by equal Description texts, which ToDescriptionString provides for both
 * lookups.
 */
using GeneralModuleCore.Dtos;
using MrE2ModuleSdk.Device.Registers;
using System;
using System.ComponentModel;

namespace MrE2ModuleSdk.Dto
{
    public static class EnumExtender
    {
        public static EInputSignalOptions GetInputSignalOption(this EMrE2ControlModeSystems controlMode)
        {
            var memberInfo = controlMode.GetType().GetMember(controlMode.ToString())[0];
            var attributes = memberInfo.GetCustomAttributes(typeof(ControlModeAtribute), false);
            // A member without the attribute falls back to Current.
            return attributes.Length == 0 ? EInputSignalOptions.Current : ((ControlModeAtribute)attributes[0]).InputSignalOption;
        }

        public static bool IsX(this EAxis axis) => axis == EAxis.X;

        /// <summary>
        /// Any axis other than X or Y yields null.
        /// </summary>
        public static string GetName(this EAxis axis) => axis == EAxis.X ? "X" : (axis == EAxis.Y ? "Y" : null);

        public static EmrE2SystemsRegisters GetInputStageRegisterSystemId(this EmrE2InputStageSystems source, EAxis axis)
        {
            foreach (Enum val in Enum.GetValues(typeof(EmrE2SystemsRegisters)))
            {
                // When several registers share a description, the last character of the register's
                // name picks the axis, so for axis X only a name ending in X matches.
                if (ToDescriptionString(source).Equals(ToDescriptionString(val)))
                {
                    var stringRep = val.ToString();
                    if(axis.ToString().Equals(stringRep.Substring(stringRep.Length-1)))
                    {
                        return (EmrE2SystemsRegisters)val;
                    }
                }
            }
            // No match gives the enum's zero value.
            return default(EmrE2SystemsRegisters);
        }
        public static EmrE2InputStageSystems GetInputStageApplicationSystemId(this EmrE2SystemsRegisters source, EAxis axis)
        {
            foreach (Enum val in Enum.GetValues(typeof(EmrE2InputStageSystems)))
            {
                if (ToDescriptionString(source).Equals(ToDescriptionString(val)))
                {
                    // The first input-stage member with the same description wins.
                    return (EmrE2InputStageSystems)val;
                }
            }
            return EmrE2InputStageSystems.Unknown;
        }
        public static string ToDescriptionString(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without a Description attribute the member's name is used, so names are compared
            // instead.
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
