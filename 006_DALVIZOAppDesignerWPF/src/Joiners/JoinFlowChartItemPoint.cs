/*
 * Specializes JoinMultipleInputs for a flow chart item paired with a WPF Point.
 */
using System.Windows;

using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.WPF.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Joiners {
  public class JoinFlowChartItemPoint : JoinMultipleInputs<IFlowChartItem, Point> { }
}
