/*
 * Starts a generation run by replacing the shared AppBuilderDefinition singleton with a fresh one
 * and logging a first debug message. It then hands the message collection to MessagesOutputPin
 * subscribers and fires TriggerOut.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using System;
using System.Collections.ObjectModel;

namespace DALVIZO.AppBuilder.Generator
{
    public class PrepareAppBuilderDefinition
    {
        public void DefaultInputPin()
        {
            // Messages and file content from any previous run are dropped with the old instance.
            AppBuilderDefinition.Instance = new AppBuilderDefinition();

            AppBuilderDefinition.Instance.Messages.Add(new AppProgressMessage(DateTime.Now, AppMessages.Debug, "App definition prepared for source code generation .."));

            // Subscribers receive the live ObservableCollection, so they can observe messages that
            // later steps add.
            MessagesOutputPin(AppBuilderDefinition.Instance.Messages);

            TriggerOut();
        }

        public event Action<ObservableCollection<global::DALVIZO.AppDesigner.Contracts.DataTypes.AppProgressMessage>> MessagesOutputPin;

        public event Action TriggerOut;
    }
}
