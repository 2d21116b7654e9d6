/*
 * Reports the application version, taking the ClickOnce deployment version when there is one.
 */
using System;
using System.Deployment.Application;
using System.Reflection;

namespace MrE2Module.Services
{
    public class AssemblyVersionManager : IAssemblyVersionManager
    {
        public Version GetAssemblyVersion()
        {
            try
            {
                return ApplicationDeployment.CurrentDeployment.CurrentVersion;
            }
            catch (Exception)
            {
                // Any exception, such as running outside ClickOnce, falls back to this assembly's
                // version.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
