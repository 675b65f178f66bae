/*
 * Lets the user drag over the screen and returns the text that Windows OCR finds in that area.
 * SelectRegion covers the whole virtual screen with a dimmed topmost window, tracks the drag in
 * device-independent units and converts the result to physical pixels. SnippingToText copies those
 * pixels into a bitmap, passes it through an in-memory BMP to get a WinRT SoftwareBitmap, and runs
 * recognition. Every step runs on the calling thread, blocking on the modal window and on each
 * WinRT async call.
 */
namespace Excel_Tool_V2
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Windows.Graphics.Imaging;
    using Windows.Media.Ocr;

    public static class ScaningUtil
    {
        // Lets the officer drag a rectangle over the screen and reads its text with Windows' OCR;
        // "" when Esc is pressed, the rectangle is empty, or Windows has no OCR language.
        public static string SnippingToText()
        {
            var region = SelectRegion();
            // A plain click also gives zero size, as does Esc, which never sets the region.
            if (region.Width < 1 || region.Height < 1)
                return "";
            var engine = OcrEngine.TryCreateFromUserProfileLanguages();
            if (engine == null)
                return "";
            using (var bitmap = new System.Drawing.Bitmap(region.Width, region.Height))
            using (var memory = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    // CopyFromScreen takes physical pixel coordinates, which is why SelectRegion
                    // scales by DPI.
                    graphics.CopyFromScreen(region.X, region.Y, 0, 0, bitmap.Size);
                }
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                // Saving leaves the stream at its end; rewinding lets the decoder read the image
                // from the start.
                memory.Position = 0;
                var decoder = BitmapDecoder.CreateAsync(memory.AsRandomAccessStream()).AsTask().GetAwaiter().GetResult();
                var softwareBitmap = decoder.GetSoftwareBitmapAsync().AsTask().GetAwaiter().GetResult();
                var result = engine.RecognizeAsync(softwareBitmap).AsTask().GetAwaiter().GetResult();
                return result.Text;
            }
        }

        // The dragged rectangle in screen pixels, empty when Esc ends the selection.
        private static System.Drawing.Rectangle SelectRegion()
        {
            var region = System.Drawing.Rectangle.Empty;
            var canvas = new Canvas();
            var rectangle = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 1 };
            canvas.Children.Add(rectangle);
            var window = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                AllowsTransparency = true,
                Background = new SolidColorBrush(Color.FromArgb(80, 0, 0, 0)),
                Topmost = true,
                ShowInTaskbar = false,
                Left = SystemParameters.VirtualScreenLeft,
                Top = SystemParameters.VirtualScreenTop,
                Width = SystemParameters.VirtualScreenWidth,
                Height = SystemParameters.VirtualScreenHeight,
                Cursor = Cursors.Cross,
                Content = canvas,
            };
            var start = new Point();
            var dragging = false;
            window.MouseLeftButtonDown += (sender, e) =>
            {
                dragging = true;
                start = e.GetPosition(canvas);
                window.CaptureMouse();
            };
            window.MouseMove += (sender, e) =>
            {
                if (!dragging)
                    return;
                // Rect orders the two corners itself, so dragging up or left still gives a
                // positive width and height.
                var rect = new Rect(start, e.GetPosition(canvas));
                Canvas.SetLeft(rectangle, rect.X);
                Canvas.SetTop(rectangle, rect.Y);
                rectangle.Width = rect.Width;
                rectangle.Height = rect.Height;
            };
            window.MouseLeftButtonUp += (sender, e) =>
            {
                // A release with no earlier press on this window is ignored.
                if (!dragging)
                    return;
                var rect = new Rect(start, e.GetPosition(canvas));
                var dpi = VisualTreeHelper.GetDpi(window);
                // Canvas positions are relative to the window and in device-independent units.
                // Adding the window's origin and scaling gives screen pixels, so at 150% scaling a
                // 200-unit-wide drag becomes 300 pixels.
                region = new System.Drawing.Rectangle(
                    (int)((window.Left + rect.X) * dpi.DpiScaleX),
                    (int)((window.Top + rect.Y) * dpi.DpiScaleY),
                    (int)(rect.Width * dpi.DpiScaleX),
                    (int)(rect.Height * dpi.DpiScaleY));
                window.ReleaseMouseCapture();
                window.Close();
            };
            window.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                    window.Close();
            };
            window.ShowDialog();
            return region;
        }
    }
}
