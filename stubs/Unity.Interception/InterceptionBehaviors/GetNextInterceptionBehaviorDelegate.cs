// Stand-in for Unity.Interception's GetNextInterceptionBehaviorDelegate: gives a behaviour the rest of the pipeline.
namespace Unity.Interception.InterceptionBehaviors
{
    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();
}
