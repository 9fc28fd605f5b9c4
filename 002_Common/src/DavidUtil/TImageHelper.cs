using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DavidUtil
{
    /// <summary>
    /// Bildhilfen.
    /// </summary>
    public static class TImageHelper
    {
        /// <summary>
        /// Verkleinert das Bild, bis es als JPEG höchstens MaxKb Kilobyte groß ist.
        /// Ein Bild, das schon klein genug ist, kommt unverändert zurück.
        /// </summary>
        public static Image ScaleDownToKb(Image Source, int MaxKb)
        {
            Image result = Source;
            long size = JpegSize(result);

            while (size > MaxKb * 1024L && result.Width > 1 && result.Height > 1)
            {
                double factor = Math.Min(0.9, Math.Sqrt(MaxKb * 1024.0 / size));
                Image smaller = new Bitmap(result, Math.Max(1, (int)(result.Width * factor)), Math.Max(1, (int)(result.Height * factor)));
                // Zwischenstufen werden freigegeben, das Ausgangsbild gehört dem Aufrufer.
                if (result != Source)
                    result.Dispose();
                result = smaller;
                size = JpegSize(result);
            }

            return result;
        }

        private static long JpegSize(Image Image)
        {
            using (var stream = new MemoryStream())
            {
                Image.Save(stream, ImageFormat.Jpeg);
                return stream.Length;
            }
        }
    }
}
