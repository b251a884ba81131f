/*
 * Specializes JoinMultipleInputs for a pair of AppFlowRemarkItem inputs.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinTwoFlowRemarkItems : JoinMultipleInputs<AppFlowRemarkItem, AppFlowRemarkItem> {
  }
}
