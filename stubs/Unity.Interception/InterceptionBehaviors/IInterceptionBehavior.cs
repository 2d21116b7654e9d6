// Stand-in for Unity.Interception's IInterceptionBehavior: code run around every call through an intercepting proxy.
using Unity.Interception.PolicyInjection.Pipeline;

namespace Unity.Interception.InterceptionBehaviors
{
    public interface IInterceptionBehavior
    {
        /// <summary>
        /// Runs the behaviour; getNext()(input, getNext) hands the call on to the next behaviour or the target.
        /// </summary>
        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);
    }
}
