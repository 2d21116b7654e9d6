/*
 * Lists the COM ports the system can see.
 */
using System.Collections.Generic;
using LorsaLix.Device;

namespace EvmeVo.Services
{
    public interface IComportManager
    {
        IEnumerable<ComPort> GetAllComPorts();
    }
}
