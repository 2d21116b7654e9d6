// Stand-in for Unity.Interception's method invocation: an intercepted call as the behaviours see it.
using System;
using System.Reflection;
using Castle.DynamicProxy;
using Unity.Interception.PolicyInjection.Pipeline;

namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    internal class MethodInvocation : IMethodInvocation
    {
        private readonly IInvocation _invocation;

        public MethodInvocation(IInvocation invocation)
        {
            _invocation = invocation;
        }

        public MethodBase MethodBase => _invocation.Method;

        public object Target => _invocation.InvocationTarget;

        public IMethodReturn CreateMethodReturn(object returnValue)
        {
            return new MethodReturn { ReturnValue = returnValue };
        }

        public IMethodReturn CreateExceptionMethodReturn(Exception exception)
        {
            return new MethodReturn { Exception = exception };
        }
    }
}
