namespace MrE2ModuleSdk.Dto
{
    using System.ComponentModel;

    /// <summary>
    /// The Description texts match those on EmrE2SystemsRegisters, so a system id relates to a
    /// member by that text, not by number, since the values differ. Unknown has no matching system
    /// id.
    /// </summary>
    public enum EmrE2InputStageSystems
    {
        /// <summary>
        /// static value.
        /// </summary>
        [Description("StaticValue")]
        StaticValue = 0,

        /// <summary>
        /// signal generator.
        /// </summary>
        [Description("SignalGenerator")]
        SignalGenerator = 1,

        /// <summary>
        /// flower pattern.
        /// </summary>
        [Description("FlowerPattern")]
        FlowerPattern = 2,

        /// <summary>
        /// arbitrary vector.
        /// </summary>
        [Description("ArbitraryVector")]
        ArbitraryVector = 3,

        /// <summary>
        /// analog input.
        /// </summary>
        [Description("AnalogInput")]
        AnalogInput = 4,

        /// <summary>
        /// unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = 5,
    }
}
