namespace GenICamDriverModule.Mvvm.ViewModels
{
    /// <summary>
    /// The context menu actions of the camera properties widget.
    /// </summary>
    public enum CameraPropertiesMenuItem
    {
        GetValuesFromDevice
    }
}
