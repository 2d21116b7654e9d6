/*
 * Holds the USB vendor/product ids this module recognises, the loaded-module list and setup names
 * shared across the module.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace EvmeVo.KnowledgeBase
{
    public static class EvmeVoConstants
    {
        /// <summary>
        /// All PIDs are uppercase hex strings, and callers compare them with case-sensitive ==.
        /// </summary>
        public const string ZendalinPid = "A31E";
        public const string LensDriverPid = "2018";
        public const string FtdiPid = "6001";
        public const string CP2102Pid = "EA60";
        /// <summary>
        /// A public, mutable static list that is shared by every caller.
        /// </summary>
        public static List<string> LoadedModules = new List<string>();

        public const string FoVSetupName = "FoVSetup";

        public static readonly ImmutableList<(string Vid, string Pid)> JalvinixVidPidList = ImmutableList.Create(
            (Vid: "0483", Pid: ZendalinPid),
            (Vid: "03EB", Pid: LensDriverPid),
            (Vid: "0403", Pid: FtdiPid),
            (Vid: "10C4", Pid: CP2102Pid)
        );

        /// <summary>
        /// The same PIDs as the pair list, without LensDriverPid.
        /// </summary>
        public static readonly ImmutableList<string> JalvinixPidList = ImmutableList.Create(
            ZendalinPid,
            FtdiPid,
            CP2102Pid
        );

        /// <summary>
        /// Only the FTDI PID is in this list.
        /// </summary>
        public static readonly ImmutableList<string> JalvinixPidListWithNoPortName = ImmutableList.Create(
            FtdiPid
        );

    }
}
