/*
 * Attribute that tags a control-mode enum member with its input signal option;
 * GetInputSignalOption reads it by reflection, returning Current when absent.
 */
using System;

namespace MrE2ModuleSdk.Dto
{
    public class ControlModeAtribute : Attribute
    {

        public ControlModeAtribute(EInputSignalOptions inputSignalOption)
        {
            InputSignalOption = inputSignalOption;
        }

        public EInputSignalOptions InputSignalOption { get; set; }
    }
}
