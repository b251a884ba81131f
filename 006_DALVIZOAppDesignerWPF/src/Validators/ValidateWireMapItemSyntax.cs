/*
 * Checks a wire's source and target step and pin names for spaces, and its pin names for a
 * non-alphanumeric first character and for illegal characters, stopping at the first failure. A
 * valid wire raises ValidOutputPin; otherwise the message is shown in an error box and
 * InvalidOutputPin is raised.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    public class ValidateWireMapItemSyntax
    {
        /// <summary>
        /// Checks for legal characters and formatting ...
        /// </summary>
        /// <param name="item"></param>
        public void DefaultInputPin(AppWireMapItem item)
        {
            string tMessage = string.Empty;

            // All four names must be non-null, since Contains is called on each; step names get
            // only the space check.
            if (item.Source.StepKeyName.Contains(" "))
                tMessage = "Source Step Name: There are no spaces allowed!";
            else if (item.Source.PinKeyName.Contains(" "))
                tMessage = "Source Pin Name: There are no spaces allowed!";
            else if (item.Target.StepKeyName.Contains(" "))
                tMessage = "Target Step Name: There are no spaces allowed!";
            else if (item.Target.PinKeyName.Contains(" "))
                tMessage = "Target Pin Name: There are no spaces allowed!";

            else if (!string.IsNullOrEmpty(item.Source.PinKeyName) && !ValidateEx.StartsWithAlphanumric(item.Source.PinKeyName))
                tMessage = "Source Pin Name: Starts with illegal character!";
            else if (!string.IsNullOrEmpty(item.Target.PinKeyName) && !ValidateEx.StartsWithAlphanumric(item.Target.PinKeyName))
                tMessage = "Target Pin Name: Starts with illegal character!";

            else if (!ValidateEx.PinNameContainsLegalChars(item.Source.PinKeyName))
                tMessage = "Source Pin Name: Contains illegal characted!";
            else if (!ValidateEx.PinNameContainsLegalChars(item.Target.PinKeyName))
                tMessage = "Target Pin Name: Contains illegal characted!";

            // An empty message means every check passed.
            if (string.IsNullOrEmpty(tMessage))
            {
                ValidOutputPin(item);
            }
            else
            {
                MessageBox.Show(tMessage, "Validate syntax", MessageBoxButton.OK, MessageBoxImage.Hand);
                InvalidOutputPin(item);
            }
        }

        public event Action<AppWireMapItem> InvalidOutputPin;

        public event Action<AppWireMapItem> ValidOutputPin;
    }
}
