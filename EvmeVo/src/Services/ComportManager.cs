/*
 * Lists serial ports that belong to USB devices whose vendor and product IDs are in EvmeVo's known
 * list, by walking the registry under SYSTEM\CurrentControlSet\Enum. GetAllComPorts is a lazy
 * iterator. It opens each key under Enum and filters its subkeys by VID/PID name. For each device
 * instance, the PortName under Device Parameters is kept only if SerialPort.GetPortNames currently
 * lists it. Instances without a PortName fall back to a WMI comparison, which runs at most once
 * per enumeration because of a shared flag.
 */
using System.Collections.Generic;
using System.IO.Ports;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Linq;
using System.Management;
using EvmeVo.KnowledgeBase;
using LorsaLix.Device;

namespace EvmeVo.Services
{
    public class ComportManager : IComportManager
    {
        /// <summary>
        /// Set once the WMI fallback has run, so later instances without a PortName in the same
        /// enumeration add no duplicate ports; InitializeComportsInfo resets it.
        /// </summary>
        private bool _noPortNamePortsAdded;

        public IEnumerable<ComPort> GetAllComPorts()
        {
            string[] serialPortNames;
            Regex regex;
            RegistryKey currentControlSet;
            // Because this is an iterator, this setup, including the flag reset, runs only when
            // enumeration starts, and again for each new enumeration.
            InitializeComportsInfo(out serialPortNames, out regex, out currentControlSet);
            // If the Enum key cannot be opened, the sequence is empty.
            if (currentControlSet == null)
                yield break;
            using (currentControlSet)
            {
                foreach (var currentControlSetSubKey in currentControlSet.GetSubKeyNames())
                {
                    using var currentControlSetSubKeyOpened = currentControlSet.OpenSubKey(currentControlSetSubKey);
                    if (currentControlSetSubKeyOpened == null)
                        continue;
                    foreach (var comPort in AnalyzeCurrentControlSetSubKeys(currentControlSetSubKeyOpened, regex, serialPortNames))
                        yield return comPort;
                }
            }
        }

        private void InitializeComportsInfo(out string[] serialPortNames, out Regex regex, out RegistryKey currentControlSet)
        {
            serialPortNames = SerialPort.GetPortNames();
            // Matches subkey names that start like VID_xxxx&PID_xxxx in any case; trailing text
            // such as &MI_00 is allowed.
            regex = new Regex("^VID_.{4}&PID_.{4}", RegexOptions.IgnoreCase);
            var localMachine = Registry.LocalMachine;
            currentControlSet = localMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
            _noPortNamePortsAdded = false;
        }

        private IEnumerable<ComPort> AnalyzeCurrentControlSetSubKeys(RegistryKey currentControlSetSubKey, Regex regex, string[] serialPortNames)
        {
            foreach (var vidPid in currentControlSetSubKey.GetSubKeyNames())
            {
                if (!IsVidPidInfo(regex, vidPid))
                    continue;
                string actVid, actPid;
                GetActualVidPid(vidPid, out actVid, out actPid);
                if (!IsVidPidValid(actVid, actPid))
                    continue;
                using var usbRegister = currentControlSetSubKey.OpenSubKey(vidPid);
                if (usbRegister == null)
                    continue;
                foreach (var comPort in AnalyzeUsbRegisterSubnames(usbRegister, serialPortNames, actVid, actPid))
                    yield return comPort;
            }
        }

        private bool IsVidPidValid(string vid, string pid)
        {
            // Both IDs must match the same pair in the list, using exact, case-sensitive string
            // comparison.
            return EvmeVoConstants.JalvinixVidPidList.Any(vidPid => vidPid.Item1.Equals(vid) && vidPid.Item2.Equals(pid));
        }

        private void GetActualVidPid(string vidPid, out string vid, out string pid)
        {
            // VID_1234&PID_ABCD&MI_00 splits into VID, 1234&PID, ABCD&MI and 00, so vid is 1234
            // and pid is ABCD; the earlier regex match ensures both parts have at least four
            // characters.
            var vidPidElements = vidPid.Split('_');
            vid = vidPidElements[1].Substring(0, 4);
            pid = vidPidElements[2].Substring(0, 4);
        }

        private bool IsVidPidInfo(Regex regex, string vidPid)
        {
            return regex.Match(vidPid).Success;
        }

        private IEnumerable<ComPort> AnalyzeUsbRegisterSubnames(RegistryKey usbRegister, string[] serialPortNames, string vid, string pid)
        {
            foreach (var usbRegisterSubKey in usbRegister.GetSubKeyNames())
            {
                using var usbRegisterSubKeyOpened = usbRegister.OpenSubKey(usbRegisterSubKey);
                // Each subkey is one device instance; instances without a Device Parameters key
                // are skipped.
                using var regKey = usbRegisterSubKeyOpened?.OpenSubKey("Device Parameters");
                if (regKey == null)
                    continue;
                var portName = (string)regKey.GetValue("PortName");
                if (portName == null)
                {
                    foreach (var comPort in HandleNoPortName(vid, pid, serialPortNames))
                        yield return comPort;
                    continue;
                }
                // Only ports the system lists right now are returned; the number is parsed from
                // the text after the first three characters, so COM7 gives 7.
                if(serialPortNames.Contains(portName))
                    yield return new ComPort(int.Parse(portName.Substring(3)), vid, pid);
            }
        }

        private IEnumerable<ComPort> HandleNoPortName(string vid, string pid, string[] serialPortNames)
        {
            // Runs only for product IDs in the no-port-name list, and only for the first such
            // instance in an enumeration.
            if (EvmeVoConstants.JalvinixPidListWithNoPortName.Contains(pid) && !_noPortNamePortsAdded)
            {
                _noPortNamePortsAdded = true;
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
                {
                    var queryObj = searcher.Get().Cast<ManagementBaseObject>().ToList();
                    var portsNames = queryObj.Select(p => p.GetPropertyValue("Caption").ToString())
                        .Select(str =>
                        {
                            // The caption is cut from its first COM and its last character is
                            // dropped, so a caption ending in (COM3) gives COM3.
                            var port = str.Substring(str.IndexOf("COM", System.StringComparison.Ordinal));
                            return port.Remove(port.Length - 1);
                        })
                        .ToArray();
                    // Yields each currently listed port name that WMI does not report as a
                    // Win32_SerialPort, tagged with this instance's VID and PID.
                    foreach (var port in serialPortNames)
                        if (!portsNames.Contains(port))
                            yield return new ComPort(int.Parse(port.Substring(3)), vid, pid);
                }
            }
        }
    }
}
