// Stand-in for Unity.Interception's build strategy: wraps a built object in the proxy its registration asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Builder;
using Unity.Injection;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.Interceptors.InstanceInterceptors;
using Unity.Registration;
using Unity.Strategies;

namespace Unity.Interception.ContainerIntegration
{
    internal class InterceptionStrategy : BuilderStrategy
    {
        public override bool RequiredToBuildType(IUnityContainer container, Type type,
            InternalRegistration registration, params InjectionMember[] injectionMembers)
        {
            return injectionMembers != null && injectionMembers.Any(member =>
                member.GetType().IsGenericType && member.GetType().GetGenericTypeDefinition() == typeof(Interceptor<>));
        }

        /// <summary>
        /// Runs before the lifetime strategy stores the object, so the proxy is what the lifetime keeps.
        /// Behaviours are resolved from the container, without the resolve's overrides.
        /// </summary>
        public override void PostBuildUp(ref BuilderContext context)
        {
            var interceptor = context.Registration?.Get(typeof(IInstanceInterceptor)) as IInstanceInterceptor;
            if (interceptor == null || context.Existing == null)
            {
                return;
            }

            var behaviorTypes = context.Registration.Get(typeof(IInterceptionBehavior)) as List<Type> ?? new List<Type>();
            var behaviors = new List<IInterceptionBehavior>();
            foreach (Type behaviorType in behaviorTypes)
            {
                behaviors.Add((IInterceptionBehavior)context.Container.Resolve(behaviorType, null));
            }

            context.Existing = interceptor.CreateProxy(context.RegistrationType, context.Existing, behaviors);
        }
    }
}
