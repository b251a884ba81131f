/*
 * Fixes SplitToMultipleOutputs to two AppFlowMapItem arguments and adds nothing of its own.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Splitters
{
    public class SplitTwoFlowMapItems : SplitToMultipleOutputs<AppFlowMapItem, AppFlowMapItem>
    {
    }
}
