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
        /// The intercepted type must be an interface; Castle refuses any other type.
        /// </summary>
        public object CreateProxy(Type interceptedType, object target, IEnumerable<IInterceptionBehavior> behaviors)
        {
            return _proxyGenerator.CreateInterfaceProxyWithTarget(interceptedType, target,
                new BehaviorPipelineInterceptor(behaviors.ToList()));
        }
    }
}
