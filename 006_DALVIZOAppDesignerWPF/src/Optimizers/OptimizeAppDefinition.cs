/*
 * Prunes step definitions from every flow definition in AppDefinition.Instance, keeping only those
 * NeedsLocalStepDefinition accepts, and then raises Out. Steps to drop are gathered in a list
 * first and removed afterwards, because removing from the dictionary while enumerating its Values
 * would throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.WPF.Optimizers {
  public class OptimizeAppDefinition {

    #region Methods

    public void In() {
      List<AppStepDefinition> lstRemoving;
      foreach(var tFlowDefinition in AppDefinition.Instance.FlowDefinitions.Values) {
        lstRemoving = new List<AppStepDefinition>();
        foreach(var tStepDefinition in tFlowDefinition.StepDefinitions.Values) {
          if(NeedsLocalStepDefinition(tFlowDefinition, tStepDefinition)) {
            continue;
          }

          lstRemoving.Add(tStepDefinition);
        }

        foreach(var tStepDefinition in lstRemoving) {
          tFlowDefinition.StepDefinitions.Remove(tStepDefinition.KeyName);
        }
      }

      Out.Invoke();
    }

    /// <summary>
    /// Returns false, meaning the definition is removed, when a wire in the parent flow names the
    /// step as source or target. A global step with no wires is kept. A local step is kept whenever
    /// it has any non-default setting; otherwise the same wire rule applies. For example, a local
    /// step with no custom name, NoPattern and one outgoing wire is removed.
    /// </summary>
    private static bool NeedsLocalStepDefinition(AppFlowDefinition parentFlowDefinition, AppStepDefinition stepDefinition) {
      if(stepDefinition.IsGlobalDefined) {
        if(parentFlowDefinition.WireDefinitions.Count(w => w.Source.StepKeyName == stepDefinition.KeyName) != 0) return false;
        if(parentFlowDefinition.WireDefinitions.Count(w => w.Target.StepKeyName == stepDefinition.KeyName) != 0) return false;
      } else {
        // Any setting besides the defaults (custom name, prepared or single instance, a pattern
        // other than NoPattern, pattern parameters) keeps the local definition whatever the wires are.
        if(!string.IsNullOrEmpty(stepDefinition.CustomName)) return true;
        if(stepDefinition.IsPreparedInstance) return true;
        if(stepDefinition.IsSingleInstance) return true;
        if(stepDefinition.Pattern != Patterns.NoPattern) return true;
        if(!string.IsNullOrEmpty(stepDefinition.PatternParameters)) return true;
        if(parentFlowDefinition.WireDefinitions.Count(w => w.Source.StepKeyName == stepDefinition.KeyName) != 0) return false;
        if(parentFlowDefinition.WireDefinitions.Count(w => w.Target.StepKeyName == stepDefinition.KeyName) != 0) return false;
      }
      return true;
    }

    #endregion //Methodes
    #region Events

    public event Action Out;

    #endregion //Events

  }
}
