/*
 * Closes the generic Cache base over FlowChart as a non-generic class.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.WPF.FlowChartItems;

namespace DALVIZO.AppDesigner.WPF.Caches
{
    public class CacheFlowChart : Cache<FlowChart>
    {
    }
}
