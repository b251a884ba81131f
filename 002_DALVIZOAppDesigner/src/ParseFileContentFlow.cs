/*
 * Reloads the app definition from file content in a fixed order. A trigger passes through a
 * ThreadAsynchronizer and clears the current definition. Seven parse steps then run in a chain:
 * app settings, code-generation settings, global step definitions, flow definitions, steps of
 * flows, wires and design attributes. TriggerOut is raised at the end. Each step starts only when
 * the previous one fires its output pin, so moving a subscription changes the parse order. The
 * constructor, Configure and Initialize do nothing, and BuildInstances must run before BuildFlows
 * because the fields stay null until then.
 */
using System;

namespace DALVIZO.AppDesigner
{
	public class ParseFileContentFlow
	{
		#region Definitions
		private DALVIZO.AppDesigner.WPF.Clearers.ClearAppDefinition _ClearAppDefinition = default(DALVIZO.AppDesigner.WPF.Clearers.ClearAppDefinition);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseAppSettings _ParseAppSettings = default(DALVIZO.AppDesigner.Persistance.Steps.ParseAppSettings);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseAppCodeGenerationSettings _ParseAppCodeGenerationSettings = default(DALVIZO.AppDesigner.Persistance.Steps.ParseAppCodeGenerationSettings);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseAppGlobalStepDefinitions _ParseAppGlobalStepDefinitions = default(DALVIZO.AppDesigner.Persistance.Steps.ParseAppGlobalStepDefinitions);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseFlowDefinitions _ParseFlowDefinitions = default(DALVIZO.AppDesigner.Persistance.Steps.ParseFlowDefinitions);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseStepsOfFlowDefinitions _ParseStepsOfFlowDefinitions = default(DALVIZO.AppDesigner.Persistance.Steps.ParseStepsOfFlowDefinitions);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseWireDefinitions _ParseWireDefinitions = default(DALVIZO.AppDesigner.Persistance.Steps.ParseWireDefinitions);
		private DALVIZO.AppDesigner.Persistance.Steps.ParseDesignAttributes _ParseDesignAttributes = default(DALVIZO.AppDesigner.Persistance.Steps.ParseDesignAttributes);
		/// <summary>
		/// Public, unlike the steps above; it is the only entry into the chain and is reached
		/// through TriggerIn.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ThreadAsynchronizer _AsynchronizeTrigger = default(DALVIZO.AppDesigner.Core.Patterns.ThreadAsynchronizer);
		#endregion
		
		public ParseFileContentFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._ClearAppDefinition = new DALVIZO.AppDesigner.WPF.Clearers.ClearAppDefinition();
			this._ParseAppSettings = new DALVIZO.AppDesigner.Persistance.Steps.ParseAppSettings();
			this._ParseAppCodeGenerationSettings = new DALVIZO.AppDesigner.Persistance.Steps.ParseAppCodeGenerationSettings();
			this._ParseAppGlobalStepDefinitions = new DALVIZO.AppDesigner.Persistance.Steps.ParseAppGlobalStepDefinitions();
			this._ParseFlowDefinitions = new DALVIZO.AppDesigner.Persistance.Steps.ParseFlowDefinitions();
			this._ParseStepsOfFlowDefinitions = new DALVIZO.AppDesigner.Persistance.Steps.ParseStepsOfFlowDefinitions();
			this._ParseWireDefinitions = new DALVIZO.AppDesigner.Persistance.Steps.ParseWireDefinitions();
			this._ParseDesignAttributes = new DALVIZO.AppDesigner.Persistance.Steps.ParseDesignAttributes();
			// ThreadAsynchronizer with LockedThread: a trigger that arrives while a parse is still
			// running waits for it, so no parse is dropped or aborted.
			this._AsynchronizeTrigger = new DALVIZO.AppDesigner.Core.Patterns.ThreadAsynchronizer(DALVIZO.AppDesigner.Core.Patterns.ThreadOptions.IsBackgroundThread, DALVIZO.AppDesigner.Core.Patterns.ThreadLockOptions.LockedThread);
		}
		
		public void BuildFlows()
		{
			// Clearing is the first link after the asynchronizer, so every parser runs after the
			// current definition has been cleared.
			this._AsynchronizeTrigger.DefaultOutputPin += this._ClearAppDefinition.All;
			this._ClearAppDefinition.Out += this._ParseAppSettings.DefaultInputPin;
			this._ParseAppSettings.DefaultOutputPin += this._ParseAppCodeGenerationSettings.DefaultInputPin;
			this._ParseAppCodeGenerationSettings.DefaultOutputPin += this._ParseAppGlobalStepDefinitions.DefaultInputPin;
			this._ParseAppGlobalStepDefinitions.DefaultOutputPin += this._ParseFlowDefinitions.DefaultInputPin;
			this._ParseFlowDefinitions.DefaultOutputPin += this._ParseStepsOfFlowDefinitions.DefaultInputPin;
			this._ParseStepsOfFlowDefinitions.DefaultOutputPin += this._ParseWireDefinitions.DefaultInputPin;
			this._ParseWireDefinitions.DefaultOutputPin += this._ParseDesignAttributes.DefaultInputPin;
			// The lambda reads TriggerOut when the last parser finishes, not when BuildFlows runs,
			// so handlers added later are still called; one must be attached by then, because
			// Invoke on an event with no handlers throws NullReferenceException.
			this._ParseDesignAttributes.DefaultOutputPin += () => this.TriggerOut.Invoke();
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}
		
		/// <summary>
		/// Hands the trigger to the asynchronizer instead of calling ClearAppDefinition directly,
		/// so every parse goes through its thread and lock options.
		/// </summary>
		public void TriggerIn()
		{
			this._AsynchronizeTrigger.DefaultInputPin();
		}
		
		public event Action TriggerOut;
	}
}
