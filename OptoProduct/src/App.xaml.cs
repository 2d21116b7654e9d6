using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvmeVo;
using EvmeVo.Services;
using OptoProduct.General;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Mvvm.Views;
using OptoProduct.Services;
using Unity;

namespace OptoProduct
{
    /// <summary>
    /// The start: the splash screen while the platform and its modules load (development mode with
    /// --development) and the polling of the electronics starts, then the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var isDevelopment = e.Args.Contains("--development");
            var splashScreen = new SplashScreenWindow();
            splashScreen.Show();

            // The platform starts off the UI thread, so that the splash screen shows meanwhile.
            var applicationCoreLoader = new ApplicationCoreLoader();
            await Task.Run(() => applicationCoreLoader.Load(new PlatformRegistrar(), isDevelopment));
            var container = ApplicationCoreLoader.IoCContainer;
            splashScreen.DataContext = container.Resolve<SplashScreenViewModel>();
            await Task.Run(() =>
            {
                applicationCoreLoader.Initialize();
                container.Resolve<IConnectionManager>().Initialize();
                container.Resolve<IDeviceStatusPollingManager>().Initialize();
            });
            Exit += new ExitCleanUpManager().OnApplicationExitCleanUp;

            MainWindow = new MainWindow();
            MainWindow.Show();
            splashScreen.Close();
        }
    }
}
