namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// The image direction of a binning or subsampling setting: Cols is horizontal, Rows vertical.
    /// </summary>
    public enum ECameraDiagonals
    {
        Cols,
        Rows
    }
}
