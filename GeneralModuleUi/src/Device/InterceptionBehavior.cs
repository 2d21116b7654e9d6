using System.Reflection;
using log4net;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// Put around the device controllers by the module registrars: logs every call into a
    /// controller and every exception it ends with, then hands the outcome on unchanged.
    /// </summary>
    public class InterceptionBehavior : IInterceptionBehavior
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            Logger.Debug($"{input.Target.GetType().Name}.{input.MethodBase.Name}");

            var methodReturn = getNext()(input, getNext);
            if (methodReturn.Exception != null)
            {
                Logger.Error($"{input.Target.GetType().Name}.{input.MethodBase.Name} failed", methodReturn.Exception);
            }

            return methodReturn;
        }
    }
}
