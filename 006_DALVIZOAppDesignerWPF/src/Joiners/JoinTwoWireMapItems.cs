/*
 * Specializes JoinMultipleInputs for a pair of AppWireMapItem inputs.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinTwoWireMapItems : JoinMultipleInputs<AppWireMapItem, AppWireMapItem> {
  }
}
