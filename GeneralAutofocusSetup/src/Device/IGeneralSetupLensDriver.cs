namespace GeneralAutofocusSetup.Device
{
    /// <summary>
    /// The focus-tunable lens of a setup, whatever electronic drives it. Focal powers are in
    /// dioptres.
    /// </summary>
    public interface IGeneralSetupLensDriver
    {
        /// <summary>
        /// Sets the focal power as fast as the electronic takes it, without checking its answer.
        /// </summary>
        void SetDiopter(float focalPower);

        /// <summary>
        /// Sets the focal power and returns the focal power the electronic answers it has set.
        /// </summary>
        float SetDiopterWithResponse(float focalPower);

        (float Minimum, float Maximum) ReadMinimumMaximumFocalPower();
    }
}
