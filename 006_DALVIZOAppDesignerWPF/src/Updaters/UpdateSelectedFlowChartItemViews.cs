/*
 * Moves the view of every cached flow chart item by a point, then forwards that point through Out.
 * ItemCacheIn must be called before RelativePointIn, which reads the cache.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.WPF.Caches;
using DALVIZO.AppDesigner.WPF.Helpers;
using DALVIZO.AppDesigner.WPF.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Updaters
{
    public class UpdateSelectedFlowChartItemViews
    {
        public event Action<Point> Out;

        private ItemCache _ItemCache = null;

        public void ItemCacheIn(ItemCache itemCache)
        {
            _ItemCache = itemCache;
        }
        public void RelativePointIn(Point point)
        {
            foreach (IFlowChartItem tItem in _ItemCache.Value.ToFlowChartItems())
            {
                tItem.MoveView(point);
            }

            this.Out(point);
        }
    }
}
