using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    /// <summary>
    /// Is used to validate new input.
    /// Before the new input will be set on actual base class it is tested if old user input violates base class conditions ...
    /// </summary>
    public class ValidateMapItemBaseProperties
    {
        /// <summary>
        /// Is raised if the properties of the map item are invalid.
        /// </summary>
        public event Action<AppMapItemBase> InvalidOutputPin;

        /// <summary>
        /// Is raised with trimmed names if the properties of the map item are valid.
        /// </summary>
        public event Action<AppMapItemBase> ValidOutputPin;

        /// <summary>
        /// Validates the syntax of type name and custom name of a map item.
        /// </summary>
        /// <param name="mapItem">The input value on ui element to be modified ...</param>
        public void DefaultInputPin(AppMapItemBase mapItem)
        {
            var message = string.Empty;
            // Throws when TypeName or CustomName is null, because Trim is called without a check.
            var typeName = mapItem.TypeName.Trim();
            var customName = mapItem.CustomName.Trim();

            // A custom name equal to the type name adds nothing and is cleared, so it skips the
            // custom name checks below.
            if (typeName == customName)
                customName = string.Empty;

            // Checks run in order and only the first failing rule is reported.
            if (string.IsNullOrEmpty(typeName))
                message = "Type Name: Value is missing!";
            else if (typeName.Contains(" "))
                message = "Type Name: There are no spaces allowed!";
            else if (typeName.Length < 2)
                message = "Type Name: Value is to short! (In minimum 2 characters)";
            else if (!ValidateEx.StartsWithAlphanumric(typeName))
                message = "Type Name: Starts with illegal character!";
            else if (mapItem.IsFlowStep && !ValidateEx.FlowStepTypeNameContainsLegalChars(typeName))
                message = "Type Name: Contains illegal character!";
            else if (!mapItem.IsFlowStep && !ValidateEx.CodeStepTypeNameContainsLegalChars(typeName))
                message = "Type Name: Contains illegal character!";
            else if (mapItem.Pattern == Patterns.Terminator && mapItem.IsSingleInstance)
                message = "Single instance: A terminater pattern based step can't be used as single instance because datatypes depends on previous step. => Unselect single instance";
            else if (!string.IsNullOrEmpty(customName))
            {
                // A custom name on a step map item is only accepted when it is global; flow map
                // items pass this check.
                if (mapItem is AppStepMapItem && !mapItem.IsGlobalDefined)
                    message = "Custom Name: Property is only possible for global defined steps!";
                else if (customName.Contains(" "))
                    message = "Custom Name: There are no spaces allowed!";
                else if (customName.Length < 2)
                    message = "Custom Name: Value is to short! (In minimum 2 characters)";
                else if (!ValidateEx.StartsWithAlphanumric(customName))
                    message = "Custom Name: Starts with illegal character!";
                else if (!ValidateEx.StepCustomNameContainsLegalChars(customName))
                    message = "Custom Name: Contains illegal character!";
            }

            if (string.IsNullOrEmpty(message))
            {
                // The trimmed values are written back only on success, so an invalid item keeps
                // its untrimmed input.
                mapItem.TypeName = typeName;
                mapItem.CustomName = customName;

                ValidOutputPin(mapItem);
            }
            else
            {
                MessageBox.Show(message, "Validate syntax", MessageBoxButton.OK, MessageBoxImage.Error);

                InvalidOutputPin(mapItem);
            }
        }
    }
}
