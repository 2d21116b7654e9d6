namespace GeneralModuleUi.Dto
{
    /// <summary>
    /// A number typed by the user: its value, the text shown for it, and IsSet, which is false while
    /// a write of the value is running.
    /// </summary>
    public class FloatDataModel
    {
        public float Value { get; set; }

        public string Representation { get; set; }

        public bool IsSet { get; set; } = true;
    }
}
