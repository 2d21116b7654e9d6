// Stand-in for Unity.Interception's IInstanceInterceptor: wraps an object the container has built in a proxy.
using System;
using System.Collections.Generic;
using Unity.Interception.InterceptionBehaviors;

namespace Unity.Interception.Interceptors.InstanceInterceptors
{
    public interface IInstanceInterceptor
    {
        object CreateProxy(Type interceptedType, object target, IEnumerable<IInterceptionBehavior> behaviors);
    }
}
