// Stand-in for Unity.AutoRegistration's Then: starts the options of an include rule.
namespace Unity.AutoRegistration
{
    public static class Then
    {
        public static RegistrationOptions Register()
        {
            return new RegistrationOptions();
        }
    }
}
