/*
 * WPF value converters pick an icon image for a binding, either from a pin direction or from a
 * wire. Both convert one way only. On each call they turn a bundled resource bitmap into an image
 * through the ToBitmapImage helper. Each exposes a shared static instance for use in bindings.
 */
using System;
using System.Windows.Data;
using DALVIZO.AppDesigner.WPF.Properties;
using System.Windows;
using System.Drawing;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.Contracts.Interfaces;
using DALVIZO.AppDesigner.Contracts.DataTypes;
using DALVIZO.AppDesigner.WPF.Helpers;
using System.Drawing.Imaging;

namespace DALVIZO.AppDesigner.WPF.Converters
{
    [ValueConversion(typeof(Directions), typeof(Bitmap))]
    public class PinIconConverter : IValueConverter
    {
        public static PinIconConverter Instance = new PinIconConverter();

        /// <summary>
        /// In and Out select the input or output pin icon. Any other direction value throws
        /// NotSupportedException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((Directions)value)
            {
                case Directions.In: return Resources.InputPinIcon64x64.ToBitmapImage(); 
                case Directions.Out: return Resources.OutputPinIcon64x64.ToBitmapImage(); 
                default: throw new NotSupportedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(AppWireMapItem), typeof(Bitmap))]
    public class WireOrderIconConverter : IValueConverter
    {
        public static WireOrderIconConverter Instance = new WireOrderIconConverter();

        /// <summary>
        /// A null value yields no image. A wire whose target has a null or empty step key name gets
        /// the output pin icon. Otherwise the target step is looked up by that key in the parent
        /// flow's Children, and the flow step or code step icon is shown depending on IsFlowStep.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                AppWireMapItem wireMapItem = (AppWireMapItem)value;
                if (string.IsNullOrEmpty(wireMapItem.Target.StepKeyName))
                {
                    return Resources.OutputPinIcon64x64.ToBitmapImage();
                }
                else
                {
                    AppFlowMapItem flowMapItem = wireMapItem.Parent;
                    AppFlowMapItem childMapItem = flowMapItem.Children[wireMapItem.Target.StepKeyName];
                    if (childMapItem.IsFlowStep)
                        return Resources.FlowStep64x64.ToBitmapImage();
                    else
                        return Resources.CodeStep64x64.ToBitmapImage();
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Editing the icon back into a wire is not supported, so bindings using this converter
        /// must be one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
