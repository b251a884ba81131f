/*
 * Resets one part of an item's stored layout by assigning a fresh default object: a pin's caption
 * position, a wire's caption position or a wire's point list. It then raises Out with the same
 * item.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Clearers
{
    public class ClearDesign
    {
        public void ClearCaptionPosition(IItem item)
        {
            if (item is AppPinItem)
            {
                AppPinItem pinItem = (AppPinItem)item;

                // A pin has two caption positions. FlowPinCaptionPosition is reset only when the
                // pin's parent is the item in Cache<AppFlowMapItem>.Value; otherwise
                // StepPinCaptionPosition is reset.
                if (Cache<AppFlowMapItem>.Value == pinItem.Parent)
                    pinItem.FlowPinCaptionPosition = new AppRelativePosition();
                else
                    pinItem.StepPinCaptionPosition = new AppRelativePosition();
            }
            else if (item is AppWireMapItem)
            {
                AppWireMapItem wireItem = (AppWireMapItem)item ;

                wireItem.CaptionPosition = new AppRelativePosition();
            }
            else
                throw new ArgumentOutOfRangeException("item", "ClearDesign.ClearCaptionPosition: Wrong type of item received.");

            this.Out(item);
        }

        public void ClearWirePoints(AppWireMapItem item)
        {
            item.Points = new List<AppAbsolutePosition>();

            this.Out(item);
        }

        public event Action<IItem> Out;
    }
}
