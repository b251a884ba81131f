/*
 * Holds the edit loop for an AppStepMapItem and emits a pair of step map items once an edit passes
 * both checks. The original waits on InputPin1 of JoinTwoStepMapItems while its clone is edited in
 * EditMapItemBase. The result must pass ValidateMapItemBaseProperties, is turned back into a step
 * map item on InputPin2, and the joined pair must pass ValidateStepMapItemUniqueness. Either
 * failure returns the work to the editor, and DefaultOutputPin fires only for a pair that passed
 * both.
 */
using System;
using DALVIZO.AppDesigner;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Cloners;
using DALVIZO.AppDesigner.WPF.Editors;
using DALVIZO.AppDesigner.WPF.Validators;
using DALVIZO.AppDesigner.WPF.TypeConverters;
using DALVIZO.AppDesigner.WPF.Joiners;
using DALVIZO.AppDesigner.WPF.Splitters;

namespace DALVIZO.AppDesigner
{
	public class EditStepMapItemValuesFlow
	{
		private DALVIZO.AppDesigner.WPF.Cloners.CloneStepMapItem _CloneStepMapItem = null;
		private DALVIZO.AppDesigner.WPF.Editors.EditMapItemBase _EditMapItemBase = null;
		private DALVIZO.AppDesigner.WPF.Validators.ValidateMapItemBaseProperties _ValidateMapItemBaseProperties = null;
		private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToStepMapItem _ConvertToStepMapItem = null;
		private DALVIZO.AppDesigner.WPF.Joiners.JoinTwoStepMapItems _JoinTwoStepMapItems = null;
		private DALVIZO.AppDesigner.WPF.Validators.ValidateStepMapItemUniqueness _ValidateStepMapItemUniqueness = null;
		private DALVIZO.AppDesigner.WPF.Splitters.SplitTwoStepMapItems _SplitTwoStepMapItems = null;
		/// <summary>
		/// Its output is wired only to the joiner's ResetInputPin, so every item given to
		/// DefaultInputPin resets the joiner.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem> _ConvertAnythingToTrigger1 = null; 

		public EditStepMapItemValuesFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			_CloneStepMapItem = new DALVIZO.AppDesigner.WPF.Cloners.CloneStepMapItem();
			_EditMapItemBase = new DALVIZO.AppDesigner.WPF.Editors.EditMapItemBase();
			_ValidateMapItemBaseProperties = new DALVIZO.AppDesigner.WPF.Validators.ValidateMapItemBaseProperties();
			_ConvertToStepMapItem = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToStepMapItem();
			_JoinTwoStepMapItems = new DALVIZO.AppDesigner.WPF.Joiners.JoinTwoStepMapItems();
			_ValidateStepMapItemUniqueness = new DALVIZO.AppDesigner.WPF.Validators.ValidateStepMapItemUniqueness();
			_SplitTwoStepMapItems = new DALVIZO.AppDesigner.WPF.Splitters.SplitTwoStepMapItems();
			_ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem>();
		}
		
		public void BuildFlows() 
		{
			_CloneStepMapItem.DefaultOutputPin += _EditMapItemBase.DefaultInputPin;
			_EditMapItemBase.DefaultOutputPin += _ValidateMapItemBaseProperties.DefaultInputPin;
			_ValidateMapItemBaseProperties.InvalidOutputPin += _EditMapItemBase.DefaultInputPin;
			// Unlike the flow map version, the converter here is entered on MapItemBaseInputPin.
			_ValidateMapItemBaseProperties.ValidOutputPin += _ConvertToStepMapItem.MapItemBaseInputPin;
			_ConvertAnythingToTrigger1.DefaultOutputPin += _JoinTwoStepMapItems.ResetInputPin;
			_ConvertToStepMapItem.Out += _JoinTwoStepMapItems.InputPin2;
			_JoinTwoStepMapItems.OutputPin += _ValidateStepMapItemUniqueness.DefaultInputPin;
			// DefaultOutputPin is raised without a null check. EditCodeStepStepMapItemFlow
			// subscribes to it before any edit can run.
			_ValidateStepMapItemUniqueness.ValidOutputPin += (a0, a1) => DefaultOutputPin(a0, a1);
			// A pair that is not unique is split. The reset and the first item go back to the
			// joiner, and the second item returns to the editor for another attempt against the
			// same original.
			_ValidateStepMapItemUniqueness.InvalidOutputPin += _SplitTwoStepMapItems.InputPin;
			_SplitTwoStepMapItems.ResetOutputPin += _JoinTwoStepMapItems.ResetInputPin;
			_SplitTwoStepMapItems.OutputPin1 += _JoinTwoStepMapItems.InputPin1;
			_SplitTwoStepMapItems.OutputPin2 += _EditMapItemBase.DefaultInputPin;
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}

		public event Action<DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem> DefaultOutputPin;
		/// <summary>
		/// The reset must come before the original is stored on InputPin1, or it would follow it.
		/// The original must be stored before cloning starts the edit that ends on InputPin2.
		/// </summary>
		public void DefaultInputPin(DALVIZO.AppDesigner.Contracts.DataTypes.AppStepMapItem input1)
		{
			_ConvertAnythingToTrigger1.DefaultInputPin(input1);
			_JoinTwoStepMapItems.InputPin1(input1);
			_CloneStepMapItem.DefaultInputPin(input1);
		}
	}
}
