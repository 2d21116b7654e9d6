/*
 * Input signal kinds; each EMrE2ControlModeSystems value names one of these through
 * ControlModeAtribute.
 */
namespace MrE2ModuleSdk.Dto
{
    using System.ComponentModel;

    public enum EInputSignalOptions
    {
        [Description("current")]
        Current = 0,

        [Description("optical feedback")]
        OpticalFeedback = 1,

        [Description("XY")]
        XY = 2
    }
}
