/*
 * Refreshes AppStepMapItemsCache on demand: TriggerIn asks PrepareStepMapItems for a list, the
 * cache takes it, and the cache output raises TriggerOut without the list. It has no child flow
 * and no shared instance, so Configure and Initialize do nothing. BuildInstances and BuildFlows
 * must both run before TriggerIn.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Core.Patterns;
using DALVIZO.AppDesigner.WPF.Preparers;

namespace DALVIZO.AppDesigner
{
public  class UpdateStepMapItemsCache
{
    private PrepareStepMapItems _PrepareStepMapItems = null;
    private AppStepMapItemsCache _AppStepMapItemsCache = null;

    public ConvertToTrigger<List<AppStepMapItem>> _ConvertAnythingToTrigger1 = null;


    public UpdateStepMapItemsCache()
    {
    }

    public void BuildInstances(AppBuilder appBuilder)
    {
        _PrepareStepMapItems = new PrepareStepMapItems();
        _AppStepMapItemsCache = new AppStepMapItemsCache();
        _ConvertAnythingToTrigger1 = new ConvertToTrigger<List<AppStepMapItem>>();
    }

    public void BuildFlows()
    {
        _PrepareStepMapItems.DefaultOutputPin += _AppStepMapItemsCache.ValueInputPin;

        _AppStepMapItemsCache.ValueOutputPin += _ConvertAnythingToTrigger1.DefaultInputPin;

        // The lambda reads TriggerOut only when fired, so later subscribers are still reached.
        _ConvertAnythingToTrigger1.DefaultOutputPin += () => TriggerOut();
    }

    public void Configure(object value)
    {
    }

    public void Initialize(object value)
    {
    }

    /// <summary>
    /// No data comes in with the trigger; PrepareStepMapItems produces the list itself.
    /// </summary>
    public void TriggerIn()
    {
        _PrepareStepMapItems.DefaultInputPin();
    }

    public event Action TriggerOut;
}
}
