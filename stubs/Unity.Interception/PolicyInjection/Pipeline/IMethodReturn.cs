// Stand-in for Unity.Interception's IMethodReturn: the outcome of an intercepted call.
using System;

namespace Unity.Interception.PolicyInjection.Pipeline
{
    public interface IMethodReturn
    {
        object ReturnValue { get; }

        /// <summary>
        /// When set, the proxy throws it to the caller instead of returning ReturnValue.
        /// </summary>
        Exception Exception { get; }
    }
}
