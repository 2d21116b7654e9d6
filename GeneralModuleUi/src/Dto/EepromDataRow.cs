/*
 * Pairs a row index with that row's bytes; both properties stay settable afterwards.
 */
namespace GeneralModuleUi.Dto
{
    public class EepromDataRow
    {
        public EepromDataRow(int index, byte[] bytes)
        {
            Index = index;
            Bytes = bytes;
        }

        public int Index { get; set; }
        public byte[] Bytes { get; set; }
    }
}
