// Stand-in for the STM32 programmer command line tool (STM32_Programmer_CLI), the vendor host program
// that the firmware update utility starts. No device is attached: it serves one device in DFU mode,
// USB1. It takes the commands the update utility gives, in order, and exits non-zero on the first
// that fails:
//   -l usb                 lists the device in the layout the update utility parses
//   -c port=<id>           connects to the device of that id (only USB1 is there)
//   -d <file>              downloads a file, which must be Intel HEX: every record well formed with
//                          its checksum, the last one the end record
//   -ob <name>=<value>     writes an option byte (a number, 0x for hex)
//   --start <address>      starts the firmware at an address
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ProgrammerCli
{
    public static class Program
    {
        private const string DevicePort = "USB1";

        public static int Main(string[] args)
        {
            var connected = false;
            for (var i = 0; i < args.Length; i++)
            {
                var option = args[i];
                var value = i + 1 < args.Length ? args[++i] : null;
                switch (option)
                {
                    case "-l" when value == "usb":
                        List();
                        break;
                    case "-c" when value == "port=" + DevicePort:
                        connected = true;
                        Console.WriteLine("Connected to " + DevicePort);
                        break;
                    case "-c":
                        return Fail("No device on " + value);
                    case "-d" when connected && value != null:
                        if (!IsIntelHex(value))
                        {
                            return Fail("Not an Intel HEX file: " + value);
                        }

                        Console.WriteLine("Download of " + value + " complete");
                        break;
                    case "-ob" when connected && value != null && value.Contains('='):
                        var optionByte = value.Split('=', 2);
                        if (!TryParseNumber(optionByte[1], out var number))
                        {
                            return Fail("Option byte value not a number: " + value);
                        }

                        Console.WriteLine("Option byte " + optionByte[0] + " = 0x" + number.ToString("X"));
                        break;
                    case "--start" when connected && TryParseNumber(value, out var address):
                        Console.WriteLine("Started at 0x" + address.ToString("X8"));
                        break;
                    default:
                        return Fail(connected ? "Wrong command: " + option : "Not connected: " + option);
                }
            }

            return 0;
        }

        /// <summary>
        /// Six lines of header, the count of devices on the seventh, then eight lines a device: its
        /// port id on the second, its serial number on the fifth.
        /// </summary>
        private static void List()
        {
            Console.WriteLine("-------------------------------------------------------------------");
            Console.WriteLine("  Programmer command line stand-in");
            Console.WriteLine("-------------------------------------------------------------------");
            Console.WriteLine();
            Console.WriteLine("=====  DFU Interface   =====");
            Console.WriteLine();
            Console.WriteLine("Total number of available STM32 device in DFU mode: 1");
            Console.WriteLine();
            Console.WriteLine("  Device Index           : " + DevicePort);
            Console.WriteLine("  USB Bus Number         : 001");
            Console.WriteLine("  USB Address Number     : 001");
            Console.WriteLine("  Serial number          : DFU000000001");
            Console.WriteLine("  Mode                   : DFU");
            Console.WriteLine();
            Console.WriteLine();
        }

        /// <summary>
        /// Records ":" count(1) address(2) type(1) data(count) checksum(1), in hex digits; the bytes of
        /// a record add up to 0 modulo 256; the types are 00 to 05, and 01 ends the file.
        /// </summary>
        private static bool IsIntelHex(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            var ended = false;
            foreach (var line in File.ReadLines(path).Select(line => line.Trim()).Where(line => line.Length > 0))
            {
                if (ended || line[0] != ':' || line.Length < 11)
                {
                    return false;
                }

                byte[] record;
                try
                {
                    record = Convert.FromHexString(line.Substring(1));
                }
                catch (FormatException)
                {
                    return false;
                }

                if (record.Length != record[0] + 5 || record.Sum(b => (int) b) % 256 != 0 || record[3] > 5)
                {
                    return false;
                }

                ended = record[3] == 1;
            }

            return ended;
        }

        private static bool TryParseNumber(string text, out uint number)
        {
            number = 0;
            return text != null && (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number)
                : uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number));
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine("Error: " + message);
            return 1;
        }
    }
}
