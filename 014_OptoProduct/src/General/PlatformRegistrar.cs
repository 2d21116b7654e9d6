using System.Reflection;
using OptoProduct.Redux.Reducers;
using OptoProduct.Redux.State;
using OptoProductUtils.Module;
using Redux;
using Unity;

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
        /// which every view executor is given.
        /// </summary>
        protected override void RegisterModule(UnityContainer container, bool isDevelopment)
        {
            container.RegisterInstance<IStore<ReduxState>>(new Store<ReduxState>(ReduxStateReducer.Execute, ReduxState.Initial));
        }

        public override string Id => "Platform";
    }
}
