namespace OptoProduct.Utils
{
    public static class NamingUtils
    {
        /// <summary>
        /// The name a widget shows: its system's, then the product's or electronic's it serves, e.g.
        /// "Temperature sensor (XPRA1234)".
        /// </summary>
        public static string GetWidgetName(string systemName, string productName)
        {
            return $"{systemName} ({productName})";
        }
    }
}
