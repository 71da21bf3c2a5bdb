/*
 * Works out both heights once in the constructor, each by scaling the original height with
 * Image.Ratio for its target width. The four results are then exposed as read-only values.
 */
using System;

namespace ZenviRex.Drawing
{
    /// <summary>
    /// The sizes of the medium picture and the thumbnail, each height keeping the original's aspect ratio.
    /// </summary>
    public class ImageSize
    {
        #region private members

        private int m_imageWidth;
        private int m_imageHeight;
        private int m_thumbWidth;
        private int m_thumbHeight;

        #endregion private members

        /// <summary>
        /// Takes the original height before the original width. For an 800×600 original with widths
        /// 400 and 100, the ratios are 0.5 and 0.125, giving heights 300 and 75.
        /// </summary>
        public ImageSize(int originalHeight_, int originalWidth_, int imageWidth_, int imageWidthThumbnail_)
        {
            Image image = new Image();
            m_imageWidth = imageWidth_;
            // Convert.ToInt32 rounds to the nearest integer. A zero original width makes the ratio
            // infinite or NaN, and Convert.ToInt32 then throws an OverflowException.
            m_imageHeight = Convert.ToInt32(originalHeight_ * image.Ratio(originalWidth_, imageWidth_));
            m_thumbWidth = imageWidthThumbnail_;
            m_thumbHeight = Convert.ToInt32(originalHeight_ * image.Ratio(originalWidth_, imageWidthThumbnail_));
        }

        #region public properties

        public int ImageWidth
        {
            get { return m_imageWidth; }
        }

        public int ImageHeight
        {
            get { return m_imageHeight; }
        }

        public int ThumbWidth
        {
            get { return m_thumbWidth; }
        }

        public int ThumbHeight
        {
            get { return m_thumbHeight; }
        }

        #endregion public properties
    }
}
