/*
 * Holds the edit loop for an AppFlowMapItem and emits a pair of flow map items once an edit passes
 * two checks. The incoming item is kept in JoinTwoFlowMapItems on InputPin1 while a clone goes to
 * EditMapItemBase. The edited base is checked by ValidateMapItemBaseProperties, converted back to
 * a flow map item and joined on InputPin2. ValidateFlowMapItemUniqueness then checks the joined
 * pair. A failed check at either stage leads back to EditMapItemBase, so editing repeats until a
 * result passes, and only then is DefaultOutputPin raised.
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
	public class EditFlowMapItemValuesFlow
	{
		private DALVIZO.AppDesigner.WPF.Cloners.CloneFlowMapItem _CloneFlowMapItem = null;
		private DALVIZO.AppDesigner.WPF.Editors.EditMapItemBase _EditMapItemBase = null;
		private DALVIZO.AppDesigner.WPF.Validators.ValidateMapItemBaseProperties _ValidateMapItemBaseProperties = null;
		private DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem _ConvertToFlowMapItem = null;
		private DALVIZO.AppDesigner.WPF.Joiners.JoinTwoFlowMapItems _JoinTwoFlowMapItems = null;
		private DALVIZO.AppDesigner.WPF.Validators.ValidateFlowMapItemUniqueness _ValidateFlowMapItemUniqueness = null;
		private DALVIZO.AppDesigner.WPF.Splitters.SplitTwoFlowMapItems _SplitTwoFlowMapItems = null;
		/// <summary>
		/// The trigger's only subscriber is the joiner's ResetInputPin, so each incoming item
		/// resets the joiner.
		/// </summary>
		public DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> _ConvertAnythingToTrigger1 = null; 

		public EditFlowMapItemValuesFlow()
		{
		}
		
		public void BuildInstances(AppBuilder appBuilder)
		{
			_CloneFlowMapItem = new DALVIZO.AppDesigner.WPF.Cloners.CloneFlowMapItem();
			_EditMapItemBase = new DALVIZO.AppDesigner.WPF.Editors.EditMapItemBase();
			_ValidateMapItemBaseProperties = new DALVIZO.AppDesigner.WPF.Validators.ValidateMapItemBaseProperties();
			_ConvertToFlowMapItem = new DALVIZO.AppDesigner.WPF.TypeConverters.ConvertToFlowMapItem();
			_JoinTwoFlowMapItems = new DALVIZO.AppDesigner.WPF.Joiners.JoinTwoFlowMapItems();
			_ValidateFlowMapItemUniqueness = new DALVIZO.AppDesigner.WPF.Validators.ValidateFlowMapItemUniqueness();
			_SplitTwoFlowMapItems = new DALVIZO.AppDesigner.WPF.Splitters.SplitTwoFlowMapItems();
			_ConvertAnythingToTrigger1 = new DALVIZO.AppDesigner.Core.Patterns.ConvertToTrigger<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem>();
		}
		
		public void BuildFlows() 
		{
			_CloneFlowMapItem.DefaultOutputPin += _EditMapItemBase.DefaultInputPin;
			_EditMapItemBase.DefaultOutputPin += _ValidateMapItemBaseProperties.DefaultInputPin;
			_ValidateMapItemBaseProperties.InvalidOutputPin += _EditMapItemBase.DefaultInputPin;
			
			_ConvertAnythingToTrigger1.DefaultOutputPin += _JoinTwoFlowMapItems.ResetInputPin;
			_ValidateMapItemBaseProperties.ValidOutputPin += _ConvertToFlowMapItem.MapItemBase;
			_ConvertToFlowMapItem.Out += _JoinTwoFlowMapItems.InputPin2;
			_JoinTwoFlowMapItems.OutputPin += _ValidateFlowMapItemUniqueness.DefaultInputPin;
			// On a uniqueness failure, the splitter resets the joiner and puts the first item back
			// on InputPin1. It then sends the second item to the editor, so the next attempt is
			// joined against the same first item.
			_ValidateFlowMapItemUniqueness.InvalidOutputPin += _SplitTwoFlowMapItems.InputPin;
			_SplitTwoFlowMapItems.ResetOutputPin += _JoinTwoFlowMapItems.ResetInputPin;
			_SplitTwoFlowMapItems.OutputPin1 += _JoinTwoFlowMapItems.InputPin1;
			_SplitTwoFlowMapItems.OutputPin2 += _EditMapItemBase.DefaultInputPin;
			// DefaultOutputPin is raised without a null check, so the owner must subscribe before
			// a valid edit arrives. EditCodeStepFlowMapItemFlow does this in its BuildFlows.
			_ValidateFlowMapItemUniqueness.ValidOutputPin += (a0, a1) => DefaultOutputPin(a0, a1);
		}
		
		public void Configure(object value)
		{
		}
		
		public void Initialize(object value)
		{
		}

		public event Action<DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem, DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem> DefaultOutputPin;
		/// <summary>
		/// Call order matters here. The trigger first pulses ResetInputPin, then the original is
		/// stored on InputPin1, and only then does the clone start the edit whose valid result
		/// lands on InputPin2. Swapping the first two calls would send the reset after the original
		/// had been stored.
		/// </summary>
		public void DefaultInputPin(DALVIZO.AppDesigner.Contracts.DataTypes.AppFlowMapItem input1)
		{
			_ConvertAnythingToTrigger1.DefaultInputPin(input1);
			_JoinTwoFlowMapItems.InputPin1(input1);
			_CloneFlowMapItem.DefaultInputPin(input1);
		}
	}
}
