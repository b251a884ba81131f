/*
 * Parses lines of an AppFile into definition objects, the reverse of AppFileContentEx. Each To*
 * method takes the index of a header line, has AppFileGetIndexRangeEx find the brace block that
 * belongs to it, and then reads every key = "value" pair in that block through
 * ToAttributesbyRange, mapping the names onto properties. Unknown names and values do not throw:
 * each is recorded as an AppException with its line index in AppDefinition.Instance.Exceptions and
 * parsing continues, so callers have to check that shared list afterwards. Wire lines have no
 * block and are split on "->" and "?" instead.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.Persistance.Common
{
    public static class AppFileConvertEx
    {
        #region Methods

        /// <summary>
        /// Returns an object even when parsing fails. If IndexRange.IsValid is false, no attributes
        /// are read and only Index and IndexRange are set. For repeated attribute names the last
        /// value wins, except Point, which accumulates.
        /// </summary>
        public static AppDesignAttribute ToDesignAttribute(this AppFile appFile, int index)
        {
            AppDesignAttribute result = new AppDesignAttribute
            {
                Index = index,
                IndexRange = AppFileGetIndexRangeEx.GetIndexRange(appFile, index, "$DesignAttribute")
            };

            if (result.IndexRange.IsValid)
            {
                // The range can span several lines and includes the header line, so attributes on
                // the "$DesignAttribute { ... }" line itself are found.
                foreach (AppAttribute currentAttribute in ToAttributesbyRange(appFile, result.IndexRange))
                {
                    switch (currentAttribute.Name)
                    {
                        case "Caption":
                            result.Caption = currentAttribute.Value;
                            break;
                        case "Position":
                            result.Position = currentAttribute.Value;
                            break;
                        case "LabelPosition":
                            result.LabelPosition = currentAttribute.Value;
                            break;
                        case "Point":
                            result.Points.Add(currentAttribute.Value);
                            break;
                        case "Size":
                            result.Size = currentAttribute.Value;
                            break;
                        case "ElementType":
                            switch (currentAttribute.Value)
                            {
                                case "FlowRemark":
                                    result.ElementType = ElementTypes.FlowRemark;
                                    break;
                                case "InputPin":
                                    result.ElementType = ElementTypes.InputPin;
                                    break;
                                case "OutputPin":
                                    result.ElementType = ElementTypes.OutputPin;
                                    break;
                                case "Step":
                                    result.ElementType = ElementTypes.Step;
                                    break;
                                case "Wire":
                                    result.ElementType = ElementTypes.Wire;
                                    break;
                                default:
                                    // After an unknown element type, ElementType keeps whatever
                                    // value it already had.
                                    AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, $"Unknown design type with name '{currentAttribute.Value}' detected!"));
                                    break;
                            }
                            break;
                        case "ElementKey":
                            result.ElementKey = currentAttribute.Value;
                            break;
                        default:
                            AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, $"Unknown attribute with name '{currentAttribute.Name}' detected!"));
                            break;
                    }
                }
            }

            return result;
        }

        public static AppFlowDefinition ToFlowDefinition(this AppFile appFile, int index)
        {
            // Example: "$Flow Main {" gives "Main". Every "{" anywhere in the line is removed, not
            // just a trailing one. No attributes are read for a flow; only its index range is set.
            string typeName = appFile.Content[index].Replace("$Flow ", string.Empty).Replace("{", string.Empty).Trim();

            AppFlowDefinition result = new AppFlowDefinition
            {
                Index = index,
                IndexRange = AppFileGetIndexRangeEx.GetIndexRange(appFile, index, $"$Flow {typeName}"),
                TypeName = typeName
            };

            return result;
        }

        public static AppStepDefinition ToStepDefinition(this AppFile appFile, int index)
        {
            // Splitting at the first brace separates the type name from any inline attributes.
            // "$Step Reader { CustomName = \"R1\" }" gives the type name "Reader", and the
            // attributes are picked up later from the whole range. A global step, which
            // AddStepsOfFlowDefinition writes by its KeyName, is read back here into TypeName.
            string[] parts = appFile.Content[index].Split(_StartBracketSplitter);

            string typeName = parts[0].Replace("$Step ", string.Empty).Trim();

            AppStepDefinition result = new AppStepDefinition
            {
                Index = index,
                IndexRange = AppFileGetIndexRangeEx.GetIndexRange(appFile, index, $"$Step {typeName}"),
                TypeName = typeName
            };

            if (result.IndexRange.IsValid)
            {
                foreach (AppAttribute currentAttribute in ToAttributesbyRange(appFile, result.IndexRange))
                {
                    switch (currentAttribute.Name)
                    {
                        case "CustomName":
                            result.CustomName = currentAttribute.Value;
                            break;
                        case "PreparedInstance":
                            // bool.TryParse accepts "True" or "False" in any letter case; any
                            // other value is reported, and the property keeps its previous value.
                            if (bool.TryParse(currentAttribute.Value, out bool preparedInstance))
                            {
                                result.IsPreparedInstance = preparedInstance;
                            }
                            else
                            {
                                AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, $"Parameter PreparedInstance is not valid! (Given value = '{currentAttribute.Value}'. Possible values: 'True', 'False')"));
                            }
                            break;
                        case "Pattern":
                            // Patterns.NoPattern has no case here, so a step without a Pattern
                            // attribute keeps the default. The writer never emits NoPattern either.
                            switch (currentAttribute.Value)
                            {
                                case "ConvertToTrigger":
                                    result.Pattern = Patterns.ConvertToTrigger;
                                    break;
                                case "Synchronizer":
                                    result.Pattern = Patterns.Synchronizer;
                                    break;
                                case "Switch":
                                    result.Pattern = Patterns.Switch;
                                    break;
                                case "TaskAsynchronizer":
                                    result.Pattern = Patterns.TaskAsynchronizer;
                                    break;
                                case "Terminator":
                                    result.Pattern = Patterns.Terminator;
                                    break;
                                case "ThreadAsynchronizer":
                                    result.Pattern = Patterns.ThreadAsynchronizer;
                                    break;
                                default:
                                    // An unknown pattern leaves Pattern unchanged, which is the
                                    // default for a new step.
                                    AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, $"Unknown pattern with name '{currentAttribute.Value}' detected!"));
                                    break;
                            }
                            break;
                        case "PatternParameters":
                            result.PatternParameters = currentAttribute.Value;
                            break;
                        case "SingleInstance":
                            if (bool.TryParse(currentAttribute.Value, out bool singleInstance))
                            {
                                result.IsSingleInstance = singleInstance;
                            }
                            else
                            {
                                AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, $"Parameter SingleInstance is not valid! (Given value = '{currentAttribute.Value}'. Possible values: 'True', 'False')"));
                            }
                            break;
                        default:
                            string parameterName = $"Unknown attribute with name '{currentAttribute.Name}' detected!";

                            AppDefinition.Instance.Exceptions.Add(new AppException(currentAttribute.Index, AppExceptionLevels.Error, parameterName));
                            break;
                    }
                }
            }

            return result;
        }

        public static AppWireDefinition ToWireDefinition(this AppFile appFile, int index)
        {
            // Example: "\t$Wire A?out -> B" is trimmed, the prefix is removed, and the split on
            // "->" gives "A?out " and " B"; GetWirePart trims both.
            string definition = appFile.Content[index].Trim().Replace("$Wire ", string.Empty);

            string[] ends = definition.Split(_WireSplitter, System.StringSplitOptions.None);
            // A line with no "->" or with more than one fails here. The error is recorded and null
            // is returned, so callers must handle a null wire.
            if (ends.Length != 2)
            {
                AppDefinition.Instance.Exceptions.Add(new AppException(index, AppExceptionLevels.Error, "Incomplete wire definition ($Wire) detected!"));
                return null;
            }

            return new AppWireDefinition(index)
            {
                Source = GetWirePart(ends[0], index),
                Target = GetWirePart(ends[1], index)
            };
        }
        #endregion


        #region public static Methods
        /// <summary>
        /// Collects every name = "value" pair on each line from StartIndex to EndIndex, both ends
        /// included, in line order. One line can yield several attributes. Names must be word
        /// characters, and an empty value ("") still matches, giving an empty Value.
        /// </summary>
        public static IList<AppAttribute> ToAttributesbyRange(this AppFile appFile, AppIndexRange range)
        {
            List<AppAttribute> attributes = new List<AppAttribute>();

            for (int index = range.StartIndex; index <= range.EndIndex; index++)
            {
                foreach (Match expressionMatch in _AttributeExpression.Matches(appFile.Content[index]))
                {
                    attributes.Add(new AppAttribute
                    {
                        Index = index,
                        Name = expressionMatch.Groups[1].Value.Trim(),
                        Value = expressionMatch.Groups[6].Value.Trim()
                    });
                }
            }

            return attributes;
        }

        /// <summary>
        /// Splits one side of a wire into step and pin. "A?out" gives step "A" and pin "out",
        /// "?out" gives an empty step and pin "out", and "A" gives the step only. "A?b?c" has three
        /// parts, so an error is recorded and both names stay unset.
        /// </summary>
        public static AppWirePart GetWirePart(string wirePartText, int index)
        {
            AppWirePart result = new AppWirePart();

            if (wirePartText.Contains("?"))
            {
                string[] parts = wirePartText.Split(_PinSeparatorSplitter);
                if (parts.Length > 2)
                    AppDefinition.Instance.Exceptions.Add(new AppException(index, AppExceptionLevels.Error, "Wire with to much pins detected!"));
                else
                {
                    result.StepKeyName = parts[0].Trim();
                    result.PinKeyName = parts[1].Trim();
                }
            }
            else
            {
                result.StepKeyName = wirePartText.Trim();
            }

            return result;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Group 1 holds the name and group 6 holds the text between the quotes, which cannot
        /// contain a quote. The other groups only match the whitespace, the "=" and the quote
        /// marks.
        /// </summary>
        private static Regex _AttributeExpression = new Regex(@"(\w+)(\s*)(=)(\s*)(\"")([^\""]*)(\"")", RegexOptions.Singleline);
        /// <summary>
        /// Wire lines are split on the "-&gt;" arrow; an arrow inside a name would produce more
        /// than two ends.
        /// </summary>
        private static string[] _WireSplitter = new string[] { "->" };
        private static readonly char[] _PinSeparatorSplitter = new char[] { '?' };
        private static char[] _StartBracketSplitter = new char[] { '{' };
        #endregion
    }
}
