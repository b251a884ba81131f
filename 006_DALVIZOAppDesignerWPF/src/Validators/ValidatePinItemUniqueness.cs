using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    /// <summary>
    /// Is used to validate new input.
    /// Before the new input will be set on actual base class it is tested if old user input violates base class conditions ...
    /// </summary>
    public class ValidatePinItemUniqueness
    {
        /// <summary>
        /// Is raised if the pin name exists already and the existing pin shall not be used.
        /// </summary>
        public event Action<AppPinItem, AppPinItem> InvalidOutputPin;

        /// <summary>
        /// Is raised if the pin name is unique, unchanged or the existing pin shall be used.
        /// </summary>
        public event Action<AppPinItem, AppPinItem> ValidOutputPin;

        /// <summary>
        /// Validates the uniqueness of a modified pin name.
        /// </summary>
        /// <param name="oldItem">The pin before modification ...</param>
        /// <param name="newItem">The input value on ui element to be modified ...</param>
        public void DefaultInputPin(AppPinItem oldItem, AppPinItem newItem)
        {
            string message = null;

            // Nothing changed just leave this function
            if (oldItem.KeyName == newItem.KeyName)
            {
                ValidOutputPin(oldItem, newItem);

                return;
            }

            // The lookup uses the new item's parent and direction, so a pin moved to another
            // parent is checked against that parent's pins.
            switch (newItem.Direction)
            {
                case Directions.In:
                    if (newItem.Parent.InputPins.ContainsKey(newItem.KeyName))
                        message = string.Format("Input pin with name '{0}' already exists! Do you want to use the existing pin instead?", newItem.KeyName);
                    break;
                case Directions.Out:
                    if (newItem.Parent.OutputPins.ContainsKey(newItem.KeyName))
                        message = string.Format("Output pin with name '{0}' already exists! Do you want to use the existing pin instead?", newItem.KeyName);
                    break;
                default:
                    // Any direction other than input or output is not handled and throws.
                    throw new NotSupportedException();
            }

            if (!string.IsNullOrEmpty(message))
            {
                // Yes reports the duplicate as valid, which lets the caller reuse the existing
                // pin; No rejects the rename.
                if (MessageBox.Show(message, "Pin name exists already!", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    ValidOutputPin(oldItem, newItem);
                else
                    InvalidOutputPin(oldItem, newItem);
            }
            else
                ValidOutputPin(oldItem, newItem);
        }
    }
}
