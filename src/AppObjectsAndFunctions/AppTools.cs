using System;
using System.IO;
using System.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace AppObjectsAndFunctions
{
    // Small tools shared by the applications
    public class AppTools
    {
        public AppTools()
        {
        }

        // Keep the dispatcher of this thread processing its messages for the given time
        public void DoEvents(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                DispatcherFrame frame = new DispatcherFrame();
                // The frame ends once everything of a higher priority than Background has run
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                    new DispatcherOperationCallback(ExitFrame), frame);
                Dispatcher.PushFrame(frame);
                Thread.Sleep(1);
            }
            while (DateTime.Now < end);
        }

        private object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }

        // Read an image file through a FileStream into a frozen BitmapImage; the file is not held
        // afterwards. With limitWidth the image is decoded at most width pixels wide.
        public BitmapImage GetBitmapImageFromDiskUsingFileStream(string filePath, int width, bool limitWidth)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                int decodeWidth = 0;
                if (limitWidth)
                {
                    BitmapFrame frame = BitmapFrame.Create(fileStream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    if (frame.PixelWidth > width)
                    {
                        decodeWidth = width;
                    }
                    fileStream.Position = 0;
                }

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.DecodePixelWidth = decodeWidth;
                bitmapImage.StreamSource = fileStream;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }
    }
}
