using System.Linq;
using System.Windows;
using EvmeVo;
using EvmeVo.Services;
using OptoProduct.General;
using OptoProduct.Services;
using Unity;

namespace OptoProduct
{
    /// <summary>
    /// The start: the platform and its modules (development mode with --development), the polling of
    /// the electronics, then the main window. The splash screen comes with the shell's widgets.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var applicationCoreLoader = new ApplicationCoreLoader();
            applicationCoreLoader.Load(new PlatformRegistrar(), e.Args.Contains("--development"));
            applicationCoreLoader.Initialize();
            ApplicationCoreLoader.IoCContainer.Resolve<IConnectionManager>().Initialize();
            ApplicationCoreLoader.IoCContainer.Resolve<IDeviceStatusPollingManager>().Initialize();
            Exit += new ExitCleanUpManager().OnApplicationExitCleanUp;

            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
