/*
 * Passes a trigger through a Synchronizer to PresentCodeGeneration and raises DefaultOutputPin
 * when the presenter signals Out. BuildInstances must precede BuildFlows, and Configure and
 * Initialize do nothing.
 */
using System;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.Presenters;

namespace DALVIZO.AppDesigner
{
	public class PresentAppSettingsFlow
	{
		#region Definitions
		private DALVIZO.AppDesigner.WPF.Presenters.PresentCodeGeneration _PresentCodeGeneration = default(DALVIZO.AppDesigner.WPF.Presenters.PresentCodeGeneration);
		public DALVIZO.AppDesigner.Core.Patterns.Synchronizer _SynchronizeTrigger = default(DALVIZO.AppDesigner.Core.Patterns.Synchronizer);
		#endregion
		
		public PresentAppSettingsFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._PresentCodeGeneration = new DALVIZO.AppDesigner.WPF.Presenters.PresentCodeGeneration();
			this._SynchronizeTrigger = new DALVIZO.AppDesigner.Core.Patterns.Synchronizer();
		}
		
		public void BuildFlows()
		{
			this._SynchronizeTrigger.DefaultOutputPin += this._PresentCodeGeneration.In;
			// The lambda reads DefaultOutputPin at call time, so a subscriber must be attached
			// before the presenter fires Out.
			this._PresentCodeGeneration.Out += () => this.DefaultOutputPin.Invoke();
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}
		
		public void DefaultInputPin()
		{
			this._SynchronizeTrigger.DefaultInputPin();
		}
		
		public event Action DefaultOutputPin;
	}
}
