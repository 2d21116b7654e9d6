using System;
using GeneralModuleCore.Dtos;
using MrE2ModuleSdk.Device.Registers;

namespace MrE2ModuleSdk.Dto
{
    public static class MrE2EnumExtender
    {

        /// <summary>
        /// Get the input signal of a given control mode
        /// </summary>
        /// <param name="controlMode">the control mode</param>
        /// <returns>input signal option</returns>
        public static EInputSignalOptions GetInputSignalOption(this EMrE2ControlModeSystems controlMode)
        {
            // Looks up the enum member by its name. A value with no named member makes the lookup
            // array empty, and indexing it then throws.
            var attributes = controlMode.GetType().GetMember(controlMode.ToString())[0].GetCustomAttributes(typeof(ControlModeAtribute), false);
            if (attributes.Length == 0)
            {
                // Control modes without the attribute fall back to Current.
                return EInputSignalOptions.Current;
            }
            return ((ControlModeAtribute)attributes[0]).InputSignalOption;
        }

        /// <summary>
        /// Method that checks if the axis is X, to simplify the switch
        /// </summary>
        /// <param name="axis">Axis to check if it is X</param>
        /// <returns>true if the axis is X</returns>
        public static bool IsX(this EAxis axis)
        {
            return (axis == EAxis.X);
        }

        /// <summary>
        /// Returns null for any axis other than X or Y.
        /// </summary>
        public static string GetName(this EAxis axis)
        {
            switch (axis)
            {
                case EAxis.X:
                    return "X";
                case EAxis.Y:
                    return "Y";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Return the register id given the input stage id
        /// </summary>
        public static EmrE2SystemsRegisters GetInputStageRegisterSystemId(this EmrE2InputStageSystems source, EAxis axis)
        {
            // Matches on the description, then on the last character of the member name. This
            // relies on register names ending in "X" or "Y" to pick the axis.
            foreach (Enum value in Enum.GetValues(typeof(EmrE2SystemsRegisters)))
            {
                if (source.ToDescriptionString().Equals(value.ToDescriptionString()))
                {
                    var itemAsString = value.ToString();
                    if (axis.ToString().Equals(itemAsString.Substring(itemAsString.Length - 1)))
                    {
                        return (EmrE2SystemsRegisters)value;
                    }
                }
            }
            // Returns 0 when nothing matches, which may not be a defined register value.
            return 0;
        }

        /// <summary>
        /// Return the SystemId for the ApplicationManager given the register
        /// </summary>
        public static EmrE2InputStageSystems GetInputStageApplicationSystemId(this EmrE2SystemsRegisters source, EAxis axis)
        {
            // The axis argument is not used here. The first member with a matching description
            // wins, so duplicate descriptions across axes resolve to the same stage.
            foreach (Enum value in Enum.GetValues(typeof(EmrE2InputStageSystems)))
            {
                if (source.ToDescriptionString().Equals(value.ToDescriptionString()))
                {
                    return (EmrE2InputStageSystems)value;
                }
            }
            return EmrE2InputStageSystems.Unknown;
        }

    }
}
