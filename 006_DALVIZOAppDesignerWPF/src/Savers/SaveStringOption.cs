/*
 * Writes each incoming string into the shared AppDesignerConfig instance under the base class's
 * ParameterName, and only after that raises DefaultOutputPin with the same value for downstream
 * listeners.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using System;

namespace DALVIZO.AppDesigner.WPF.Savers
{

#region *** Business-Logic ***

    public class SaveStringOption : SaveOptionValueToAppDesignerConfigBase<string>
    {

    #region *** Konfiguration and Aktions-Command ***

        public override void ValueInputPin(string value)
        {
            AppDesignerConfig.Instance.SetValue(ParameterName, value);
            DefaultOutputPin.Invoke(value);
        }

    #endregion

    #region *** Events ***

        public event Action<string> DefaultOutputPin;

    #endregion

    }

#endregion

}
