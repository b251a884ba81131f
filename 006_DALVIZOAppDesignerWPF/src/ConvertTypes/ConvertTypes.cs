/*
 * Small adapter classes each take one value on an input method and pass a converted or filtered
 * value to subscribers of an event, so they can be wired between other components. Each input
 * method raises its event synchronously, so the subscriber gets the value before the method
 * returns. Several of them silently drop input they cannot use. ConvertToPinItem instead reports
 * such input through a separate exception event. The two stream converters add nothing of their
 * own and take all behaviour from their generic base classes.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.Common;
using System.Windows;
using DALVIZO.AppDesigner.WPF.Datatypes;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.ConvertTypes
{
    public class ConvertToDouble
    {
        public event Action<double> DefaultOutputPin;

        public void StringInputPin(string value)
        {
            try {
                double newValue = Convert.ToDouble(value);

                DefaultOutputPin(newValue);
            }
            catch (Exception) {
				throw;
            }
        }
    }

    public class ConvertToParentFlowMapItem
    {
        public event Action<AppFlowMapItem> DefaultOutputPin;

        /// <summary>
        /// A null item emits nothing. Otherwise the value of ParentFlowMapItem is emitted as it is,
        /// so the subscriber must handle whatever that property holds.
        /// </summary>
        public void FlowMapItemInputPin(AppFlowMapItem flowMapItem)
        {
            if (flowMapItem != null)
                DefaultOutputPin(flowMapItem.ParentFlowMapItem);
        }
    }

    public class ConvertToPinItem
    {
        public event Action<AppPinItem> PinItemOut;
        public event Action<Exception> ExceptionOut;

        /// <summary>
        /// Resolves a pin whose parent is a step map to the matching pin of one of the step map's
        /// flow map items. The first item wins whose input pins (for an In pin) or output pins (for
        /// an Out pin) contain the pin's key name. The not-found exception is always prepared after
        /// the search, but it is raised only when no pin was found. As a result, exactly one of
        /// PinItemOut and ExceptionOut fires for each call that completes.
        /// </summary>
        public void StepMapPinItem(AppPinItem instance)
        {
            AppPinItem pinItem = null;
            Exception exception = null;

            if (instance.Parent is AppStepMapItem)
            {
                AppStepMapItem stepMapItem = (AppStepMapItem)instance.Parent;

                foreach (AppFlowMapItem item in stepMapItem.FlowMapItems)
                {
                    if (instance.Direction == Directions.In && item.InputPins.ContainsKey(instance.KeyName))
                    {
                        pinItem = item.InputPins[instance.KeyName];
                        break;
                    }
                    else
                        if (instance.Direction == Directions.Out && item.OutputPins.ContainsKey(instance.KeyName))
                        {
                            pinItem = item.OutputPins[instance.KeyName];
                            break;
                        }
                }

                exception = new ArgumentException(string.Format("ConvertToPinItem.StepMapPinItem: Pin with key name '{0}' not found!", instance.KeyName));
            }
            else
                exception = new ArgumentException(string.Format("ConvertToPinItem.StepMapPinItem: The type of parent '{0}' is wrong!", instance.Parent.GetType().ToString()));

            if (pinItem != null)
                PinItemOut(pinItem);
            else
                    if (exception != null)
                        ExceptionOut(exception);
        }

        /// <summary>
        /// Passes the instance on only if it is an AppPinItem. Null and every other IItem type go
        /// to ExceptionOut instead.
        /// </summary>
        public void Item(IItem instance)
        {
            if (instance == null)
                ExceptionOut(new ArgumentNullException("instance", "ConvertToPinItem: Instance of IItem may not be null!"));
            else
            {
                AppPinItem pinItem = instance as AppPinItem;

                if (pinItem != null)
                    PinItemOut(pinItem);
                else
                    ExceptionOut(new ArgumentOutOfRangeException("instance", string.Format("ConvertToPinItem: This type '{0}' of IItem is not possible!", instance.GetType().ToString())));
            }
        }
    }

    public class ConvertToItem 
    {
        public event Action<IItem> Out;

        /// <summary>
        /// Hands the result of the ToItem extension straight to Out. Trigger below sends null, so
        /// subscribers of Out must accept a null item.
        /// </summary>
        public void FlowChartItems(IEnumerable<IFlowChartItem> instances)
        {
            Out(instances.ToItem());
        }

        public void FlowChartItem(IFlowChartItem instance)
        {
            Out(instance.ToItem());
        }

        public void Trigger()
        {
            Out(null);
        }
    }

    public class ConvertToFlowChartItems
    {
        public event Action<List<IFlowChartItem>> Out;

        public void ItemIn(IItem item)
        {
            Out(item.ToFlowChartItems());;
        }
    }

    public class ConvertToFlowRemarkItem
    {
        public event Action<AppFlowRemarkItem> Out;

        /// <summary>
        /// Forwards only AppFlowRemarkItem instances. Null and any other item type are ignored
        /// without raising an event.
        /// </summary>
        public void Item(IItem instance)
        {
            if (instance != null)
            {
                AppFlowRemarkItem flowRemarkItem = instance as AppFlowRemarkItem;

                if (flowRemarkItem != null)
                    Out(flowRemarkItem);
            }
        }
    }

    /// <summary>
    /// Adds no members; it only fixes IItem as the element type of the generic base.
    /// </summary>
    public class ConvertStreamToItems : ConvertStreamToEnumerable<IItem>
    {

    }

    public class ConvertFlowChartItemsToStream : ConvertEnumerableToStream<IFlowChartItem>
    {
    }

    public class ConvertToAddNewButtonIsEnabled 
    {
        public event Action<bool> Out;

        /// <summary>
        /// Reports whether a flow map item is present: null sends false, and any item sends true.
        /// </summary>
        public void FlowMapItem(AppFlowMapItem item)
        {
            if (item == null)
                Out(false);
            else
                Out(true);
        }
    }
}
