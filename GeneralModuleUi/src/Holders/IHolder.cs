using System.Collections.Generic;

namespace GeneralModuleUi.Holders
{
    /// <summary>
    /// Keeps one value per key, for example the controller of each connected electronic.
    /// </summary>
    public interface IHolder<TKey, TValue>
    {
        /// <summary>
        /// Replaces the value already held for the key.
        /// </summary>
        void Register(TKey key, TValue value);

        /// <summary>
        /// Default (null) for a key that is not held.
        /// </summary>
        TValue Get(TKey key);

        IEnumerable<TValue> GetAll();

        void Unregister(TKey key);

        void UnregisterAll();
    }
}
