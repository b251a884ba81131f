/*
 * Wraps one ribbon button. Control must run first to store the button; IsEnabled then sets the
 * button's state and passes the same value on through Out.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using System;
using System.Windows.Controls.Ribbon;

namespace DALVIZO.AppDesigner.WPF.Presenters
{
    public class PresentAddNewButton
    {
        #region Fields

        private RibbonButton _Button = null;
        #endregion Fields

        #region Methods

        public void Control(RibbonButton button)
        {
            _Button = button;
        }

        public void IsEnabled(bool value)
        {
            // Throws NullReferenceException if Control has not supplied a button yet.
            _Button.IsEnabled = value;
            Out.Invoke(value);
        }
        #endregion Methods

        #region Events

        public event Action<bool> Out;
        #endregion Events
    }
}
