/*
 * Resets AppDefinition.Instance by replacing its exception list, global step definitions and flow
 * definitions with new empty objects. All also replaces the settings. Both methods then raise Out.
 */
using System;
using System.Collections.Generic;
using DALVIZO.AppDesigner.Contracts.DataTypes;

namespace DALVIZO.AppDesigner.WPF.Clearers
{
    public class ClearAppDefinition
    {
        public void All()
        {
            AppDefinition.Instance.Exceptions = new List<AppException>();
            AppDefinition.Instance.GlobalStepDefinitions = new AppGlobalStepDefinitions();
            AppDefinition.Instance.FlowDefinitions = new Dictionary<string, AppFlowDefinition>();
            AppDefinition.Instance.Settings = new AppSettings();

            this.Out();
        }

        public void WithoutSettings()
        {
            AppDefinition.Instance.Exceptions = new List<AppException>();
            AppDefinition.Instance.GlobalStepDefinitions = new AppGlobalStepDefinitions();
            AppDefinition.Instance.FlowDefinitions = new Dictionary<string, AppFlowDefinition>();

            this.Out();
        }

        /// <summary>
        /// Out is raised without a null check, so a handler must be attached before All or
        /// WithoutSettings is called.
        /// </summary>
        public event Action Out;
    }
}
