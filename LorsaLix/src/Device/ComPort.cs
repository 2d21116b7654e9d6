namespace LorsaLix.Device
{
    /// <summary>
    /// A serial port by number: 3 is "COM3". Two ports are equal when their numbers are.
    /// </summary>
    public class ComPort : IDevicePort
    {
        public int Id { get; }

        public string Name => "COM" + Id;

        public string Vid { get; }

        public string Pid { get; }

        public ComPort(int number, string vid = null, string pid = null)
        {
            Id = number;
            Vid = vid;
            Pid = pid;
        }

        public override bool Equals(object obj)
        {
            return obj is ComPort other && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }
}
