/*
 * Adapts the shared Gardasoft general driver to the initialization driver interface and sends its
 * exceptions to this class's logger.
 */
using System.Reflection;
using GeneralModuleCore.Device.Gardasoft;
using log4net;
using LorsaLix.Device;

namespace EvmeVo.Device.Gardasoft
{
    public class InitializationGardasoftDeviceDriver : AbstractGardasoftGeneralDriver, IInitializationGardasoftDeviceDriver
    {
        protected override void LogException(System.Exception exception)
        {
            Logger.Error(exception);
        }
        
        /// <summary>
        /// The explicit interface members call the inherited methods of the same name. An explicit
        /// member cannot be reached by its simple name, so these calls do not recurse.
        /// </summary>
        string IGardasoftGeneralDeviceDriver.SendCommandWithResponseLocked(string command) =>
            SendCommandWithResponseLocked(command);

        void IGardasoftGeneralDeviceDriver.SendCommandWithNoResponseLocked(string command) => 
            SendCommandWithNoResponseLocked(command);

        /// <summary>
        /// In a static field initializer, GetCurrentMethod returns the type initializer, so the
        /// logger is named after this class.
        /// </summary>
        protected static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
