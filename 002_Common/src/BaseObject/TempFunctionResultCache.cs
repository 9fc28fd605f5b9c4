using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Common.BaseObject
{
    // Werden temporäre Suchergebnisse für eine längere Menge gebraucht hilft diese Klasse beim Speichern bzw Laden der Ergebnisse.
    public class TempFunctionResultCache<TFunctionArgs, TResult>
    {
        private readonly Func<TFunctionArgs, TResult> Callback;
        private readonly ConcurrentDictionary<TFunctionArgs, TResult> Cache = new ConcurrentDictionary<TFunctionArgs, TResult>();

        public IEnumerable<TFunctionArgs> CachedArgs => Cache.Keys;

        public TempFunctionResultCache(Func<TFunctionArgs, TResult> callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// GetOrAdd may run the callback more than once for the same argument when called
        /// concurrently, but only one result is stored and returned to every caller; results are
        /// never evicted.
        /// </summary>
        public TResult LookupOrCall(TFunctionArgs input) => Cache.GetOrAdd(input, Callback);
    }
}
