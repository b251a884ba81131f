/*
 * Writes each incoming bool into the shared AppDesignerConfig instance under the ParameterName set
 * in the base class, then passes the value on.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;

namespace DALVIZO.AppDesigner.WPF.Savers
{

#region *** Business-Logic ***

    public class SaveBoolOption : SaveOptionValueToAppDesignerConfigBase<bool>
    {

    #region *** Konfiguration and Aktions-Command ***

        public override void ValueInputPin(bool value)
        {
            AppDesignerConfig.Instance.SetValue(ParameterName, value);
            // The event is raised only after SetValue, so listeners see the value after it is
            // stored.
            DefaultOutputPin.Invoke(value);
        }

    #endregion

    #region *** Events ***

        public event Action<bool> DefaultOutputPin;

    #endregion

    }

#endregion

}
