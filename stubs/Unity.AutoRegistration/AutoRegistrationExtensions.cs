// Stand-in for Unity.AutoRegistration's container extension method that starts a fluent auto-registration.
namespace Unity.AutoRegistration
{
    public static class AutoRegistrationExtensions
    {
        public static AutoRegistration ConfigureAutoRegistration(this IUnityContainer container)
        {
            return new AutoRegistration(container);
        }
    }
}
