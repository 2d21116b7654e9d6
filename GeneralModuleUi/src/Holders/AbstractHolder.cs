using System.Collections.Concurrent;
using System.Collections.Generic;

namespace GeneralModuleUi.Holders
{
    /// <summary>
    /// Holder safe to use from the polling and UI threads at once.
    /// </summary>
    public abstract class AbstractHolder<TKey, TValue> : IHolder<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, TValue> _items = new ConcurrentDictionary<TKey, TValue>();

        public void Register(TKey key, TValue value)
        {
            _items[key] = value;
        }

        public TValue Get(TKey key)
        {
            return _items.TryGetValue(key, out var value) ? value : default;
        }

        /// <summary>
        /// A snapshot: later changes do not show in it.
        /// </summary>
        public IEnumerable<TValue> GetAll()
        {
            return _items.Values;
        }

        public void Unregister(TKey key)
        {
            _items.TryRemove(key, out _);
        }

        public void UnregisterAll()
        {
            _items.Clear();
        }
    }
}
