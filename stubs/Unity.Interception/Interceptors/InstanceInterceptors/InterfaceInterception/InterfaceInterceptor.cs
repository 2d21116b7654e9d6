// Stand-in for Unity.Interception's InterfaceInterceptor: a proxy of the registered interface around the built object.
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Unity.Interception.InterceptionBehaviors;

namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    public class InterfaceInterceptor : IInstanceInterceptor
    {
        private static readonly ProxyGenerator _proxyGenerator = new ProxyGenerator();

        /// <summary>
        /// Behaviours whose WillExecute is false are left out. The proxy also implements the interfaces
        /// the behaviours require; calls to those the target lacks reach no target.
        /// </summary>
        public object CreateProxy(Type interceptedType, object target, IEnumerable<IInterceptionBehavior> behaviors)
        {
            if (!interceptedType.IsInterface)
            {
                throw new ArgumentException($"{interceptedType} is not an interface.", nameof(interceptedType));
            }

            List<IInterceptionBehavior> activeBehaviors = behaviors.Where(behavior => behavior.WillExecute).ToList();
            Type[] additionalInterfaces = activeBehaviors
                .SelectMany(behavior => behavior.GetRequiredInterfaces())
                .Where(type => !type.IsAssignableFrom(interceptedType))
                .Distinct()
                .ToArray();

            return _proxyGenerator.CreateInterfaceProxyWithTarget(interceptedType, additionalInterfaces, target,
                new BehaviorPipelineInterceptor(activeBehaviors));
        }
    }
}
