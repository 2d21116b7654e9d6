namespace MrE2Module.Utils
{
    public static class MrE2Constants
    {
        public static class EepromMirror
        {
            /// <summary>
            /// The wait in ms between the reparse of a written EEPROM and the read-back of its CRCs.
            /// </summary>
            public const int ReparseEepromInterval = 2000;
        }
    }
}
