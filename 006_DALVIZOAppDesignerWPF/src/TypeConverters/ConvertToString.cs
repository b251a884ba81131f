using System;

namespace DALVIZO.AppDesigner.WPF.TypeConverters
{
    /// <summary>
    /// Turns an option value into its text, e.g. true into "True", the form the switches compare
    /// against.
    /// </summary>
    public class ConvertToString
    {
        public event Action<string> DefaultOutputPin;

        public void BoolInputPin(bool value)
        {
            DefaultOutputPin(value.ToString());
        }
    }
}
