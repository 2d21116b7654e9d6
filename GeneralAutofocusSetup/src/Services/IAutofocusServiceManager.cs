namespace GeneralAutofocusSetup.Services
{
    public interface IAutofocusServiceManager
    {
        /// <summary>
        /// Steps the lens over the range, coarse then fine, and leaves it at the focal power where
        /// the region is sharpest. Throws OverExposureException when the region is over-exposed.
        /// </summary>
        AutofocusResult Autofocus(AutofocusParameters parameters);
    }
}
