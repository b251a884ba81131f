/*
 * Keeps the ItemCache passed to ItemCacheIn and emits that cache's current Value on Out at each
 * TriggerIn. ItemCacheIn must run before TriggerIn because the field starts null.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using System;

namespace DALVIZO.AppDesigner.WPF.Senders
{
    public class SendCachedItem
    {
        public event Action<IItem> Out;

        private Caches.ItemCache _ItemCache = null;

        public void ItemCacheIn(Caches.ItemCache itemCache)
        {
            this._ItemCache = itemCache;
        }

        public void TriggerIn()
        {
            this.Out(this._ItemCache.Value);
        }
    }
}
