using System;
using System.Reflection;
using GeneralModuleCore.Device.Gardasoft;
using log4net;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Device driver of the Gardasoft-Driver; its exceptions go to log4net.
    /// </summary>
    public class GardasoftDriverDeviceDriver : AbstractGardasoftGeneralDriver, IGardasoftDriverDeviceDriver
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void LogException(Exception exception)
        {
            Logger.Error(exception);
        }
    }
}
