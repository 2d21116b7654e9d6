using System;
using System.Windows;
using EvmeVo.Services;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Redux.State;
using Redux;
using Unity;

namespace OptoProduct
{
    /// <summary>
    /// The main window: the electronics, products and systems toolboxes, the dashboards, and the
    /// open notifications.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            var container = ApplicationCoreLoader.IoCContainer;
            ElectronicsToolbox.DataContext = container.Resolve<ElectronicsViewModel>();
            ProductsToolbox.DataContext = container.Resolve<ProductsViewModel>();
            SystemsToolbox.Content = container.Resolve<SystemsViewModel>();
            Workspace.Content = container.Resolve<WorkspaceViewModel>();
            // The store hands over its state at once, and then each new one, from any thread.
            container.Resolve<IStore<ReduxState>>().Subscribe(state => Dispatcher.Invoke(() =>
            {
                ShadowWindow.Visibility = state.IsShadowWindowOpen ? Visibility.Visible : Visibility.Collapsed;
                Notifications.ItemsSource = state.Notifications;
            }));
        }
    }
}
