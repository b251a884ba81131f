/*
 * Specializes JoinMultipleInputs for a pair of AppStepMapItem inputs.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinTwoStepMapItems : JoinMultipleInputs<AppStepMapItem, AppStepMapItem> {
  }
}
