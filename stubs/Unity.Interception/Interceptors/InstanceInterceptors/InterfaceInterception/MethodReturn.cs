// Stand-in for Unity.Interception's method return: the outcome of an intercepted call.
using System;
using Unity.Interception.PolicyInjection.Pipeline;

namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    internal class MethodReturn : IMethodReturn
    {
        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }
    }
}
