using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AppObjectsAndFunctions
{
    // Bitmap drawing and conversions between System.Drawing and WPF images
    public class AppBitmapOperations
    {
        // The rulers have a tick every 10 pixels and a long tick with the pixel number every 100
        private const int RULER_TICK = 10;
        private const int RULER_LABEL_TICK = 100;

        public AppBitmapOperations()
        {
        }

        // The horizontal ruler, counted from the scroll offset
        public System.Drawing.Bitmap BuildMeasurementBitmapForX(int width, int height, int offset)
        {
            return BuildMeasurementBitmap(width, height, offset, true);
        }

        // The vertical ruler, counted from the scroll offset
        public System.Drawing.Bitmap BuildMeasurementBitmapForY(int width, int height, int offset)
        {
            return BuildMeasurementBitmap(width, height, offset, false);
        }

        private System.Drawing.Bitmap BuildMeasurementBitmap(int width, int height, int offset, bool horizontal)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(System.Math.Max(width, 1), System.Math.Max(height, 1));
            int length = horizontal ? bitmap.Width : bitmap.Height;
            int depth = horizontal ? bitmap.Height : bitmap.Width;

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            using (System.Drawing.Font font = new System.Drawing.Font("Arial", 7))
            {
                graphics.Clear(System.Drawing.Color.WhiteSmoke);
                // The first tick at or after the offset
                int firstPixel = offset + ((RULER_TICK - (offset % RULER_TICK)) % RULER_TICK);
                for (int pixel = firstPixel; pixel - offset < length; pixel = pixel + RULER_TICK)
                {
                    int position = pixel - offset;
                    bool labelTick = pixel % RULER_LABEL_TICK == 0;
                    int tickLength = labelTick ? depth : depth / 3;
                    if (horizontal)
                    {
                        graphics.DrawLine(System.Drawing.Pens.Black, position, depth - tickLength, position, depth);
                    }
                    else
                    {
                        graphics.DrawLine(System.Drawing.Pens.Black, depth - tickLength, position, depth, position);
                    }

                    if (labelTick)
                    {
                        if (horizontal)
                        {
                            graphics.DrawString(pixel.ToString(), font, System.Drawing.Brushes.Black, position + 1, 0);
                        }
                        else
                        {
                            System.Drawing.StringFormat vertical = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical);
                            graphics.DrawString(pixel.ToString(), font, System.Drawing.Brushes.Black, 0, position + 1, vertical);
                        }
                    }
                }
            }
            return bitmap;
        }

        // A frozen BitmapImage with the content of the bitmap; it does not depend on the bitmap afterwards
        public BitmapImage GetBitmapImageFromBitmap(System.Drawing.Bitmap bitmap)
        {
            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            return GetBitmapImageFromStream(memoryStream);
        }

        // A frozen BitmapImage with the content of the bitmap source
        public BitmapImage GetBitmapImageFromBitmapSource(BitmapSource bitmapSource)
        {
            MemoryStream memoryStream = new MemoryStream();
            SaveAsPng(bitmapSource, memoryStream);
            return GetBitmapImageFromStream(memoryStream);
        }

        private void SaveAsPng(BitmapSource bitmapSource, Stream stream)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            encoder.Save(stream);
        }

        private BitmapImage GetBitmapImageFromStream(MemoryStream memoryStream)
        {
            memoryStream.Position = 0;
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = memoryStream;
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }

        // A 32-bit ARGB bitmap with the content of the image source, so that it can be drawn on
        public System.Drawing.Bitmap GetBitmapFromImageSource(ImageSource imageSource)
        {
            BitmapSource bitmapSource = imageSource as BitmapSource;
            if (bitmapSource == null)
            {
                // Any other image source is rendered at its own size
                DrawingVisual drawingVisual = new DrawingVisual();
                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    drawingContext.DrawImage(imageSource, new Rect(0, 0, imageSource.Width, imageSource.Height));
                }
                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)imageSource.Width, (int)imageSource.Height, 96, 96, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(drawingVisual);
                bitmapSource = renderTargetBitmap;
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                SaveAsPng(bitmapSource, memoryStream);
                memoryStream.Position = 0;
                using (System.Drawing.Bitmap loaded = new System.Drawing.Bitmap(memoryStream))
                {
                    System.Drawing.Bitmap result = new System.Drawing.Bitmap(loaded.Width, loaded.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result))
                    {
                        graphics.DrawImage(loaded, 0, 0, loaded.Width, loaded.Height);
                    }
                    return result;
                }
            }
        }

        // The pixel size of the image shown by the control
        public System.Drawing.Size GetSizeOfBitmapInsideUcDraggable(ucDraggableForApps uc)
        {
            BitmapSource bitmapSource = uc.Image1.Source as BitmapSource;
            if (bitmapSource != null)
            {
                return new System.Drawing.Size(bitmapSource.PixelWidth, bitmapSource.PixelHeight);
            }
            return new System.Drawing.Size((int)uc.Image1.Source.Width, (int)uc.Image1.Source.Height);
        }

        // Close the stream that the image was read from, where it has one
        public void DisposeBitmapImage(BitmapImage bitmapImage)
        {
            if (bitmapImage.StreamSource != null)
            {
                bitmapImage.StreamSource.Close();
            }
        }

        // Render the element at its size and crop the result to the area that its non-transparent
        // pixels cover; null when every pixel is transparent
        public BitmapSource GetBitmapSourceBitmapFromVisual(Visual visual)
        {
            FrameworkElement element = (FrameworkElement)visual;
            // Brings the layout up to date, so that the capture shows the changes the caller has just made
            element.UpdateLayout();
            int width = (int)element.ActualWidth;
            int height = (int)element.ActualHeight;
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            // Drawn through a brush, so that the element's own offset (the scroll position) is left out
            VisualBrush visualBrush = new VisualBrush(visual);
            visualBrush.ViewboxUnits = BrushMappingMode.Absolute;
            visualBrush.Viewbox = new Rect(0, 0, width, height);
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(visualBrush, null, new Rect(0, 0, width, height));
            }
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            renderTargetBitmap.Render(drawingVisual);

            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            renderTargetBitmap.CopyPixels(pixels, stride, 0);

            int left = width;
            int top = height;
            int right = -1;
            int bottom = -1;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Pbgra32: the alpha is the fourth byte of each pixel
                    if (pixels[y * stride + x * 4 + 3] != 0)
                    {
                        left = System.Math.Min(left, x);
                        right = System.Math.Max(right, x);
                        top = System.Math.Min(top, y);
                        bottom = System.Math.Max(bottom, y);
                    }
                }
            }

            if (right < 0)
            {
                return null;
            }

            CroppedBitmap croppedBitmap = new CroppedBitmap(renderTargetBitmap, new Int32Rect(left, top, right - left + 1, bottom - top + 1));
            croppedBitmap.Freeze();
            return croppedBitmap;
        }
    }
}
