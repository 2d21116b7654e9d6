using System.Collections.Generic;
using EvmeVo.Services;
using LorsaLix.Device;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// The ports the Windows registry would list, which a test cannot read here: the search runs
    /// for real from here on.
    /// </summary>
    public class ListedComportManager : IComportManager
    {
        private readonly ComPort[] _ports;

        public ListedComportManager(params ComPort[] ports)
        {
            _ports = ports;
        }

        public IEnumerable<ComPort> GetAllComPorts()
        {
            return _ports;
        }
    }
}
