/*
 * Runs an edit-and-validate loop for a pin item. An incoming item is cloned and passed through a
 * synchronizer to the editor. The edited result is checked for name syntax and then, joined with
 * the original, for uniqueness. A failure in either check sends an item back through the
 * synchronizer to the editor, so editing repeats until both checks pass and DefaultOutputPin
 * raises the joined pair. BuildInstances must run before BuildFlows, and both must run before
 * DefaultInputPin.
 */
#pragma warning disable // design

using System;

using DALVIZO.AppBuilder.Generator;

using DALVIZO.AppDesigner.Core.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;

using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.BaseClasses;

using DALVIZO.AppDesigner.WPF.Joiners;
using DALVIZO.AppDesigner.WPF.Cloners;
using DALVIZO.AppDesigner.WPF.Editors;
using DALVIZO.AppDesigner.WPF.Validators;
using DALVIZO.AppDesigner.WPF.Splitters;

namespace DALVIZO.AppDesigner
{
    public class EditPinItemValuesFlow	
    {
	
    JoinTwoPinItems _Join1 = null;
    ClonePinItem _ClonePinItem = null;
    EditPinItem _EditPinItem = null;
    ValidatePinNameSyntax _ValidatePinNameSyntax = null;
    SplitTwoPinItems _SplitTwoPinItems = null;
    ValidatePinItemUniqueness _ValidatePinItemUniqueness = null;
		
        public ConvertToTrigger<AppPinItem> _ConvertAnythingToTrigger1 = null;
        /// <summary>
        /// Collects the three inputs that lead back into the editor: the fresh clone, an edit with
        /// bad name syntax, and the second output of a pair that failed uniqueness.
        /// </summary>
        public Synchronizer<AppPinItem> _SynchronizeAnything = null;
        public EditPinItemValuesFlow ()
        {
        }
        public void BuildInstances(AppBuilder appBuilder)
        {
            _Join1 = new JoinTwoPinItems ();
            _ClonePinItem = new ClonePinItem ();
            _EditPinItem = new EditPinItem ();
            _ValidatePinNameSyntax = new ValidatePinNameSyntax ();
            _SplitTwoPinItems = new SplitTwoPinItems ();
            _ValidatePinItemUniqueness = new ValidatePinItemUniqueness ();
            _ConvertAnythingToTrigger1 = new ConvertToTrigger<AppPinItem> ();
            _SynchronizeAnything = new Synchronizer<AppPinItem> ();
        	
        }
        public void BuildFlows()
        {
            _ClonePinItem.DefaultOutputPin += _SynchronizeAnything.DefaultInputPin;
            _EditPinItem.DefaultOutputPin += _ValidatePinNameSyntax.DefaultInputPin;
            _ValidatePinNameSyntax.InvalidOutputPin += _SynchronizeAnything.DefaultInputPin;
            _ConvertAnythingToTrigger1.DefaultOutputPin += _Join1.ResetInputPin;
            _ValidatePinNameSyntax.ValidOutputPin += _Join1.InputPin2;
            _Join1.OutputPin += _ValidatePinItemUniqueness.DefaultInputPin;
            // On a uniqueness failure, the splitter's reset output resets the join. Its first
            // output refills join input 1 and its second goes back to the editor, so a later valid
            // edit arriving on input 2 meets a fresh join.
            _SplitTwoPinItems.ResetOutputPin += _Join1.ResetInputPin;
            _ValidatePinItemUniqueness.InvalidOutputPin += _SplitTwoPinItems.InputPin;
            _SplitTwoPinItems.OutputPin1 += _Join1.InputPin1;
            _SplitTwoPinItems.OutputPin2 += _SynchronizeAnything.DefaultInputPin;
            _ValidatePinItemUniqueness.ValidOutputPin += (a0, a1) => DefaultOutputPin(a0, a1);
            _SynchronizeAnything.DefaultOutputPin += _EditPinItem.DefaultInputPin;
        	
        }
        public void Configure (Object value)
        {
        }
        public void Initialize (Object value)
        {
        }
        public void DefaultInputPin (AppPinItem item)
        {
            // Called before the other two, so any reset the trigger converter emits to the join
            // comes ahead of loading this item into join input 1.
            _ConvertAnythingToTrigger1.DefaultInputPin(item);
            _ClonePinItem.DefaultInputPin(item);
            _Join1.InputPin1(item);
        }
        public event Action<AppPinItem, AppPinItem> DefaultOutputPin;
    }
}
