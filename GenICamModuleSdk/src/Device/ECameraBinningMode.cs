namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// How binned pixels are combined.
    /// </summary>
    public enum ECameraBinningMode
    {
        Sum,
        Average
    }
}
