/*
 * Specializes JoinMultipleInputs for a pair of AppPinItem inputs.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinTwoPinItems : JoinMultipleInputs<AppPinItem, AppPinItem> {
  }
}
