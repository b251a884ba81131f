/*
 * Wires the source-code generation pipeline. The shared UI-control sender's GenerateCSharpControl
 * event goes to a click handler, then SaveFile, then a queued task asynchronizer that starts
 * PrepareAppBuilderDefinition. From there one branch runs ReflectAssembliesFlow,
 * AbortAppBuilderDefinitionErrors and MakeCodeFileFlow and ends in a Terminator. A second branch
 * passes progress message lists through a slow-down step and a Synchronizer to the presenter.
 * Callers run the constructor, BuildInstances, BuildFlows, then Configure and Initialize, because
 * BuildFlows subscribes to fields that stay null until BuildInstances sets them. The class raises
 * no event of its own.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls.Ribbon;
using DALVIZO.AppDesigner.Contracts;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Senders;
using DALVIZO.AppDesigner.WPF.EventHandler;
using DALVIZO.AppDesigner.Persistance.Steps;
using DALVIZO.AppBuilder.Generator;
using DALVIZO.AppDesigner.WPF.SlowDowns;
using DALVIZO.AppDesigner.WPF.Presenters;

namespace DALVIZO.AppDesigner
{
	public class GenerateSourcecodeFlow
	{
		#region Definitions
		/// <summary>
		/// Set from appBuilder.SingleInstances in BuildInstances rather than created, so this
		/// sender is shared; RenderToolBarButtons takes the same instance for its add-new controls.
		/// </summary>
		private DALVIZO.AppDesigner.WPF.Senders.SendUIControls _SendUIControls = default(DALVIZO.AppDesigner.WPF.Senders.SendUIControls);
		private DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent _HandleButtonClickEvent = default(DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent);
		private DALVIZO.AppDesigner.Persistance.Steps.SaveFile _SaveFile = default(DALVIZO.AppDesigner.Persistance.Steps.SaveFile);
		private DALVIZO.AppBuilder.Generator.PrepareAppBuilderDefinition _PrepareAppBuilderDefinition = default(DALVIZO.AppBuilder.Generator.PrepareAppBuilderDefinition);
		private DALVIZO.AppBuilder.Generator.AbortAppBuilderDefinitionErrors _AbortAppBuilderDefinitionErrors = default(DALVIZO.AppBuilder.Generator.AbortAppBuilderDefinitionErrors);
		private DALVIZO.AppDesigner.WPF.SlowDowns.SlowDownProgressMessages _SlowDownProgressMessages = default(DALVIZO.AppDesigner.WPF.SlowDowns.SlowDownProgressMessages);
		private DALVIZO.AppDesigner.WPF.Presenters.PresentAppProgressMessages _PresentAppProgressMessages = default(DALVIZO.AppDesigner.WPF.Presenters.PresentAppProgressMessages);
		/// <summary>
		/// Both child flows are created in the constructor, so they exist before BuildInstances
		/// forwards appBuilder to them and BuildFlows wires them.
		/// </summary>
		public ReflectAssembliesFlow ReflectAssembliesFlowInstance { get; private set; }
		public MakeCodeFileFlow MakeCodeFileFlowInstance { get; private set; }
		public DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer _AsynchronizeQueueSingleTask = default(DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer);
		/// <summary>
		/// Its type argument List&lt;AppProgressMessage&gt; is the payload of the progress branch
		/// between the slow-down step and the presenter.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.Synchronizer<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppProgressMessage>> _SynchronizeAnything = default(DALVIZO.AppDesigner.Core.Patterns.Synchronizer<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppProgressMessage>>);
		/// <summary>
		/// End of the generation branch: MakeCodeFileFlow's output goes here, and nothing in this
		/// class subscribes to it.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.Terminator _TerminateAnything = default(DALVIZO.AppDesigner.Core.Patterns.Terminator);
		#endregion
		
		public GenerateSourcecodeFlow()
		{
			this.ReflectAssembliesFlowInstance = new ReflectAssembliesFlow();
			this.MakeCodeFileFlowInstance = new MakeCodeFileFlow();
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._SendUIControls = appBuilder.SingleInstances.SendUIControlsInstance;
			this._HandleButtonClickEvent = new DALVIZO.AppDesigner.WPF.EventHandler.HandleButtonClickEvent();
			this._SaveFile = new DALVIZO.AppDesigner.Persistance.Steps.SaveFile();
			this._PrepareAppBuilderDefinition = new DALVIZO.AppBuilder.Generator.PrepareAppBuilderDefinition();
			this._AbortAppBuilderDefinitionErrors = new DALVIZO.AppBuilder.Generator.AbortAppBuilderDefinitionErrors();
			this._SlowDownProgressMessages = new DALVIZO.AppDesigner.WPF.SlowDowns.SlowDownProgressMessages();
			this._PresentAppProgressMessages = new DALVIZO.AppDesigner.WPF.Presenters.PresentAppProgressMessages();
			// Sits between saving the file and preparing the definition, so the click handler and
			// SaveFile run before the hand-off and the rest runs through the task asynchronizer.
			this._AsynchronizeQueueSingleTask = new DALVIZO.AppDesigner.Core.Patterns.TaskAsynchronizer(DALVIZO.AppDesigner.Core.Patterns.TaskLockOptions.QueueSingleTask);
			this._SynchronizeAnything = new DALVIZO.AppDesigner.Core.Patterns.Synchronizer<List<DALVIZO.AppDesigner.Contracts.DataTypes.AppProgressMessage>>();
			this._TerminateAnything = new DALVIZO.AppDesigner.Core.Patterns.Terminator();
			this.ReflectAssembliesFlowInstance.BuildInstances(appBuilder);
			this.MakeCodeFileFlowInstance.BuildInstances(appBuilder);
		}
		
		public void BuildFlows()
		{
			// Entry point of the pipeline; the file is saved before any definition preparation or
			// generation starts.
			this._SendUIControls.GenerateCSharpControl += this._HandleButtonClickEvent.In;
			this._HandleButtonClickEvent.Out += this._SaveFile.DefaultInputPin;
			this._SaveFile.DefaultOutputPin += this._AsynchronizeQueueSingleTask.DefaultInputPin;
			// Progress messages leave PrepareAppBuilderDefinition on their own pin, separate from
			// TriggerOut, so the message branch and the generation branch are wired independently.
			this._PrepareAppBuilderDefinition.MessagesOutputPin += this._SlowDownProgressMessages.In;
			this._PrepareAppBuilderDefinition.TriggerOut += this.ReflectAssembliesFlowInstance.DefaultInputPin;
			this.ReflectAssembliesFlowInstance.DefaultOutputPin += this._AbortAppBuilderDefinitionErrors.DefaultInputPin;
			// The abort step sits between reflection and code-file creation, so MakeCodeFileFlow
			// is reached only through its output pin.
			this._AbortAppBuilderDefinitionErrors.DefaultOutputPin += this.MakeCodeFileFlowInstance.DefaultInputPin;
			this.MakeCodeFileFlowInstance.DefaultOutputPin += this._TerminateAnything.DefaultInputPin;
			this._SlowDownProgressMessages.Out += this._SynchronizeAnything.DefaultInputPin;
			this._SynchronizeAnything.DefaultOutputPin += this._PresentAppProgressMessages.In;
			this._AsynchronizeQueueSingleTask.DefaultOutputPin += this._PrepareAppBuilderDefinition.DefaultInputPin;
			// The child flows build their inner links last; their outer pins were already attached
			// above, which needs only the instances made in BuildInstances.
			this.ReflectAssembliesFlowInstance.BuildFlows();
			this.MakeCodeFileFlowInstance.BuildFlows();
		}
		
		public void Configure(object value)
		{
			// Only the progress presenter and the two child flows receive the configuration value;
			// the other steps here get no Configure call.
			this._PresentAppProgressMessages.Configure(value);
			this.ReflectAssembliesFlowInstance.Configure(value);
			this.MakeCodeFileFlowInstance.Configure(value);
		}
		
		public void Initialize(object value)
		{
			this.ReflectAssembliesFlowInstance.Initialize(value);
			this.MakeCodeFileFlowInstance.Initialize(value);
		}
	}
}
