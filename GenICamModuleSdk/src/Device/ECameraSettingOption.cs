namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// The modes of a camera's automatic features (exposure, gain, white balance). Off is the
    /// default value.
    /// </summary>
    public enum ECameraSettingOption
    {
        Off,
        Once,
        Continuous
    }
}
