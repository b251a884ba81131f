/*
 * Stores each incoming item as the Value of the ItemCache received through ItemCacheIn, then
 * forwards the item on Out. ItemCacheIn must run first because the cache field starts null.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using System;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetItemCache
    {
        public event Action<IItem> Out;

        private Caches.ItemCache _ItemCache = null;

        public void ItemCacheIn(Caches.ItemCache itemCache)
        {
            this._ItemCache = itemCache;
        }

        public void ItemIn(IItem item)
        {
            this._ItemCache.Value = item;
            this.Out(item);
        }
    }
}
