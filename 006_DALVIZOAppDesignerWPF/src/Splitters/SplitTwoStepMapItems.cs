/*
 * Fixes SplitToMultipleOutputs to two AppStepMapItem arguments and adds nothing of its own.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Splitters
{
    public class SplitTwoStepMapItems : SplitToMultipleOutputs<AppStepMapItem, AppStepMapItem>
    {
    }
}
