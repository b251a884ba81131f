using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Preparers
{
    /// <summary>
    /// Creates root flow items without a parent from type names and passes them on as one list.
    /// </summary>
    public class PrepareRootFlowMapItems
    {
        /// <summary> Gets fired, when the <see cref="AppFlowMapItem"/> list is ready for processing! </summary>
        public event Action<List<AppFlowMapItem>> DefaultOutputPin;

        /// <summary>
        /// One root item is created per name, duplicates included; an empty input yields an empty
        /// list.
        /// </summary>
        public void DefaultInputPin(List<string> rootFlowTypeNames)
        {
            var result = new List<AppFlowMapItem>();
            foreach (var name in rootFlowTypeNames)
                result.Add(new AppFlowMapItem(null, name) {IsRootFlow = true});

            DefaultOutputPin.Invoke(result);
        }
    }
}
