/*
 * Tells whether an operation concerns source pins or target pins.
 */
namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{
    internal enum PinModes
    {
        SourcePins,
        TargetPins
    }
}
