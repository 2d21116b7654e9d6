// Stand-in for BGAPI2's NodeMap and Node: the GenICam features of a camera, looked up by name,
// each an integer, float, boolean, enumeration (its entries in EnumNodeList) or command. A write
// outside a feature's range or increment, or of an entry it lacks, throws, as a camera refuses it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BGAPI2
{
    public class NodeMap
    {
        private readonly Dictionary<string, Node> _nodes = new Dictionary<string, Node>();

        internal Node Add(Node node)
        {
            _nodes[node.Name] = node;
            return node;
        }

        public bool GetNodePresent(string name)
        {
            return _nodes.ContainsKey(name);
        }

        public Node this[string name] =>
            _nodes.TryGetValue(name, out var node) ? node : throw new KeyNotFoundException($"The camera has no feature {name}.");
    }

    public class Node
    {
        private readonly object _syncRoot;
        private readonly Func<double> _minimum;
        private readonly Func<double> _maximum;
        private readonly Action _execute;
        private readonly Action _changed;
        private object _value;

        /// <summary>
        /// The value's type gives the kind: long an integer, double a float, bool a boolean, and a
        /// string with entries an enumeration; with execute it is a command.
        /// </summary>
        internal Node(object syncRoot, string name, object value, Func<double> minimum = null, Func<double> maximum = null,
            double increment = 1, string[] entries = null, Action execute = null, Action changed = null)
        {
            _syncRoot = syncRoot;
            Name = name;
            _value = value;
            _minimum = minimum;
            _maximum = maximum;
            Inc = increment;
            _execute = execute;
            _changed = changed;
            if (entries != null)
            {
                EnumNodeList = new NodeMap();
                foreach (var entry in entries)
                {
                    EnumNodeList.Add(new Node(syncRoot, entry, entry));
                }
            }
        }

        public string Name { get; }

        public NodeMap EnumNodeList { get; }

        public bool IsReadable => _execute == null;

        public bool IsWriteable => _execute == null && (EnumNodeList != null || !(_value is string));

        public double Min => (_minimum ?? throw new InvalidOperationException($"{Name} has no range."))();

        public double Max => (_maximum ?? throw new InvalidOperationException($"{Name} has no range."))();

        public double Inc { get; }

        public dynamic Value
        {
            get
            {
                lock (_syncRoot)
                {
                    return _value;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _value = Checked(value);
                    _changed?.Invoke();
                }
            }
        }

        /// <summary>
        /// Sets the value as the camera itself does, without the checks of a write.
        /// </summary>
        internal void Set(object value)
        {
            _value = value;
        }

        public void Execute()
        {
            (_execute ?? throw new InvalidOperationException($"{Name} is not a command."))();
        }

        private object Checked(object value)
        {
            if (!IsWriteable)
            {
                throw new InvalidOperationException($"{Name} is not writable.");
            }

            switch (_value)
            {
                case bool _:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                case string _:
                    return EnumNodeList.GetNodePresent((string) value)
                        ? value
                        : throw new ArgumentException($"{Name} has no entry {value}.");
                default:
                    var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    var isInteger = _value is long;
                    if (number < Min || number > Max || (isInteger && (number - Min) % Inc != 0))
                    {
                        throw new ArgumentOutOfRangeException(Name, number, $"{Name} takes {Min} to {Max}{(isInteger ? $" in steps of {Inc}" : "")}.");
                    }

                    return isInteger ? (object) Convert.ToInt64(number) : number;
            }
        }
    }
}
