/*
 * Trims a pin name in place and checks it for spaces, a non-alphanumeric first character and
 * illegal characters. It then either raises ValidOutputPin or shows an error box and raises
 * InvalidOutputPin.
 */
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using System;
using System.Windows;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    public class ValidatePinNameSyntax
    {
        /// <summary>
        /// Checks for legal characters and formatting ...
        /// </summary>
        /// <param name="item"></param>
        public void DefaultInputPin(AppPinItem item)
        {
            string tMessage = string.Empty;

            // The trimmed name is written back to the item, so it stays trimmed even when
            // validation fails.
            item.KeyName = item.KeyName.Trim();

            // Only the first failing check sets the message; an empty name skips the
            // first-character check and goes on to the legal-character check.
            if (item.KeyName.Contains(" "))
                tMessage = "Pin Name: There are no spaces allowed!";
            else if (!string.IsNullOrEmpty(item.KeyName) && !ValidateEx.StartsWithAlphanumric(item.KeyName))
                tMessage = "Pin Name: Starts with illegal character!";
            else if (!ValidateEx.PinNameContainsLegalChars(item.KeyName))
                tMessage = "Pin Name: Contains illegal characted!";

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

        public event Action<AppPinItem> InvalidOutputPin;

        public event Action<AppPinItem> ValidOutputPin;
    }
}
