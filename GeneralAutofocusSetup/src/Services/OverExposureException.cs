using System;

namespace GeneralAutofocusSetup.Services
{
    /// <summary>
    /// The region to focus on is over-exposed: its sharpness cannot be told apart.
    /// </summary>
    public class OverExposureException : Exception
    {
        public OverExposureException() : base(Resources.Localization.Localization.AutofocusWidgetView_OverExposureError)
        {
        }
    }
}
