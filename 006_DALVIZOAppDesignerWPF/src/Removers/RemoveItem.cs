using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Removers
{
    public class RemoveItem
    {
        public event Action<IItem> Out;

        public void In(IItem item)
        {
            #region measure time
#if DEBUG
            DateTime start = DateTime.Now;
#endif
            #endregion

            if (item is AppFlowRemarkItem)
            {
                FlowRemarkItem((AppFlowRemarkItem)item);
            }
            else if (item is AppFlowMapItem)
            {
                FlowMapItem((AppFlowMapItem)item);
            }
            else if (item is AppStepMapItem)
            {
                StepMapItem((AppStepMapItem)item);
            }
            else if (item is AppWireMapItem)
            {
                WireMapItem((AppWireMapItem)item);
            }
            else if (item is AppPinItem)
            {
                PinItem((AppPinItem)item);
            }
            else
            {
                throw new ArgumentException("RemoveItem: This kind of IItem is not possible!");
            }

            #region measure time
#if DEBUG
            Debug.WriteLine("RemoveItem Duration = {0:g}", DateTime.Now - start);
#endif
            #endregion
            Out(item);
        }

        private static void PinItem(AppPinItem pinItem)
        {
            if (pinItem.Parent is AppFlowMapItem)
            {
                var tPinParent = (AppFlowMapItem)pinItem.Parent;
                var tSimilarSteps = tPinParent.ToSimilarFlowMapItems();
                foreach (var tSimilarStep in tSimilarSteps)
                {
                    if (pinItem.Direction == Directions.In)
                        tSimilarStep.InputPins.Remove(pinItem.KeyName);
                    else
                        tSimilarStep.OutputPins.Remove(pinItem.KeyName);
                }

                if (!tPinParent.IsRootFlow)
                {
                    foreach (var tSimilarStep in tSimilarSteps)
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            var tWireMapItems = tSimilarStep.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == tSimilarStep.KeyName && w.Target.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tSimilarStep.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                        }
                        else
                        {
                            var tWireMapItems = tSimilarStep.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == tSimilarStep.KeyName && w.Source.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tSimilarStep.ParentFlowMapItem.WireItems.Remove(tWireMapItem);
                        }
                    }
                }

                if (tPinParent.IsRootFlow || tPinParent.IsFlowStep)
                {
                    foreach (var tSimilarStep in tSimilarSteps)
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            var tWireMapItems = tSimilarStep.WireItems.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tSimilarStep.WireItems.Remove(tWireMapItem);
                        }
                        else
                        {
                            var tWireMapItems = tSimilarStep.WireItems.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) && w.Target.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tSimilarStep.WireItems.Remove(tWireMapItem);
                        }
                    }
                }

            }
            else if (pinItem.Parent is AppStepMapItem)
            {
                var tPinParent = (AppStepMapItem)pinItem.Parent;
                foreach (var tFlowMapItem in tPinParent.FlowMapItems)
                {
                    if (pinItem.Direction == Directions.In)
                        tFlowMapItem.InputPins.Remove(pinItem.KeyName);
                    else
                        tFlowMapItem.OutputPins.Remove(pinItem.KeyName);

                    if (!tPinParent.IsRootFlow)
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            var tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == tFlowMapItem.KeyName && w.Target.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                        }
                        else
                        {
                            var tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == tFlowMapItem.KeyName && w.Source.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);
                        }
                    }

                    if ((tPinParent.IsRootFlow || tPinParent.IsFlowStep))
                    {
                        if (pinItem.Direction == Directions.In)
                        {
                            var tWireMapItems = tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Source.StepKeyName) && w.Source.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tFlowMapItem.WireItems.Remove(tWireMapItem);
                        }
                        else
                        {
                            var tWireMapItems = tFlowMapItem.WireItems.Where(w => string.IsNullOrEmpty(w.Target.StepKeyName) && w.Target.PinKeyName == pinItem.KeyName).ToList();
                            foreach (var tWireMapItem in tWireMapItems)
                                tFlowMapItem.WireItems.Remove(tWireMapItem);
                        }
                    }


                }
            }
            else
            {
                throw new ArgumentException(string.Format("RemoveItem.PinItem: This kind of parent is not possible yet! (Parent: '{0}')", pinItem.Parent.GetType().ToString()));
            }
        }

        private static void FlowRemarkItem(AppFlowRemarkItem flowRemarkItem)
        {
            var tFlowItem = flowRemarkItem.ParentFlowMapItem;
            int tIndex = tFlowItem.FlowRemarks.IndexOf(flowRemarkItem);

            var tTypeItem = tFlowItem.ParentStepMapItem;
            var tFlowItems = tTypeItem.FlowMapItems;
            foreach (var tFlowItem1 in tFlowItems)
            {
                tFlowItem1.FlowRemarks.RemoveAt(tIndex);
            }
        }

        private static void FlowMapItem(AppFlowMapItem flowMapItem)
        {
            if (flowMapItem.IsRootFlow)
                RootFlowMapItem(flowMapItem);
            else if (flowMapItem.IsFlowStep)
                FlowStepFlowMapItem(flowMapItem);
            else
                CodeStepFlowMapItem(flowMapItem);
        }

        private static void CodeStepFlowMapItem(AppFlowMapItem codeStepFlowMapItem)
        {
            var tAppFlowMapItems = codeStepFlowMapItem.ToSimilarFlowMapItems();
            foreach (var tFlowMapItem in tAppFlowMapItems)
            {
                tFlowMapItem.ParentFlowMapItem.Children.Remove(codeStepFlowMapItem.KeyName);

                var tWireMapItems =
                    tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == codeStepFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == codeStepFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);
            }
        }

        private static void FlowStepFlowMapItem(AppFlowMapItem flowStepFlowMapItem)
        {
            var tAppFlowMapItems = flowStepFlowMapItem.ToSimilarFlowMapItems();
            var tRemovedCount = 0;
            foreach (var tFlowMapItem in tAppFlowMapItems)
            {
                tRemovedCount++;
                tFlowMapItem.ParentFlowMapItem.Children.Remove(flowStepFlowMapItem.KeyName);

                var tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == flowStepFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == flowStepFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);
            }
            if (flowStepFlowMapItem.ParentStepMapItem.FlowMapItems.Count == tRemovedCount)
            {
                flowStepFlowMapItem.ParentFlowMapItem = null;
                flowStepFlowMapItem.IsRootFlow = true;
                flowStepFlowMapItem.CustomName = string.Empty;
                if (Cache<List<AppFlowMapItem>>.Value.Count(w => w.TypeName == flowStepFlowMapItem.TypeName ) == 0)
                    Cache<List<AppFlowMapItem>>.Value.Add(flowStepFlowMapItem);
            }
        }

        private static void RootFlowMapItem(AppFlowMapItem rootFlowMapItem)
        {
            Cache<List<AppFlowMapItem>>.Value.Remove(rootFlowMapItem);

            foreach (var tFlowMapItem in rootFlowMapItem.Children.Values.Where(w => w.IsFlowStep))
            {
                if (tFlowMapItem.ParentStepMapItem.FlowMapItems.Count == 1)
                {
                    tFlowMapItem.ParentFlowMapItem = null;
                    tFlowMapItem.IsRootFlow = true;
                    tFlowMapItem.CustomName = string.Empty;
                    Cache<List<AppFlowMapItem>>.Value.Add(tFlowMapItem);
                }
            }
        }

        private static void StepMapItem(AppStepMapItem stepMapItem)
        {
            if (stepMapItem.IsRootFlow)
                RootFlowMapItem(stepMapItem.FlowMapItems.First());
            else if (stepMapItem.IsFlowStep)
                FlowStepStepMapItem(stepMapItem);
            else CodeStepStepMapItem(stepMapItem);
        }

        private static void CodeStepStepMapItem(AppStepMapItem codeStepItem)
        {
            foreach (var tFlowMapItem in codeStepItem.FlowMapItems)
            {
                tFlowMapItem.ParentFlowMapItem.Children.Remove(tFlowMapItem.KeyName);

                var tWireMapItems =
                    tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == tFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == tFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);
            }
        }

        private static void FlowStepStepMapItem(AppStepMapItem flowStepItem)
        {
            var tMakeRootFlowMapItems = new List<AppFlowMapItem>();
            foreach (var tFlowMapItem in flowStepItem.FlowMapItems)
            {
                tFlowMapItem.ParentFlowMapItem.Children.Remove(tFlowMapItem.KeyName);

                var tWireMapItems =
                    tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Source.StepKeyName == tFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                tWireMapItems = tFlowMapItem.ParentFlowMapItem.WireItems.Where(w => w.Target.StepKeyName == tFlowMapItem.KeyName).ToList();
                foreach (var tWireMapItem in tWireMapItems)
                    tFlowMapItem.ParentFlowMapItem.WireItems.Remove(tWireMapItem);

                foreach (var tFlowMapItem1 in tFlowMapItem.Children.Values.Where(w => w.IsFlowStep))
                {
                    if (tFlowMapItem1.ParentStepMapItem.FlowMapItems.Count(w => w.ParentFlowMapItem.TypeName != tFlowMapItem.TypeName) == 0)
                    {
                        tMakeRootFlowMapItems.Add(tFlowMapItem1);
                    }
                }
            }

            foreach (var tNewRootFlowMapItem in tMakeRootFlowMapItems)
            {
                if (Cache<List<AppFlowMapItem>>.Value.Count(w => w.TypeName == tNewRootFlowMapItem.TypeName) == 0)
                {
                    tNewRootFlowMapItem.ParentFlowMapItem = null;
                    tNewRootFlowMapItem.IsRootFlow = true;
                    tNewRootFlowMapItem.CustomName = string.Empty;
                    Cache<List<AppFlowMapItem>>.Value.Add(tNewRootFlowMapItem);
                }
            }
        }

        private static void WireMapItem(AppWireMapItem wireMapItem)
        {
            var tIndex = wireMapItem.Parent.WireItems.IndexOf(wireMapItem);
            var tFlowMapItems = wireMapItem.Parent.ParentStepMapItem.FlowMapItems;
            foreach (var tFlowMapItem in tFlowMapItems)
            {
                tFlowMapItem.WireItems.RemoveAt(tIndex);
            }
        }
    }
}
