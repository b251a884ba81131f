/*
 * Specializes JoinMultipleInputs for a pair of AppFlowMapItem inputs.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinTwoFlowMapItems : JoinMultipleInputs<AppFlowMapItem, AppFlowMapItem> {
  }
}
