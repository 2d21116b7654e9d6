/*
 * The two ways a device is reached: serial port or Ethernet.
 */
namespace LorsaLix.Device
{
    public enum EConnectionType
    {
        COM_PORT,
        ETHERNET
    }
}
