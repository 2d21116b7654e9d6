// Stand-in for Unity.AutoRegistration's registration options: how a matched class is registered.
using System;
using Unity.Lifetime;

namespace Unity.AutoRegistration
{
    public class RegistrationOptions
    {
        private bool _isSingleton;
        private bool _isNamedByType;

        /// <summary>
        /// One instance of the class per container, shared by all of its interfaces.
        /// </summary>
        public RegistrationOptions UsingSingletonMode()
        {
            _isSingleton = true;
            return this;
        }

        /// <summary>
        /// Names the registrations with the class's Name, as the module registrars' convention does,
        /// so both write the same entries; without it they are the unnamed defaults.
        /// </summary>
        public RegistrationOptions WithTypeName()
        {
            _isNamedByType = true;
            return this;
        }

        /// <summary>
        /// Registers the class under each interface it implements, replacing a registration of the
        /// same interface and name. Without singleton mode every resolve builds a new instance.
        /// </summary>
        internal void Register(IUnityContainer container, Type type)
        {
            string name = _isNamedByType ? type.Name : null;
            if (_isSingleton && !container.IsRegistered(type))
            {
                container.RegisterType(type, new ContainerControlledLifetimeManager());
            }

            foreach (Type interfaceType in type.GetInterfaces())
            {
                if (_isSingleton)
                {
                    // A mapping would build its own instance per interface; the factory hands out the
                    // one instance of the class's own registration.
                    container.RegisterFactory(interfaceType, name, resolvingContainer => resolvingContainer.Resolve(type));
                }
                else
                {
                    container.RegisterType(interfaceType, type, name);
                }
            }
        }
    }
}
