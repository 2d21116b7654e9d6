namespace GenICamModuleSdk.Utils
{
    public static class GenICamModuleSdkConstants
    {
        /// <summary>
        /// The GenTL producer (display name) that lists the GigE Vision cameras found on Ethernet.
        /// </summary>
        public const string GigEVisionGenTlProducer = "GigE Vision";
    }
}
