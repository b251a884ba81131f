/*
 * Guards a later part of the generation chain. Control passes on only when the shared
 * AppBuilderDefinition holds no Error-level messages. Any exception thrown further down the chain
 * is turned into error messages instead of leaving this method.
 */
using System;
using System.Linq;
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator
{
    public class AbortAppBuilderDefinitionErrors
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;
            // Only Error-level messages count, so Debug messages logged by earlier steps never
            // block the chain.
            var tMessages = tAppBuilderDefinition.Messages.Where(w => w.MessageLevel == AppMessages.Error).ToList();
            if (tMessages.Count != 0)
            {
                tAppBuilderDefinition.AddMessage(AppMessages.Error, "The following steps can't be done if errors occoured! Abort ...");
            }
            else
            {
                // DefaultOutputPin runs its subscribed downstream steps synchronously, so this try
                // also covers exceptions thrown deep inside those steps.
                try
                {
                    DefaultOutputPin();
                }
                catch (Exception e)
                {
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, "The following steps can't be done because of errors!");
                    // The exception text is logged after the generic line, so the message list
                    // shows the cause right below the summary.
                    tAppBuilderDefinition.AddMessage(AppMessages.Error, e.Message);
                }
            }
        }

        #endregion

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion
    }
}
