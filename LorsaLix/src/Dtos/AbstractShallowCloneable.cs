using System;

namespace LorsaLix.Dtos
{
    /// <summary>
    /// Base of the widget models: a clone is a shallow memberwise copy of the same type.
    /// </summary>
    public abstract class AbstractShallowCloneable : ICloneable
    {
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
