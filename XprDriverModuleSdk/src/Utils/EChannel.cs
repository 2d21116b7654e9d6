namespace XprDriverModuleSdk.Utils
{
    /// <summary>
    /// Channel number to be used on the bytes list.
    /// </summary>
    public enum EChannel
    {
        /// <summary>
        /// First channel.
        /// </summary>
        Channel0 = 0,

        /// <summary>
        /// Second channel.
        /// </summary>
        Channel1 = 1,
    }
}
