using System.Linq;
using System.Reflection;
using EvmeVo.Services;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.Reducers;
using OptoProduct.Redux.State;
using OptoProductUtils.Module;
using Redux;
using Unity;
using Unity.Lifetime;

namespace OptoProduct.General
{
    /// <summary>
    /// The platformRegistrar of ApplicationCoreLoader.Load: the shell's services, by the
    /// registration convention, before the core's.
    /// </summary>
    public class PlatformRegistrar : AbstracModuleRegistrar
    {
        protected override Assembly AssemblyRegistrar => Assembly.GetExecutingAssembly();

        /// <summary>
        /// The convention already registers the shell's services, and the core's (its managers,
        /// holders, and the searchers and interceptors by name). Left is the shell's one store,
        /// which every view executor is given, and the systems toolbox's executor.
        /// </summary>
        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            // The widgets' reducers are their modules', which load after this registrar: the store
            // asks for them when a widget's action comes.
            container.RegisterInstance<IStore<ReduxState>>(new Store<ReduxState>(
                (state, action) => ReduxStateReducer.Execute(state, action, container.Resolve<IPlatformContextResolver>()),
                ReduxState.Initial));

            // The base class with which the systems toolbox's executor adds widgets is given a systems
            // executor: one per resolve, so that it is given itself. (Found by its name: where WPF is
            // absent its model does not load, and the convention leaves it out.)
            foreach (var registration in container.Registrations
                         .Where(registration => registration.MappedToType.Name == nameof(SystemsViewExecutor)).ToList())
            {
                ((IUnityContainer) container).RegisterType(registration.RegisteredType, registration.MappedToType, registration.Name,
                    new PerResolveLifetimeManager());
            }
        }

        public override string Id => "Platform";
    }
}
