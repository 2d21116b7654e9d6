// Stand-in for Unity.AutoRegistration's If: type filters for the include and exclude rules.
using System;

namespace Unity.AutoRegistration
{
    public static class If
    {
        public static bool Implements<TContract>(Type type)
        {
            return typeof(TContract).IsAssignableFrom(type);
        }
    }
}
