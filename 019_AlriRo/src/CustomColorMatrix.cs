using System.Drawing;
using System.Drawing.Imaging;

namespace AlriRo
{
    /// <summary>
    /// Colour-matrix effects on the dialog's picture buttons (hover and press brightness, disabled grey).
    /// </summary>
    public static class CustomColorMatrix
    {
        /// <summary>
        /// A copy of the bitmap with <paramref name="brightness"/> (-255..255) added to each of red, green and blue.
        /// </summary>
        public static Bitmap AdjustBrightness(Bitmap bitmap, int brightness)
        {
            float b = brightness / 255f;
            return Apply(bitmap, new ColorMatrix(new float[][] {
                new float[] { 1, 0, 0, 0, 0 },
                new float[] { 0, 1, 0, 0, 0 },
                new float[] { 0, 0, 1, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { b, b, b, 0, 1 } }));
        }

        /// <summary>
        /// A grey copy of the bitmap (luminance weights .3, .59, .11).
        /// </summary>
        public static Bitmap MakeGrayscale(Bitmap bitmap)
        {
            return Apply(bitmap, new ColorMatrix(new float[][] {
                new float[] { .3f, .3f, .3f, 0, 0 },
                new float[] { .59f, .59f, .59f, 0, 0 },
                new float[] { .11f, .11f, .11f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 } }));
        }

        private static Bitmap Apply(Bitmap bitmap, ColorMatrix matrix)
        {
            Bitmap result = new Bitmap(bitmap.Width, bitmap.Height);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
