namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// The axis an image is mirrored around (ReverseX, ReverseY).
    /// </summary>
    public enum ECameraAxis
    {
        X,
        Y
    }
}
