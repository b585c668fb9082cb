using System.Windows;
using System.Windows.Media.Imaging;

namespace AppObjectsAndFunctions
{
    // Reads images from the Windows clipboard
    public class AppClipboardManager
    {
        public AppClipboardManager()
        {
        }

        // The image on the clipboard as a BitmapImage, or null when the clipboard holds none
        public BitmapImage GetGetImageFromClipboard()
        {
            BitmapSource bitmapSource = Clipboard.GetImage();
            if (bitmapSource == null)
            {
                return null;
            }
            AppBitmapOperations bitmapOperations = new AppBitmapOperations();
            return bitmapOperations.GetBitmapImageFromBitmapSource(bitmapSource);
        }
    }
}
