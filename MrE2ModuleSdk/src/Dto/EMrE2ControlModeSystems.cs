namespace MrE2ModuleSdk.Dto
{
    using System.ComponentModel;

    /// <summary>
    /// Enumerate system tyspe based on control mode
    /// </summary>
    public enum EMrE2ControlModeSystems
    {
        /// <summary>
        /// open loop.
        /// </summary>
        [Description("open loop")]
        [ControlModeAtribute(EInputSignalOptions.Current)]
        OpenLoop = 0,

        /// <summary>
        /// optical feedback closed loop.
        /// </summary>
        [Description("OF closed loop")]
        [ControlModeAtribute(EInputSignalOptions.OpticalFeedback)]
        ClosedLoopOf = 1,

        /// <summary>
        /// closed loop.
        /// </summary>
        [Description("closed loop")]
        [ControlModeAtribute(EInputSignalOptions.XY)]
        ClosedLoopAngle = 2
    }
}
