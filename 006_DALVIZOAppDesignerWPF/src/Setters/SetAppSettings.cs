/*
 * Writes each incoming value into the shared AppDefinition settings singleton, then echoes it on
 * DefaultOutputPin. Downstream steps therefore run only after the setting is stored.
 */
using DALVIZO.AppDesigner.Contracts.BaseClasses;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using System;

namespace DALVIZO.AppDesigner.WPF.Setters
{
    public class SetAppSettings
    {
        public event Action<string> DefaultOutputPin;


        public void BinFolderInputPin(string value)
        {
            Contracts.DataTypes.AppDefinition.Instance.Settings.BinFolder = value;

            this.DefaultOutputPin(value);
        }
        public void BinIncludeSubFolderInputPin(bool value)
        {
            Contracts.DataTypes.AppDefinition.Instance.Settings.BinIncludeSubFolder = value;

            // The pin carries strings, so the bool is echoed as its ToString text, "True" or
            // "False".
            this.DefaultOutputPin(value.ToString());
        }
        public void CodeFolderInputPin(string value)
        {
            Contracts.DataTypes.AppDefinition.Instance.Settings.CodeFolder = value;

            this.DefaultOutputPin(value);
        }
        public void NamespaceInputPin(string value)
        {
            Contracts.DataTypes.AppDefinition.Instance.Settings.Namespace = value;

            this.DefaultOutputPin(value);
        }

    }
}
