// Stand-in for Unity.AutoRegistration's fluent auto-registration: registers the loaded classes that the
// include rules match and no exclude rule drops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Unity.AutoRegistration
{
    public class AutoRegistration
    {
        private readonly IUnityContainer _container;
        private readonly List<Predicate<Type>> _excludes = new List<Predicate<Type>>();
        private readonly List<(Predicate<Type> Filter, RegistrationOptions Options)> _includes =
            new List<(Predicate<Type> Filter, RegistrationOptions Options)>();

        public AutoRegistration(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Types for which the predicate is true are not registered, whatever rule matches them.
        /// </summary>
        public AutoRegistration Exclude(Predicate<Type> filter)
        {
            _excludes.Add(filter);
            return this;
        }

        public AutoRegistration Include(Predicate<Type> filter, RegistrationOptions registration)
        {
            _includes.Add((filter, registration));
            return this;
        }

        /// <summary>
        /// Scans the concrete classes of every assembly loaded now; a class matched by several
        /// include rules is registered by each, in the order the rules were given.
        /// </summary>
        public void ApplyAutoRegistration()
        {
            foreach (Type type in GetLoadedClasses())
            {
                if (_excludes.Any(exclude => exclude(type)))
                {
                    continue;
                }

                foreach ((Predicate<Type> filter, RegistrationOptions options) in _includes)
                {
                    if (filter(type))
                    {
                        options.Register(_container, type);
                    }
                }
            }
        }

        /// <summary>
        /// Types that cannot be loaded (e.g. WPF bases where WPF is absent) are left out.
        /// </summary>
        private static IEnumerable<Type> GetLoadedClasses()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => !assembly.IsDynamic)
                .SelectMany(GetTypes)
                .Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters);
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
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
