using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace ZenviRex.Drawing
{
    public class Image
    {
        /// <summary>
        /// Loads the posted image.
        /// </summary>
        /// <param name="fileStream_">The image stream from the post</param>
        public System.Drawing.Image GetOriginalImage(Stream fileStream_)
        {
            // Callers rewind the stream first, as FileTests does. GDI+ needs the stream to stay
            // open while the returned image is used.
            return System.Drawing.Image.FromStream(fileStream_);
        }

        /// <summary>
        /// The scale factor that takes the original width to the target width.
        /// </summary>
        public double Ratio(int originalWidth_, int targetWidth_)
        {
            // Example: 800 to 400 gives 0.5. A zero original width gives infinity rather than an
            // exception.
            return (double)targetWidth_ / originalWidth_;
        }

        /// <summary>
        /// Returns a new image, the given one drawn at the given size.
        /// </summary>
        public System.Drawing.Image ScalePicture(System.Drawing.Image image_, int width_, int height_)
        {
            // The caller owns the returned bitmap; only the Graphics is released here.
            Bitmap scaledImage = new Bitmap(width_, height_);
            using (Graphics graphics = Graphics.FromImage(scaledImage))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image_, 0, 0, width_, height_);
            }
            return scaledImage;
        }
    }
}
