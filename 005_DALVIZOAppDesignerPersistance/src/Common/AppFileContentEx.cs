/*
 * Turns an AppFlowDefinition back into text lines appended to a caller-supplied list: its steps,
 * its wires, and its design attributes grouped by element type, each as a tab-indented "$Step",
 * "$Wire" or "$DesignAttribute" line with key = "value" pairs inside braces. Every method returns
 * the same list it was given, so calls chain and the caller decides the section order, for
 * instance region start, the design-attribute methods, then region end. Values equal to a default
 * (NoPattern, "LeftEdge,0", "RightEdge,0", "0,0", empty strings) are left out, and the readers in
 * AppFileConvertEx restore them by simply not setting the property. The list is the only state
 * involved.
 */
using System.Collections.Generic;
using System.Linq;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.Persistance.Common
{
    internal static class AppFileContentEx
    {
        /// <summary>
        /// Writes one line per step. Example: a non-global step with TypeName "Reader" and
        /// CustomName "R1" gives item "\t$Step Reader" and subItems " CustomName = \"R1\"", so the
        /// added line is "\t$Step Reader { CustomName = \"R1\" }". A step with no attributes to
        /// write gets no braces at all.
        /// </summary>
        internal static IList<string> AddStepsOfFlowDefinition(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item;
            string subItems;
            // Steps are ordered by TypeName even when they are written by KeyName, so the file
            // order follows TypeName and not the printed name.
            foreach (AppStepDefinition currentStepDefinition in flowDefinition.StepDefinitions.Values.OrderBy(o => o.TypeName))
            {
                item = "\t$Step ";
                subItems = string.Empty;

                //Globally defined steps are written by their key name only
                if (currentStepDefinition.IsGlobalDefined)
                {
                    // A global step gets only its key name and none of the attribute checks below,
                    // so its CustomName, flags and pattern are never written here.
                    item += $"{currentStepDefinition.KeyName}";
                }
                else
                {
                    //Add normal output
                    item += $"{currentStepDefinition.TypeName}";
                    // Values go between quotes as they are; the reader's pattern takes everything
                    // up to the next double quote, so a value reads back unchanged only if it
                    // contains no double quote.
                    if (!string.IsNullOrEmpty(currentStepDefinition.CustomName)) subItems += $" CustomName = \"{currentStepDefinition.CustomName}\"";
                    if (currentStepDefinition.IsPreparedInstance) subItems += " PreparedInstance = \"True\"";
                    if (currentStepDefinition.IsSingleInstance) subItems += " SingleInstance = \"True\"";
                    // The enum name is written, and these names match the cases that
                    // ToStepDefinition switches on when reading the file back.
                    if (currentStepDefinition.Pattern != Patterns.NoPattern) subItems += $" Pattern = \"{currentStepDefinition.Pattern}\"";
                    if (!string.IsNullOrEmpty(currentStepDefinition.PatternParameters)) subItems += $" PatternParameters = \"{currentStepDefinition.PatternParameters}\"";
                }

                //terminate the step tag
                if (string.IsNullOrEmpty(subItems))
                    fileContent.Add(item);
                else
                    fileContent.Add($"{item} {{{subItems} }}");
            }

            // The blank separator line is added only when at least one step was written, so an
            // empty flow adds nothing.
            if (flowDefinition.StepDefinitions.Count != 0)
                fileContent.Add(string.Empty);

            return fileContent;
        }

        /// <summary>
        /// Writes the wires in collection order, without sorting. Example: Source step "A" with pin
        /// "out" and Target step "B" with no pin gives "\t$Wire A?out -&gt; B".
        /// </summary>
        internal static IList<string> AddWiresOfFlowDefinition(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            foreach (AppWireDefinition currentWireDefinition in flowDefinition.WireDefinitions)
            {
                fileContent.Add($"\t$Wire {GetWirePartString(currentWireDefinition.Source)} -> {GetWirePartString(currentWireDefinition.Target)}");
            }

            // As with steps, the blank line follows only a non-empty wire list.
            if (flowDefinition.WireDefinitions.Count != 0) fileContent.Add(string.Empty);

            return fileContent;
        }

        /// <summary>
        /// Flow remarks are written in collection order and carry no ElementKey. A remark always
        /// produces a line, even one with only its ElementType.
        /// </summary>
        internal static IList<string> AddDesignAttributesOfFlowRemarks(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item = "\t";
            string subItems;

            //flowchart remarks
            foreach (AppDesignAttribute currentDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.FlowRemark))
            {
                subItems = $"{item}$DesignAttribute {{ ElementType = \"FlowRemark\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.Caption))
                    subItems += $" Caption = \"{currentDesignAttribute.Caption}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.Position))
                    subItems += $" Position = \"{currentDesignAttribute.Position}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.Size))
                    subItems += $" Size = \"{currentDesignAttribute.Size}\"";

                subItems += " }";

                fileContent.Add(subItems);
            }

            return fileContent;
        }

        /// <summary>
        /// Input pins are sorted by ElementKey. A pin produces a line only when its Position or
        /// LabelPosition differs from the defaults, so pins sitting at their defaults vanish from
        /// the file.
        /// </summary>
        internal static IList<string> AddDesignAttributesOfInputPins(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item = "\t";
            string subItems;

            //flowchart input pins
            foreach (AppDesignAttribute currentDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.InputPin).OrderBy(o=>o.ElementKey))
            {
                subItems = $"{item}$DesignAttribute {{ ElementType = \"InputPin\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.ElementKey))
                    subItems += $" ElementKey = \"{currentDesignAttribute.ElementKey}\"";

                string secondrySubItem = string.Empty;
                // Example: Position "LeftEdge,0" together with LabelPosition "0,0" leaves
                // secondrySubItem empty, and nothing is added for that pin.
                if (currentDesignAttribute.Position != "LeftEdge,0" && !string.IsNullOrEmpty(currentDesignAttribute.Position))
                    secondrySubItem += $" Position = \"{currentDesignAttribute.Position}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.LabelPosition) && currentDesignAttribute.LabelPosition != "0,0")
                    secondrySubItem += $" LabelPosition = \"{currentDesignAttribute.LabelPosition}\"";

                if (!string.IsNullOrEmpty(secondrySubItem))
                {
                    fileContent.Add($"{subItems}{secondrySubItem} }}");
                }
            }

            return fileContent;
        }

        /// <summary>
        /// Works like AddDesignAttributesOfInputPins, but the omitted default position is
        /// "RightEdge,0".
        /// </summary>
        internal static IList<string> AddDesignAttributesOfOutputPins(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item = "\t";
            string subItems;

            //flowchart output pins
            foreach (AppDesignAttribute currentDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.OutputPin).OrderBy(o => o.ElementKey))
            {
                subItems = $"{item}$DesignAttribute {{ ElementType = \"OutputPin\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.ElementKey))
                    subItems += $" ElementKey = \"{currentDesignAttribute.ElementKey}\"";

                string secondrySubItem = string.Empty;
                if (currentDesignAttribute.Position != "RightEdge,0" && !string.IsNullOrEmpty(currentDesignAttribute.Position))
                    secondrySubItem += $" Position = \"{currentDesignAttribute.Position}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.LabelPosition) && currentDesignAttribute.LabelPosition != "0,0")
                    secondrySubItem += $" LabelPosition = \"{currentDesignAttribute.LabelPosition}\"";

                if (!string.IsNullOrEmpty(secondrySubItem))
                {
                    fileContent.Add($"{subItems}{secondrySubItem} }}");
                }
            }

            return fileContent;
        }

        /// <summary>
        /// Step attributes are sorted by ElementKey and always written. ElementKey is included even
        /// when it is empty, unlike the pin methods.
        /// </summary>
        internal static IList<string> AddDesignAttributesOfSteps(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item = "\t";
            string subItems;

            //flowchart Steps
            foreach (AppDesignAttribute currentDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.Step).OrderBy(o => o.ElementKey))
            {
                subItems = $"{item}$DesignAttribute {{ ElementType = \"Step\" ElementKey = \"{currentDesignAttribute.ElementKey}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.Position))
                    subItems += $" Position = \"{currentDesignAttribute.Position}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.Size))
                    subItems += $" Size = \"{currentDesignAttribute.Size}\"";

                subItems += " }";

                fileContent.Add(subItems);
            }

            return fileContent;
        }

        /// <summary>
        /// A wire attribute line is written only if it has a caption, a label position other than
        /// "0,0", or at least one point.
        /// </summary>
        internal static IList<string> AddDesignAttributesOfWires(this IList<string> fileContent, AppFlowDefinition flowDefinition)
        {
            string item = "\t";
            string subItems;

            //flowchart Wires
            foreach (AppDesignAttribute currentDesignAttribute in flowDefinition.DesignAttributes.Where(w => w.ElementType == ElementTypes.Wire).OrderBy(o => o.ElementKey))
            {
                subItems = $"{item}$DesignAttribute {{ ElementType = \"Wire\" ElementKey = \"{currentDesignAttribute.ElementKey}\"";

                string secondrySubItem = string.Empty;
                if (!string.IsNullOrEmpty(currentDesignAttribute.Caption))
                    secondrySubItem += $" Caption = \"{currentDesignAttribute.Caption}\"";

                if (!string.IsNullOrEmpty(currentDesignAttribute.LabelPosition) && currentDesignAttribute.LabelPosition != "0,0")
                    secondrySubItem += $" LabelPosition = \"{currentDesignAttribute.LabelPosition}\"";

                // Each point becomes its own Point attribute in list order; ToDesignAttribute
                // appends them back to Points in that same order, so the wire's routing survives a
                // save and reload.
                foreach (string currentWirePoint in currentDesignAttribute.Points)
                {
                    secondrySubItem += $" Point = \"{currentWirePoint}\"";
                }

                if (!string.IsNullOrEmpty(secondrySubItem))
                {
                    fileContent.Add($"{subItems}{secondrySubItem} }}");
                }
            }

            return fileContent;
        }
        /// <summary>
        /// Adds only the opening region line; AddDesignAttributesEndRegion adds the matching close,
        /// and neither of them adds blank lines.
        /// </summary>
        internal static IList<string> AddDesignAttributesStartRegion(this IList<string> fileContent)
        {
            fileContent.Add("\t#region DesignAttributes of flow chart");

            return fileContent;
        }

        internal static IList<string> AddDesignAttributesEndRegion(this IList<string> fileContent)
        {
            fileContent.Add("\t#endregion");

            return fileContent;
        }

        /// <summary>
        /// Builds the text for one end of a wire, the reverse of GetWirePart. Step "A" with pin
        /// "out" gives "A?out", a step alone gives "A", and a pin alone gives "?out". When both are
        /// empty the result is an empty string, which leaves nothing on that side of "-&gt;".
        /// </summary>
        private static string GetWirePartString(AppWirePart appWirePart)
        {
            if (string.IsNullOrEmpty(appWirePart.StepKeyName) && string.IsNullOrEmpty(appWirePart.PinKeyName))
                return string.Empty;
            else if (string.IsNullOrEmpty(appWirePart.PinKeyName))
                return $"{appWirePart.StepKeyName}";
            else if (string.IsNullOrEmpty(appWirePart.StepKeyName))
                return $"?{appWirePart.PinKeyName}";
            else
                return $"{appWirePart.StepKeyName}?{appWirePart.PinKeyName}";
        }
    }
}
