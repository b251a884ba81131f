/*
 * Decides whether renaming a step map item from oldItem to newItem may proceed, looking for
 * clashes in the cached list of step map items. Root flows are matched by TypeName, and any clash
 * is refused. Flow steps are matched by TypeName and global code steps by KeyName; a clash with
 * another item lets the user choose to switch to it. The outcome is one of the two events, raised
 * with both items.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System.Linq;
using System.Windows;
using System;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    public class ValidateStepMapItemUniqueness
    {
        public void DefaultInputPin(AppStepMapItem oldItem, AppStepMapItem newItem)
        {
            // An unchanged key is accepted without any search.
            if (oldItem.KeyName == newItem.KeyName) OK(oldItem, newItem);
            else
            {
                // special handling for root flow ...
                if (oldItem.IsRootFlow)
                {
                    // The search does not exclude oldItem, so any cached item with the new
                    // TypeName refuses the rename.
                    AppStepMapItem tMatchItem = Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.FirstOrDefault(w => w.TypeName == newItem.TypeName);
                    if (tMatchItem != null)
                    {
                        // Step with current name already exists: Message-Box and reset ...
                        Notok(string.Format("Flow or Code Step with name '{0}' exists already! Specidfy a different name for this root flow ...", newItem.TypeName), oldItem, newItem);
                    }
                    else
                    {
                        // do the rename
                        OK(oldItem, newItem);
                    }
                }
                // normal step handling ...
                else if (oldItem.IsFlowStep)
                {
                    AppStepMapItem tMatchStepMapItem = Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.FirstOrDefault(w => w.TypeName == newItem.TypeName);
                    // A match that is oldItem itself is not a clash, so renaming flow 'A' to 'B'
                    // prompts only if a different cached item already has TypeName 'B'.
                    if (tMatchStepMapItem != null && tMatchStepMapItem != oldItem)
                    {
                        // there is some mapitem already with the new typename ... offer to migrate to it;
                        string tMsg = $"Step of type '{newItem.TypeName}' exists already! Do you want to use the existing item instead? (Flow definition '{oldItem.TypeName}' will be removed)";
                        Migrate(tMsg, oldItem, newItem);
                    }
                    else
                        OK(oldItem, newItem);
                }
                // global defined code steps
                else
                {
                    // Only global code steps count here, matched by the new KeyName rather than by
                    // TypeName.
                    AppStepMapItem tMatchStepMapItem = Cache<System.Collections.Generic.List<AppStepMapItem>>.Value.FirstOrDefault(w => w.KeyName == newItem.KeyName && w.IsGlobalDefined);
                    if (tMatchStepMapItem != null && tMatchStepMapItem != oldItem)
                    {
                        string tMsg = $"Global defined Code Step with name ('{newItem.KeyName}') exists already! Do you want to switch to the existing step?";
                        Migrate(tMsg, oldItem, newItem);
                    }    
                    else
                        OK(oldItem, newItem);
                }
            }
        }

        /// <summary>
        /// Yes raises ValidOutputPin, meaning the caller should switch to the existing item; No
        /// raises InvalidOutputPin, and No is the default button.
        /// </summary>
        private void Migrate(string tMsg, AppStepMapItem oldItem, AppStepMapItem newItem)
        {
            MessageBoxResult result = MessageBox.Show(tMsg, "Validate uniqueness", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                // migrate
                ValidOutputPin(oldItem, newItem);
            }
            else
            {
                InvalidOutputPin(oldItem, newItem);
            }
        }

        private void Notok(string tMsg, AppStepMapItem oldItem, AppStepMapItem newItem)
        {
            MessageBox.Show(tMsg, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Hand);
            InvalidOutputPin(oldItem, newItem);
        }

        private void OK(AppStepMapItem oldItem, AppStepMapItem newItem)
        {
            ValidOutputPin(oldItem, newItem);
        }

        /// <summary>
        /// Both events take oldItem then newItem; subscribers must be attached before
        /// DefaultInputPin runs, as the events are invoked without a null check.
        /// </summary>
        public event Action<AppStepMapItem, AppStepMapItem> InvalidOutputPin;

        public event Action<AppStepMapItem, AppStepMapItem> ValidOutputPin;
    }
}
