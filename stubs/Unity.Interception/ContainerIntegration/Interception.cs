// Stand-in for Unity.Interception's Interception container extension: builds registrations that carry an
// Interceptor<T> member behind a proxy. Add it before those registrations, as the strategy is chosen when
// a type is registered.
using Unity.Builder;
using Unity.Extension;

namespace Unity.Interception.ContainerIntegration
{
    public class Interception : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.Strategies.Add(new InterceptionStrategy(), UnityBuildStage.PostInitialization);
        }
    }
}
