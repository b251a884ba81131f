/*
 * Logs, disposes the shared assemblies collection and sets it to null, then passes control on.
 * Every step that reads Assemblies, such as the class, method and event lookups, must run before
 * this one.
 */
using DALVIZO.AppBuilder.Generator.DataTypes;
using DALVIZO.AppDesigner.Contracts.Enumerators;

namespace DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps
{
    public class UnloadAppAssemblies
    {
        #region Public Methods

        public void DefaultInputPin()
        {
            var tAppBuilderDefinition = AppBuilderDefinition.Instance;

            tAppBuilderDefinition.AddMessage(AppMessages.Debug, "Unloading assemblies.");

            tAppBuilderDefinition.Assemblies.Dispose();
            tAppBuilderDefinition.Assemblies = null;
            
            DefaultOutputPin();
        }

        #endregion Public Methods

        #region Public Events

        public event System.Action DefaultOutputPin;

        #endregion Public Events
    }
}
