namespace XprDriverModuleSdk.Utils
{
    /// <summary>
    /// Unit Type.
    /// </summary>
    public enum EUnitType
    {
        /// <summary>
        /// Current. 
        /// </summary>
        Current = 0,
    }
}
