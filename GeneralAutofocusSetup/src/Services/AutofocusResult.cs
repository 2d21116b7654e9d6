namespace GeneralAutofocusSetup.Services
{
    public class AutofocusResult
    {
        public AutofocusResult(float bestFocus)
        {
            BestFocus = bestFocus;
        }

        /// <summary>
        /// The focal power, in dioptres, at which the region is sharpest.
        /// </summary>
        public float BestFocus { get; }
    }
}
