/*
 * Asks the user in a Yes/No message box whether an item may be removed, and raises Out with the
 * item only on Yes. The caption and message depend on the item's runtime type and, for flow and
 * step map items, on IsRootFlow first and IsFlowStep second. An unknown type throws before any
 * dialog is shown.
 */
using System;
using System.Windows;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Interfaces;

namespace DALVIZO.AppDesigner.WPF.Confirmers
{
    public class ConfirmItemRemove
    {
        public void In(IItem item)
        {
            string caption = string.Empty, message = string.Empty;

            // The type tests run in this order and the first match wins, so an item that passes
            // more than one test gets the earlier message.
            if (item is AppFlowRemarkItem)
            {
                AppFlowRemarkItem flowRemarkItem = (AppFlowRemarkItem)item;

                caption = "Confirm remove of flow remark!";
                message = string.Format("Are you sure to remove the flow remark with caption '{0}'?", flowRemarkItem.Caption);
            }
            else if (item is AppFlowMapItem)
            {
                AppFlowMapItem flowMapItem = (AppFlowMapItem)item;

                // Root flows are named by TypeName, while flow and code steps are named by
                // KeyName. A step that is both a root flow and a flow step gets the root flow
                // text, because IsRootFlow is tested first.
                if (flowMapItem.IsRootFlow)
                {
                    caption = "Confirm remove of root flow!";
                    message = string.Format("Are you sure to remove the root flow of type '{0}'? {1}(Flow steps which are only used in this root flow will become root flows...)", flowMapItem.TypeName, Environment.NewLine);
                }
                else if (flowMapItem.IsFlowStep)
                {
                    caption = "Confirm remove of flow step!";
                    message = string.Format("Are you sure to remove the flow step with name '{0}'? {1}(Flow steps which are only used in this flow step will become root flows...)", flowMapItem.KeyName, Environment.NewLine);
                }
                else
                {
                    caption = "Confirm remove of code step!";
                    message = string.Format("Are you sure to remove the code step with name '{0}'?", flowMapItem.KeyName);
                }
            }
            else if (item is AppStepMapItem)
            {
                AppStepMapItem stepMapItem = (AppStepMapItem)item;

                // Unlike the flow map branch, every step map text names the TypeName and refers to
                // all steps of that type.
                if (stepMapItem.IsRootFlow)
                {
                    caption = "Confirm remove of root flow!";
                    message = string.Format("Are you sure to remove the root flow of type '{0}'? {1}(Flow steps which are only used in this root flow will become root flows...)", stepMapItem.TypeName, Environment.NewLine);
                }
                else if (stepMapItem.IsFlowStep)
                {
                    caption = "Confirm remove of flow step!";
                    message = string.Format("Are you sure to remove all flow steps of type '{0}'? {1}(Flow steps which are only used in these flow steps will become root flows...)", stepMapItem.TypeName, Environment.NewLine);
                }
                else
                {
                    caption = "Confirm remove of code step!";
                    message = string.Format("Are you sure to remove all code steps of type '{0}'?", stepMapItem.TypeName);
                }
            }
            else if (item is AppWireMapItem)
            {
                AppWireMapItem wireMapItem = (AppWireMapItem)item;

                caption = "Confirm remove of wire!";
                // The wire is shown as the source key name, an arrow and the target key name, for
                // example 'A -> B'.
                message = string.Format("Are you sure to remove the wire '{0} -> {1}'?", wireMapItem.Source.KeyName, wireMapItem.Target.KeyName);
            }
            else if (item is AppPinItem)
            {
                AppPinItem pinItem = (AppPinItem)item;

                caption = "Confirm remove of pin!";
                message = string.Format("Are you sure tor remove pin '{0}' and all related wires?", pinItem.KeyName);
            }
            else
                throw new ArgumentException("ConfirmItemRemove: This kind of IItem is not possible!");

            // No is the default button, so pressing Enter keeps the item, and any result other
            // than Yes raises nothing. Out is raised without a null check, so a handler must be
            // attached before a Yes answer.
            if (MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                Out(item);
            }
        }

        public event Action<IItem> Out;
    }
}
