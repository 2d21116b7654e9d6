namespace GeneralModuleCore.Services
{
    /// <summary>
    /// SharedModuleSdk's byte stuffing, offered under this namespace's interface as well.
    /// </summary>
    public class HdlcByteStuffingService : SharedModuleSdk.Services.HdlcByteStuffingService, IHdlcByteStuffingService
    {
    }
}
