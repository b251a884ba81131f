/*
 * Groups the flow map items found in Cache<List<AppFlowMapItem>> into step map items. Each
 * top-level flow map item gets its own new, non-global step map item. Children, walked
 * depth-first, share a step map item when their type and settings match. SetProperties links each
 * flow map item to its step map item, merges pins by key and copies the settings. The finished
 * list is passed to DefaultOutputPin.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Preparers {
  public class PrepareStepMapItems {

    #region Methods

    public void DefaultInputPin() {
      // The elapsed time is written with Debug.WriteLine, which runs only in DEBUG builds.
      var sw = DateTime.Now;

      var lstStepMapItems = new List<AppStepMapItem>();

      foreach(var flowMapItem in Contracts.BaseClasses.Cache<List<AppFlowMapItem>>.Value) {
        // A top-level item is never matched against existing entries; it always gets a step map
        // item created with IsGlobalDefined false. SetProperties then overwrites that flag with
        // the flow map item's own value.
        var stepMapItem = new AppStepMapItem(flowMapItem.TypeName, false);
        lstStepMapItems.Add(stepMapItem);
        flowMapItem.ParentStepMapItem = stepMapItem;
        SetProperties(stepMapItem, flowMapItem);

        AddChildren(lstStepMapItems, flowMapItem);
      }

      Debug.WriteLine("PrepareStepMapItems Duration = {0:g}", DateTime.Now - sw);

      DefaultOutputPin.Invoke(lstStepMapItems);
    }

    private void AddChildren(List<AppStepMapItem> stepMapItems, AppFlowMapItem flowMapItem) {
      AppStepMapItem mStepMapItem;
      foreach(var tFlowMapItem in flowMapItem.Children.Values) {

        // Check if there is a defined stepMapItem, yes then get the exist mStepMapItem, no then create an new mStepMapItem
        mStepMapItem = stepMapItems.FirstOrDefault(w =>
          w.TypeName == tFlowMapItem.TypeName
          && w.IsGlobalDefined == tFlowMapItem.IsGlobalDefined
          && w.IsPreparedInstance == tFlowMapItem.IsPreparedInstance
          && w.IsSingleInstance == tFlowMapItem.IsSingleInstance
          && w.Pattern == tFlowMapItem.Pattern
          && w.PatternParameters == tFlowMapItem.PatternParameters
          && (!w.IsGlobalDefined || w.FlowMapItems[0].CustomName == tFlowMapItem.CustomName)
          );

        // A match needs the same type name, flags, pattern and pattern parameters, and for global
        // items also the same CustomName as the first flow map item. For example, two local
        // children of type X with equal settings share one step map item. Two global ones named
        // "A" and "B" get separate step map items.
        if(mStepMapItem == null) {
          mStepMapItem = new AppStepMapItem(tFlowMapItem.TypeName, tFlowMapItem.IsGlobalDefined);
          stepMapItems.Add(mStepMapItem);
        } else if(mStepMapItem.IsGlobalDefined && mStepMapItem.FlowMapItems[0].CustomName != tFlowMapItem.CustomName) {
          mStepMapItem = new AppStepMapItem(tFlowMapItem.TypeName, tFlowMapItem.IsGlobalDefined);
          stepMapItems.Add(mStepMapItem);
        }

        tFlowMapItem.ParentStepMapItem = mStepMapItem;
        SetProperties(mStepMapItem, tFlowMapItem);

        // The same list is passed down the recursion, so items in different branches, and the
        // top-level entries, can be matched and shared.
        AddChildren(stepMapItems, tFlowMapItem);
      }
    }

    /// <summary>
    /// Pins are merged by KeyName, so the first flow map item to bring a key decides its positions.
    /// The positions are copied into new objects, so a step pin never shares a position object with
    /// the flow pin it came from. The flags and pattern are overwritten by whichever flow map item
    /// is added last. CustomName is copied only for global items.
    /// </summary>
    private static void SetProperties(AppStepMapItem stepMapItem, AppFlowMapItem flowMapItem) {
      stepMapItem.FlowMapItems.Add(flowMapItem);

      // Add Input/Output CustomPins if not exist
      foreach(var tPinItem in flowMapItem.InputPins.Values) {
        if (stepMapItem.InputPins.ContainsKey(tPinItem.KeyName)) continue;

        stepMapItem.InputPins.Add(tPinItem.KeyName, new AppPinItem(stepMapItem, tPinItem.Direction, tPinItem.KeyName) {
          FlowPinCaptionPosition = new AppRelativePosition() { Left = tPinItem.FlowPinCaptionPosition.Left, Top = tPinItem.FlowPinCaptionPosition.Top },
          FlowPinPosition = new AppAbsolutePosition() { Left = tPinItem.FlowPinPosition.Left, Top = tPinItem.FlowPinPosition.Top },
        });
      }

      foreach(var tPinItem in flowMapItem.OutputPins.Values) {
        if(stepMapItem.OutputPins.ContainsKey(tPinItem.KeyName)) continue;

        stepMapItem.OutputPins.Add(tPinItem.KeyName, new AppPinItem(stepMapItem, tPinItem.Direction, tPinItem.KeyName) {
          FlowPinCaptionPosition = new AppRelativePosition() { Left = tPinItem.FlowPinCaptionPosition.Left, Top = tPinItem.FlowPinCaptionPosition.Top },
          FlowPinPosition = new AppAbsolutePosition() { Left = tPinItem.FlowPinPosition.Left, Top = tPinItem.FlowPinPosition.Top }
        });
      }

      stepMapItem.IsFlowStep = flowMapItem.IsFlowStep;
      stepMapItem.IsGlobalDefined = flowMapItem.IsGlobalDefined;
      stepMapItem.IsPreparedInstance = flowMapItem.IsPreparedInstance;
      stepMapItem.IsRootFlow = flowMapItem.IsRootFlow;
      stepMapItem.IsSingleInstance = flowMapItem.IsSingleInstance;
      stepMapItem.Pattern = flowMapItem.Pattern;
      stepMapItem.PatternParameters = flowMapItem.PatternParameters;

      if(flowMapItem.IsGlobalDefined) stepMapItem.CustomName = flowMapItem.CustomName;
    }

    #endregion //Methodes
    #region Events

    public event Action<List<AppStepMapItem>> DefaultOutputPin;

    #endregion //Events

  }
}
