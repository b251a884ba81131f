using System.Drawing;
using System.IO;
using System.Reflection;

namespace DALVIZO.AppDesigner.WPF.Properties
{
    /// <summary>
    /// The resources embedded from Properties/Resources: the icons (blank placeholder images) and
    /// the AvalonEdit syntax definition of the design file.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap Arrow_Right => GetImage("Arrow_Right.png");

        internal static Bitmap Clear64x64 => GetImage("Clear64x64.png");

        internal static Bitmap CodeStep64x64 => GetImage("CodeStep64x64.png");

        internal static Bitmap EditIcon64x64 => GetImage("EditIcon64x64.png");

        internal static Bitmap FlowStep64x64 => GetImage("FlowStep64x64.png");

        internal static Bitmap InputPinIcon64x64 => GetImage("InputPinIcon64x64.png");

        internal static Bitmap OutputPinIcon64x64 => GetImage("OutputPinIcon64x64.png");

        internal static Bitmap RemoveIcon_64x64 => GetImage("RemoveIcon_64x64.png");

        internal static Bitmap RootFlow64x64 => GetImage("RootFlow64x64.png");

        /// <summary>
        /// The .xshd text that PresentFileContent hands to AvalonEdit's HighlightingLoader.
        /// </summary>
        internal static string DALVIZO_SyntaxDefinition
        {
            get
            {
                using (var reader = new StreamReader(GetStream("DALVIZO_SyntaxDefinition.xshd")))
                    return reader.ReadToEnd();
            }
        }

        private static Bitmap GetImage(string fileName)
        {
            // The image is copied, so the bitmap does not depend on the stream that is closed here.
            using (var stream = GetStream(fileName))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        private static Stream GetStream(string fileName)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Resources).FullName + "." + fileName);
        }
    }
}
