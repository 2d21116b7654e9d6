// Stand-in for Unity.Interception's IMethodInvocation: one intercepted call as the behaviours see it.
using System;
using System.Reflection;

namespace Unity.Interception.PolicyInjection.Pipeline
{
    public interface IMethodInvocation
    {
        MethodBase MethodBase { get; }

        object Target { get; }

        IMethodReturn CreateMethodReturn(object returnValue);

        IMethodReturn CreateExceptionMethodReturn(Exception exception);
    }
}
