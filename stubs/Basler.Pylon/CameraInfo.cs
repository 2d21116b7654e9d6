// Stand-in for the pylon SDK's camera information: the values of one camera, by key.
using System.Collections.Generic;

namespace Basler.Pylon
{
    internal class CameraInfo : ICameraInfo
    {
        private readonly IDictionary<string, string> _values;

        public CameraInfo(IDictionary<string, string> values)
        {
            _values = values;
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return _values.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
