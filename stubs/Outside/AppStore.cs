// Stand-in for the app store's in-app purchases (not its code): it answers unpaid unless a test sets paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stores
{
    public static class AppStore
    {
        public static bool paid;
        private static readonly HashSet<string> _storeIds = new HashSet<string>();

        public static void Setup(IEnumerable<string> storeIds)
        {
            foreach (var id in storeIds)
            {
                _storeIds.Add(id);
                Debug.LogFormat("[AppStore] Product storeId={0}", id);
            }
        }

        // An unknown storeId answers false.
        public static void Buy(string storeId, Action<bool> onResult)
        {
            bool result = paid && _storeIds.Contains(storeId);
            Debug.LogFormat("[AppStore] Buy storeId={0} paid={1}", storeId, result);
            onResult(result);
        }
    }
}
