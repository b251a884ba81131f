/*
 * Gives each step node its icon badge from the kind of map item it shows. A root flow gets a gold
 * "RF" badge with a 2-unit border, a flow step a gold "FS" badge with a 1-unit border, and any
 * other item a light blue "CS" badge with a 0.5 border.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Windows;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.TreeViewItems
{

#region *** Business-Logic ***

    public abstract class StepTreeViewItemBase : TreeViewItemBase
    {

    #region *** Variables and Properties ***

        private static readonly Thickness _CodeStepIconBorderThickness = new Thickness(0.5);
        private static readonly Thickness _FlowStepIconBorderThickness = new Thickness(1);
        private static readonly Thickness _RootFlowIconBorderThickness = new Thickness(2);

    #endregion

    #region *** Construction and Destruction ***

        protected StepTreeViewItemBase(AppMapItemBase mapItemBase) : base()
        {

            // Root flow is tested first, so an item flagged as both root flow and flow step is
            // drawn as a root flow.
            if (mapItemBase.IsRootFlow == true)
            {
                IconBorder.BorderThickness = _RootFlowIconBorderThickness;
                IconBorder.Background = Brushes.Gold;
                IconTextBlock.Text = "RF";
            }
            else if (mapItemBase.IsFlowStep == true)
            {
                IconBorder.BorderThickness = _FlowStepIconBorderThickness;
                IconBorder.Background = Brushes.Gold;
                IconTextBlock.Text = "FS";
            }
            else
            {
                IconBorder.BorderThickness = _CodeStepIconBorderThickness;
                IconBorder.Background = Brushes.LightBlue;
                IconTextBlock.Text = "CS";
            }

        }

    #endregion
    }

    #endregion

}
