/*
 * Converts a System.Drawing image into a WPF BitmapImage by saving it as PNG to a memory stream
 * and decoding that stream.
 */
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;

namespace DALVIZO.AppDesigner.WPF.Helpers
{
  internal static class BitmapEx
  {
    internal static BitmapImage ToBitmapImage(this System.Drawing.Image bitmap)
    {
      using (var stream = new MemoryStream())
      {
        bitmap.Save(stream, ImageFormat.Png);
        // Rewind so the decoder reads the PNG data from its start.
        stream.Position = 0;
        BitmapImage imageSource = null;
        imageSource = new BitmapImage();
        imageSource.BeginInit();
        imageSource.StreamSource = stream;
        // OnLoad decodes everything during EndInit, so the stream can be disposed when the using
        // block ends.
        imageSource.CacheOption = BitmapCacheOption.OnLoad;
        imageSource.EndInit();
        return imageSource;
      }
    }
  }
}
