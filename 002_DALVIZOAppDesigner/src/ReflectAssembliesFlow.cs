/*
 * Runs the reflection steps of code generation as a fixed chain. It loads the app assemblies,
 * finds class infos, then method infos, then event infos, unloads the assemblies and raises
 * DefaultOutputPin. GenerateSourcecodeFlow drives it from PrepareAppBuilderDefinition and sends
 * its output to AbortAppBuilderDefinitionErrors. This flow has no asynchronizer of its own.
 */
using System;
using DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps;

namespace DALVIZO.AppDesigner
{
	public class ReflectAssembliesFlow
	{
		#region Definitions
		private DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.LoadAppAssemblies _LoadAppAssemblies = default(DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.LoadAppAssemblies);
		private DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassInfos _FindAppCodeClassInfos = default(DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassInfos);
		private DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassMethodInfos _FindAppCodeClassMethodInfos = default(DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassMethodInfos);
		private DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassEventInfos _FindAppCodeClassEventInfos = default(DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassEventInfos);
		private DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.UnloadAppAssemblies _UnloadAppAssemblies = default(DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.UnloadAppAssemblies);
		#endregion
		
		public ReflectAssembliesFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._LoadAppAssemblies = new DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.LoadAppAssemblies();
			this._FindAppCodeClassInfos = new DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassInfos();
			this._FindAppCodeClassMethodInfos = new DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassMethodInfos();
			this._FindAppCodeClassEventInfos = new DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.FindAppCodeClassEventInfos();
			this._UnloadAppAssemblies = new DALVIZO.AppBuilder.Generator.ReflectAssembliesSteps.UnloadAppAssemblies();
		}
		
		public void BuildFlows()
		{
			this._LoadAppAssemblies.DefaultOutputPin += this._FindAppCodeClassInfos.DefaultInputPin;
			this._FindAppCodeClassInfos.DefaultOutputPin += this._FindAppCodeClassMethodInfos.DefaultInputPin;
			// Unloading is subscribed last, so all three find steps run before the assemblies are
			// unloaded.
			this._FindAppCodeClassMethodInfos.DefaultOutputPin += this._FindAppCodeClassEventInfos.DefaultInputPin;
			this._FindAppCodeClassEventInfos.DefaultOutputPin += this._UnloadAppAssemblies.DefaultInputPin;
			// The lambda reads the event at call time, so it needs a subscriber before unloading
			// completes; GenerateSourcecodeFlow attaches one in its BuildFlows.
			this._UnloadAppAssemblies.DefaultOutputPin += () => this.DefaultOutputPin.Invoke();
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}
		
		/// <summary>
		/// Only forwards to the load step, so calling it before BuildInstances would hit a null
		/// field.
		/// </summary>
		public void DefaultInputPin()
		{
			this._LoadAppAssemblies.DefaultInputPin();
		}
		
		public event Action DefaultOutputPin;
	}
}
