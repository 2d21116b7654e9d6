// Stand-in for Unity.Interception's InterceptionBehavior<T> injection member: adds a behaviour, resolved from
// the container, to the registration's proxy.
using System;
using System.Collections.Generic;
using Unity.Injection;
using Unity.Interception.InterceptionBehaviors;

namespace Unity.Interception.ContainerIntegration
{
    public class InterceptionBehavior<TBehavior> : InjectionMember
        where TBehavior : IInterceptionBehavior
    {
        /// <summary>
        /// Behaviours run in the order their members are given.
        /// </summary>
        public override void AddPolicies<TContext, TPolicySet>(Type registeredType, Type mappedToType, string name,
            ref TPolicySet policies)
        {
            var behaviorTypes = policies.Get(typeof(IInterceptionBehavior)) as List<Type>;
            if (behaviorTypes == null)
            {
                behaviorTypes = new List<Type>();
                policies.Set(typeof(IInterceptionBehavior), behaviorTypes);
            }

            behaviorTypes.Add(typeof(TBehavior));
        }
    }
}
