/*
 * Stand-in for the maker's image helpers (Telvibex.Common.Wpf.Images): loading images from
 * pack resources and converting between image sources, bitmaps and PNG bytes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telvibex.Common.Wpf
{
    public static partial class Images
    {
        /// <summary>Loads an image from a resource path like "/Assembly;component/Resources/x.png".</summary>
        public static BitmapImage GetBitmapImageFromResources(string resourcePath)
        {
            var uri = resourcePath.StartsWith("pack:", StringComparison.OrdinalIgnoreCase)
                ? new Uri(resourcePath, UriKind.Absolute)
                : new Uri("pack://application:,,," + resourcePath, UriKind.Absolute);
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }

        /// <summary>Decodes image file bytes (PNG, JPEG, BMP...) into an image source.</summary>
        public static ImageSource CreateImageFromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            var image = new BitmapImage();
            using (var stream = new MemoryStream(bytes))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>Renders an image source into a bitmap of the same pixel size.</summary>
        public static RenderTargetBitmap CreateRenderTargetBitmapFromImageSource(ImageSource imageSource)
        {
            if (imageSource == null) return null;
            var bitmapSource = imageSource as BitmapSource;
            int width = bitmapSource?.PixelWidth ?? (int)Math.Ceiling(imageSource.Width);
            int height = bitmapSource?.PixelHeight ?? (int)Math.Ceiling(imageSource.Height);
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                context.DrawImage(imageSource, new Rect(0, 0, width, height));
            }
            var target = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            target.Render(visual);
            target.Freeze();
            return target;
        }

        /// <summary>Encodes an image source as PNG bytes.</summary>
        public static byte[] GetPngBytesFromImageSource(ImageSource imageSource)
        {
            var bitmapSource = imageSource as BitmapSource ?? CreateRenderTargetBitmapFromImageSource(imageSource);
            if (bitmapSource == null) return null;
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
