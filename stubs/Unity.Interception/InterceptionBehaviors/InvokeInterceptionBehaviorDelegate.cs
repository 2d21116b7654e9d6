// Stand-in for Unity.Interception's InvokeInterceptionBehaviorDelegate: one step of the behaviour pipeline.
using Unity.Interception.PolicyInjection.Pipeline;

namespace Unity.Interception.InterceptionBehaviors
{
    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input,
        GetNextInterceptionBehaviorDelegate getNext);
}
