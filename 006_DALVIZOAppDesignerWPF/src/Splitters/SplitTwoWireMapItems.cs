/*
 * Fixes SplitToMultipleOutputs to two AppWireMapItem arguments and adds nothing of its own.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Splitters
{
    public class SplitTwoWireMapItems : SplitToMultipleOutputs<AppWireMapItem, AppWireMapItem>
    {
    }
}
