/*
 * Makes the UI device system base take its view model from an IContextResolver, which Unity
 * supplies through a write-only [Dependency] property. ContextResolver stays null until that
 * injection has run, so injection must come before ResolveViewModel is called.
 */
using System.Windows.Controls;
using LorsaLix.Device;
using OptoProductUtils.Module;
using GeneralModuleUi.Device;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using Unity;

namespace GeneralModuleUi.Device
{
    public abstract class AbstractUiModuleDeviceSystem<TCoreSystem, TViewModel, TView> :
        AbstractUiDeviceSystem<TCoreSystem, TViewModel, TView>
        where TCoreSystem : IDeviceSystem, new()
        where TViewModel : IWidgetViewModel
        where TView : UserControl, new()
    {
        protected IContextResolver ContextResolver;

        /// <summary>
        /// Unity calls this setter after construction, so the resolver is not available inside the
        /// constructor.
        /// </summary>
        [Dependency]
        public IContextResolver InjectedContextResolver
        {
            set { ContextResolver = value; }
        }

        protected override TViewModel ResolveViewModel()
        {
            return ContextResolver.Resolve<TViewModel>();
        }
    }
}
