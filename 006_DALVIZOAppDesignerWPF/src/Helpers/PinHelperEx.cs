/*
 * Reads and places the connection pins of flow items. Stored edge strings are parsed into edge
 * positions, with the direction's default edge as the fallback. When a wire names a pin that its
 * source or target lacks, the pin is created and given default positions. A wire end with no step
 * key refers to a pin of the enclosing flow, and otherwise the step key selects a child flow item.
 */
using System;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Extensions;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  public static class PinHelperEx
  {
    static readonly char[] _ValueSplitter = new char[] { ',' };

    /// <summary>
    /// An empty or whitespace name returns a placeholder for the direction. Directions other than
    /// In and Out throw ArgumentOutOfRangeException.
    /// </summary>
    public static string GetPinNameCaption(string pinName, Directions direction)
    {
      if (string.IsNullOrWhiteSpace(pinName))
        switch (direction)
        {
          case Directions.In:
            return "{DefaultInputPin}";
          case Directions.Out:
            return "{DefaultOutputPin}";
          default:
            throw new ArgumentOutOfRangeException("direction", "PinHelper: This kind of direction isn't supported!");
        }

      return pinName;
    }

    /// <summary>
    /// Reads "Edge,Offset", so "TopEdge,20" gives TopEdge at 20. Empty input gives the default edge
    /// at offset 0. A string without exactly one comma is read as an edge name with offset 0. An
    /// unknown edge name falls back to the default edge, and a non-numeric offset to 0.
    /// </summary>
    public static AppEdgePosition GetEdgePosition(this string value, Directions direction)
    {
      AppEdgePosition model = null;
      if (string.IsNullOrEmpty(value))
        model = new AppEdgePosition { Edge = direction.ToDefaultEdge(), Offset = 0 };
      else
      {
        var parts = value.Split(_ValueSplitter);
        if (parts.Length == 2)
        {
          model = new AppEdgePosition { Edge = GetEdge(parts[0], direction), Offset = DesignAttributeEx.GetInt(parts[1], 0) };
        }
        else
        {
          model = new AppEdgePosition { Edge = GetEdge(value, direction), Offset = 0 };
        }
      }
      return model;
    }

    /// <summary>
    /// Matching is by prefix with ordinal comparison, which is case-sensitive, so "leftEdge" falls
    /// back to the direction's default edge.
    /// </summary>
    public static PinEdges GetEdge(string value, Directions direction)
    {
      if (string.IsNullOrEmpty(value))
        return direction.ToDefaultEdge();
      else if (value.StartsWith("LeftEdge", StringComparison.Ordinal))
        return PinEdges.LeftEdge;
      else if (value.StartsWith("TopEdge", StringComparison.Ordinal))
        return PinEdges.TopEdge;
      else if (value.StartsWith("RightEdge", StringComparison.Ordinal))
        return PinEdges.RightEdge;
      else if (value.StartsWith("BottomEdge", StringComparison.Ordinal))
        return PinEdges.BottomEdge;
      else
        return direction.ToDefaultEdge();
    }

    /// <summary>
    /// Empty keys and keys starting with "?" count as flow pins.
    /// </summary>
    public static bool IsFlowPin(string elementKey)
    {
      if (string.IsNullOrEmpty(elementKey) || elementKey.StartsWith("?", StringComparison.OrdinalIgnoreCase))
        return true;
      return false;
    }

    /// <summary>
    /// Only missing pins are created; pins that already exist are left untouched. Default positions
    /// are assigned only after both wire ends have been handled.
    /// </summary>
    internal static void TryAddPinItemToParentFlowMapItem(this AppWireMapItem item)
    {
      var sourcePin = item.Source;
      var targetPin = item.Target;
      var parent = item.Parent;
      AppFlowMapItem parentOfPin;

      //try to add input pins from source if missing or missed by editor
      AppPinItem sourceItem = null;
      AppPinItem targetItem = null;
      // The directions swap between the two cases. A source on the enclosing flow becomes an input
      // pin of that flow, while a source on a child step becomes one of the step's output pins.
      if (string.IsNullOrEmpty(sourcePin.StepKeyName))
      {
        //a owner flow input pin becomes a connection from input pin to something 
        //because we need a target flow item to create a work flow in code file
        if (!parent.InputPins.ContainsKey(sourcePin.PinKeyName))
        {
          sourceItem = new AppPinItem(parent, Directions.In, sourcePin.PinKeyName);
          parent.InputPins.Add(sourceItem.KeyName, sourceItem);
        }
      }
      else
      {
        //flow step
        parentOfPin = parent.Children[sourcePin.StepKeyName];
        if (!parentOfPin.OutputPins.ContainsKey(sourcePin.PinKeyName))
        {
          sourceItem = new AppPinItem(parentOfPin, Directions.Out, sourcePin.PinKeyName);
          parentOfPin.OutputPins.Add(sourceItem.KeyName, sourceItem);
        }
      }

      //try to add pin items from target if missing or missed by editor
      if (string.IsNullOrEmpty(targetPin.StepKeyName))
      {
        //a owner flow output pin becomes a connection from something to owner output pin
        //because we need a target flow item to create a work flow in code file
        if (!parent.OutputPins.ContainsKey(targetPin.PinKeyName))
        {
          targetItem = new AppPinItem(parent, Directions.Out, targetPin.PinKeyName);
          parent.OutputPins.Add(targetItem.KeyName, targetItem);
        }
      }
      else
      {
        //flow step
        parentOfPin = parent.Children[targetPin.StepKeyName];
        if (!parentOfPin.InputPins.ContainsKey(targetPin.PinKeyName))
        {
          targetItem = new AppPinItem(parentOfPin, Directions.In, targetPin.PinKeyName);
          parentOfPin.InputPins.Add(targetItem.KeyName, targetItem);
        }
      }

      // Only newly created pins get positions, each placed after the pins already on the matching
      // edge of its own parent.
      if (sourceItem != null) PinHelperEx.SetDefaultPropertiesOfParent(sourceItem);
      if (targetItem != null) PinHelperEx.SetDefaultPropertiesOfParent(targetItem);
    }

    /// <summary>
    /// Root flows and flow steps get a fixed position on the flow canvas: inputs at 20,20 and
    /// outputs at 20,60. Flow steps and every non-root item also get an edge position. Inputs go on
    /// the left edge and outputs on the right, each 40 past the highest existing offset on that
    /// edge, starting from 0.
    /// </summary>
    public static void SetDefaultPropertiesOfParent(AppPinItem pinItem)
    {
      var offset = 0;

      var parent = (AppFlowMapItem)pinItem.Parent;
      PinEdges tEdge;
      AppPinItem lastPin = null;

      if (parent.IsRootFlow
      || parent.IsFlowStep)
      {
        if (pinItem.Direction == Directions.In)
          pinItem.FlowPinPosition = new AppAbsolutePosition { Left = 20, Top = 20 };
        else
          pinItem.FlowPinPosition = new AppAbsolutePosition { Left = 20, Top = 60 };
      }

      if (parent.IsFlowStep
      || !parent.IsRootFlow)
      {
        // define edge
        if (pinItem.Direction == Directions.In)
        {
          tEdge = PinEdges.LeftEdge;
          // The pin itself is excluded because TryAddPinItemToParentFlowMapItem adds it to the
          // collection before this runs.
          lastPin = parent.InputPins.Values.Where(w => w.StepPinPosition.Edge == tEdge && !(w == pinItem)).OrderBy(o => o.StepPinPosition.Offset).LastOrDefault();
          if (lastPin != null)
            offset = lastPin.StepPinPosition.Offset + 40;
        }
        else
        {
          tEdge = PinEdges.RightEdge;
          lastPin = parent.OutputPins.Values.Where(w => w.StepPinPosition.Edge == tEdge && !(w == pinItem)).OrderBy(o => o.StepPinPosition.Offset).LastOrDefault();
          if (lastPin != null)
            offset = lastPin.StepPinPosition.Offset + 40;
        }
        // set default position
        pinItem.StepPinPosition = new AppEdgePosition { Edge = tEdge, Offset = offset };

        // The parent grows to at least 40 past the new pin's offset. With existing pins at 0 and
        // 40, the new pin lands at 80 and the height becomes at least 120.
        offset += 40;

        if (parent.Size.Height < offset)
          parent.Size.Height = offset;
      }
    }
  }
}
