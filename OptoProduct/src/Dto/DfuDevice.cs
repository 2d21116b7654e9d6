namespace OptoProduct.Dto
{
    /// <summary>
    /// A device in firmware update (DFU) mode as the programmer CLI lists it; Id is what its
    /// "port=" argument takes.
    /// </summary>
    public class DfuDevice
    {
        public DfuDevice(string id, string serialNumber)
        {
            Id = id;
            SerialNumber = serialNumber;
        }

        public string Id { get; }

        public string SerialNumber { get; }
    }
}
