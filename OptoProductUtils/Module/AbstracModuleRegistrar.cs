using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;
using Unity.Lifetime;

namespace OptoProductUtils.Module
{
    /// <summary>
    /// Registers the public classes of AssemblyRegistrar by convention, then lets the subclass
    /// register the rest (or override) in RegisterModule.
    /// </summary>
    public abstract class AbstracModuleRegistrar : IModuleRegistrar
    {
        /// <summary>
        /// Classes whose name ends so hold state and get one instance per container; all others
        /// (executors, view models, controllers, ...) a new one per resolve.
        /// </summary>
        private static readonly string[] SingletonSuffixes = { "Holder", "Manager", "Service", "Resolver", "Searcher", "Provider" };

        public abstract string Id { get; }

        protected abstract Assembly AssemblyRegistrar { get; }

        protected abstract void RegisterModule(UnityContainer container, bool isDevelopment);

        public void Register(UnityContainer container, bool isDevelopment)
        {
            SetDevelopmentMode(isDevelopment, container);
            RegisterAssemblyTypes(container);
            RegisterModule(container, isDevelopment);
        }

        protected virtual void SetDevelopmentMode(bool isDevelopment, UnityContainer container)
        {
            DevelopmentHolder.IsDevelopment = isDevelopment;
        }

        /// <summary>
        /// The exclusion filter of the auto-registration: true for a type that is neither from
        /// AssemblyRegistrar nor from one of the given referenced assemblies (full names).
        /// </summary>
        protected bool IsClassFromCurrentOrReferencedAssemblyExclude(Type type, string[] referencedAssemblies)
        {
            return type.Assembly != AssemblyRegistrar && !referencedAssemblies.Contains(type.Assembly.FullName);
        }

        protected void RegisterServiceAsSingleton<TInterface, TImpl>(UnityContainer container) where TImpl : TInterface
        {
            container.RegisterType<TInterface, TImpl>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Each class is registered under each of its program interfaces, named by its type name (as
        /// the auto-registration's WithTypeName, so that RegisterModule overwrites rather than
        /// doubles it), and unnamed when it is the only implementation in the assembly. Existing
        /// registrations are kept.
        /// </summary>
        private void RegisterAssemblyTypes(IUnityContainer container)
        {
            var classes = GetLoadableTypes(AssemblyRegistrar)
                .Where(type => type.IsClass && type.IsVisible && !type.IsAbstract && !type.ContainsGenericParameters)
                .ToList();
            foreach (var type in classes)
            {
                var isSingleton = SingletonSuffixes.Any(suffix => type.Name.EndsWith(suffix));
                if (isSingleton && !container.IsRegistered(type))
                {
                    container.RegisterType(type, new ContainerControlledLifetimeManager());
                }

                foreach (var interfaceType in type.GetInterfaces().Where(IsProgramInterface))
                {
                    Register(container, interfaceType, type, type.Name, isSingleton);
                    if (classes.Count(interfaceType.IsAssignableFrom) == 1)
                    {
                        Register(container, interfaceType, type, null, isSingleton);
                    }
                }
            }
        }

        private static void Register(IUnityContainer container, Type interfaceType, Type type, string name, bool isSingleton)
        {
            if (container.IsRegistered(interfaceType, name))
            {
                return;
            }

            // A named mapping would build (type, name); the factory hands out the one instance of
            // the type's own registration instead.
            if (isSingleton)
            {
                container.RegisterFactory(interfaceType, name, resolvingContainer => resolvingContainer.Resolve(type));
            }
            else
            {
                container.RegisterType(interfaceType, type, name);
            }
        }

        /// <summary>
        /// Interfaces of the program's own (unsigned) assemblies, without this contract assembly,
        /// whose types the loader registers itself.
        /// </summary>
        private static bool IsProgramInterface(Type interfaceType)
        {
            return interfaceType.Assembly != typeof(IModuleRegistrar).Assembly
                   && interfaceType.Assembly.GetName().GetPublicKeyToken().Length == 0;
        }

        /// <summary>
        /// The types of an assembly that can load: those whose base classes cannot (WPF where it is
        /// absent) are left out. The module loader reads the module assemblies the same way.
        /// </summary>
        public static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(type => type != null);
            }
        }
    }
}
