using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Validators
{
    /// <summary>
    /// Is used to validate new input.
    /// Before the new input will be set on actual base class it is tested if old user input violates base class conditions ...
    /// </summary>
    public class ValidateFlowMapItemUniqueness
    {
        /// <summary>
        /// Is raised if the new item violates uniqueness.
        /// </summary>
        public event Action<AppFlowMapItem, AppFlowMapItem> InvalidOutputPin;

        /// <summary>
        /// Is raised if the new item is unique or nothing relevant changed.
        /// </summary>
        public event Action<AppFlowMapItem, AppFlowMapItem> ValidOutputPin;

        /// <summary>
        /// Validates the uniqueness of a modified flow map item.
        /// </summary>
        /// <param name="oldItem">The item before modification ...</param>
        /// <param name="newItem">The input value on ui element to be modified ...</param>
        public void DefaultInputPin(AppFlowMapItem oldItem, AppFlowMapItem newItem)
        {
            // Unchanged type name, custom name and global flag count as valid even if the key name
            // differs, so key uniqueness is not checked in that case.
            if (oldItem.TypeName == newItem.TypeName
                && oldItem.CustomName == newItem.CustomName
                && oldItem.IsGlobalDefined == newItem.IsGlobalDefined)
            {
                ValidOutputPin(oldItem, newItem);
                return;
            }

            string message;
            // Every check below runs even after an earlier one fails, so several error boxes can
            // appear for one input.
            var delegateToDo = true;
            // An empty old type name means the item is being created, not renamed.
            var isNewItemType = string.IsNullOrEmpty(oldItem.TypeName);

            if (isNewItemType)
            {
                if (oldItem.IsRootFlow)
                {
                    // A new root flow only has to avoid existing flow type names, since it has no
                    // parent flow.
                    if (AppDefinition.Instance.FlowDefinitions.ContainsKey(newItem.TypeName))
                    {
                        message = $"Flow of type '{newItem.TypeName}' exists already! Use a different name ...";

                        MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                        delegateToDo = false;
                    }
                }
                else if (oldItem.IsFlowStep)
                {
                    if (AppDefinition.Instance.FlowDefinitions.ContainsKey(newItem.TypeName))
                    {
                        message = $"Flow of type '{newItem.TypeName}' exists already! Use a different name or drag & drop the desired flow step from flow map or step map to add ...";

                        MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                        delegateToDo = false;
                    }

                    var pFlow = oldItem.ParentFlowMapItem;

                    // The message shows the type name although the lookup is by key name.
                    if (pFlow.Children.ContainsKey(newItem.KeyName))
                    {
                        message = $"A step with same key name ('{newItem.TypeName}') exists already! Use a different key name ...";

                        MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                        delegateToDo = false;
                    }
                }
                else
                {
                    // Code steps are matched on type name and the global flag together, so a
                    // global and a local step may share a type name.
                    var target = Cache<List<AppStepMapItem>>.Value.FirstOrDefault(w => w.TypeName == newItem.TypeName && w.IsGlobalDefined == newItem.IsGlobalDefined);
                    if (target != null)
                    {
                        message = $"Code step of type '{newItem.TypeName}' exists already! Use a different name or drag & drop the desired code step from flow map or step map to add ...";

                        MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                        delegateToDo = false;
                    }

                    var pFlow = oldItem.ParentFlowMapItem;

                    if (pFlow.Children.ContainsKey(newItem.KeyName))
                    {
                        message = $"This code step '{newItem.TypeName}' exists already! Use a different key name ...";

                        MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                        delegateToDo = false;
                    }
                }
            }
            else
            {
                // A renamed root flow or flow step renames its flow, so the new type name must not
                // be taken by another flow.
                if ((oldItem.IsRootFlow || oldItem.IsFlowStep) && oldItem.TypeName != newItem.TypeName
                    && AppDefinition.Instance.FlowDefinitions.ContainsKey(newItem.TypeName))
                {
                    message = $"Flow of type '{newItem.TypeName}' exists already! Use a different name ...";

                    MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                    delegateToDo = false;
                }

                // Root flows have no parent flow, so only other steps are checked for the key name.
                if (!oldItem.IsRootFlow)
                {
                    var pFlow = oldItem.ParentFlowMapItem;

                    if (pFlow.Children.ContainsKey(newItem.KeyName))
                    {
                        // Finding the item itself under the new key is not a conflict; only a
                        // different step holding that key is.
                        if (pFlow.Children[newItem.KeyName] != oldItem)
                        {
                            // The same step can be in one flow several times, anyway with different keynames ...
                            // This case should affect only changing names of keys that can be very complicated.
                            // Because keys can be changed the following scenario is not detected:

                            // Step1 has key name Step1 and step2 ...
                            //  - Step2 can be renamed to Step1.
                            //  - Step1 can be renamed to Step2.
                            // Result:
                            //  - 2 steps with key name Step2 exists in same flow which causes an unexpected behaviour ...

                            message = $"This code step '{newItem.TypeName}' exists already! Use a different key name ...";

                            MessageBox.Show(message, "Validate uniqueness", MessageBoxButton.OK, MessageBoxImage.Error);

                            delegateToDo = false;
                        }
                    }
                }
            }

            // Exactly one of the two events is raised per call; both must have subscribers or a
            // null reference is thrown.
            if (delegateToDo)
                ValidOutputPin(oldItem, newItem);
            else
                InvalidOutputPin(oldItem, newItem);
        }
    }
}
