/*
 * Routes a trigger through a Synchronizer to PresentExceptions and raises TriggerOut when that
 * presenter fires Out. It has the same shape as PresentAppSettingsFlow but names its pins
 * TriggerIn and TriggerOut.
 */
using System;
using DALVIZO.AppDesigner.WPF;
using DALVIZO.AppDesigner.WPF.Presenters;
using DALVIZO.AppDesigner.WPF.ConvertTypes;
using DALVIZO.AppDesigner.Contracts;

namespace DALVIZO.AppDesigner
{
	public class PresentExceptionsFlow
	{
		#region Definitions
		private DALVIZO.AppDesigner.WPF.Presenters.PresentExceptions _PresentExceptions = default(DALVIZO.AppDesigner.WPF.Presenters.PresentExceptions);
		public DALVIZO.AppDesigner.Core.Patterns.Synchronizer _SynchronizeTrigger = default(DALVIZO.AppDesigner.Core.Patterns.Synchronizer);
		#endregion
		
		public PresentExceptionsFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			this._PresentExceptions = new DALVIZO.AppDesigner.WPF.Presenters.PresentExceptions();
			this._SynchronizeTrigger = new DALVIZO.AppDesigner.Core.Patterns.Synchronizer();
		}
		
		public void BuildFlows()
		{
			this._SynchronizeTrigger.DefaultOutputPin += this._PresentExceptions.In;
			// TriggerOut is read when PresentExceptions fires, so it needs a subscriber by then or
			// Invoke throws NullReferenceException.
			this._PresentExceptions.Out += () => this.TriggerOut.Invoke();
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}
		
		public void TriggerIn()
		{
			this._SynchronizeTrigger.DefaultInputPin();
		}
		
		public event Action TriggerOut;
	}
}
