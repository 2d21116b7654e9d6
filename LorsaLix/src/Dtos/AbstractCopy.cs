namespace LorsaLix.Dtos
{
    /// <summary>
    /// Base of the state objects that hand out copies of themselves. A copy is a shallow
    /// memberwise copy of the same type.
    /// </summary>
    public abstract class AbstractCopy<T> where T : AbstractCopy<T>
    {
        public T Copy()
        {
            return (T) MemberwiseClone();
        }
    }
}
