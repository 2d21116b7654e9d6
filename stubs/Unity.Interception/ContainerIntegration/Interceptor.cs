// Stand-in for Unity.Interception's Interceptor<T> injection member: the registration is built behind a proxy
// made by TInterceptor.
using System;
using Unity.Injection;
using Unity.Interception.Interceptors.InstanceInterceptors;

namespace Unity.Interception.ContainerIntegration
{
    public class Interceptor<TInterceptor> : InjectionMember
        where TInterceptor : IInstanceInterceptor, new()
    {
        public override void AddPolicies<TContext, TPolicySet>(Type registeredType, Type mappedToType, string name,
            ref TPolicySet policies)
        {
            policies.Set(typeof(IInstanceInterceptor), new TInterceptor());
        }
    }
}
