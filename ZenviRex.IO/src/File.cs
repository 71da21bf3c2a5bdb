/*
 * Wraps a stored file or picture so it can be served: one constructor takes a file name and
 * rejects it unless it resolves inside the configured FilePath folder and exists, the other builds
 * the name from an item looked up by Guid plus a display-mode suffix. The properties then give the
 * content type, extension, download and display modes and physical path. Two static helpers write
 * and delete the three JPEG variants of a picture (full, ".med", ".thumb").
 */
using ZenviRex.Common;
using System.IO;
using System.Configuration;
using System;
using ZenviRex.Drawing;
using System.Drawing.Imaging;
using System.Drawing;
using ZenviRex.Common.Enums;
using ZenviRex.Common.Interfaces;
using ZenviRex.DataLogic;

namespace ZenviRex.IO
{
    public class File
    {
        #region private members

        private string m_displayMode;
        private string m_downloadMode;
        private string m_fileName;

        #endregion private members

        #region Constructors

        /// <summary>
        /// Overloaded constructor, sets the mandatory properties that 
        /// cannot be resolved through the application.
        /// </summary>
        /// <param name="fileName_">The location of the file on the server</param>
        /// <param name="downloadMode_">Determines if load in this file will cause the browser to download the file or to display it in the page</param>
        public File(string fileName_, string downloadMode_)
        {
            // Both null and empty names are rejected before any path work is done.
            if (fileName_ == null || fileName_.Length == 0)
            {
                throw new Exception("File name passed cannot be empty nor null");
            }
            m_fileName = fileName_;
            m_downloadMode = downloadMode_;

            // The containment check runs before the existence check, and both failures give the
            // same exception, so a name such as "..\other\x.txt" that normalises outside the
            // folder is refused even if that file exists.
            if (!IsInsideFileDirectory() || !System.IO.File.Exists(this.FilePath))
            {
                throw new Exception("File could not be found");
            }
        }

        public File(string Guid_, string downloadMode_, string displayMode_, bool IsFile_)
        {
            // The modes are stored first because the DisplayMode property used by the switch below
            // reads m_displayMode.
            m_downloadMode = downloadMode_;
            m_displayMode = displayMode_;

            if (Guid_ == null || Guid_.Length == 0)
            {
                throw new IOException("Identifier passed cannot be empty nor null");
            }
            // A malformed identifier makes the Guid constructor throw a FormatException here.
            IItem item = Data.GetItem(new Guid(Guid_));

            // The suffix follows the mapped mode; for example "med" gives Medium and ImageFile +
            // ".med.jpg", while null or any unknown value falls to Thumbnail and ".thumb.jpg".
            switch (this.DisplayMode)
            {
                case ZenviRex.Common.Enums.DisplayMode.Full:
                    m_fileName = item.ImageFile + ".jpg";
                    break;

                case ZenviRex.Common.Enums.DisplayMode.Medium:
                    m_fileName = item.ImageFile + ".med.jpg";
                    break;

                case ZenviRex.Common.Enums.DisplayMode.Thumbnail:
                    m_fileName = item.ImageFile + ".thumb.jpg";
                    break;
            }

        }
        #endregion Constructors

        /// <summary>
        /// Returns true only when the normalised FilePath starts with the normalised base folder;
        /// any exception counts as outside.
        /// </summary>
        private bool IsInsideFileDirectory()
        {
            try
            {
                string directory = ConfigurationSettings.AppSettings["FilePath"];
                // With no setting the current directory is used with exactly one trailing
                // separator, so a base of "/app/" does not match a sibling such as "/app2/x".
                string basePath = string.IsNullOrEmpty(directory)
                    ? Path.GetFullPath(".").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar
                    : Path.GetFullPath(directory);
                string fullPath = Path.GetFullPath(this.FilePath);
                // The prefix comparison is ordinal and ignores case.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Invalid path characters or other path errors land here and are treated as
                // outside the folder.
                return false;
            }
        }

        /// <summary>
        /// Saves an image to the designated folder. 
        /// </summary>
        /// <param name="fileStream_">The image stream from the post</param>
        /// <param name="fileName_">The name of the file</param>
        public static void CreatePictures(Stream fileStream_, string fileName_, Guid itemGuid_, string folderName_)
        {
            try
            {
                ZenviRex.Drawing.Image image = new ZenviRex.Drawing.Image();
                System.Drawing.Image originalImage = image.GetOriginalImage(fileStream_);

                // A missing setting converts from null to 0.
                int imageWidth = Convert.ToInt32(ConfigurationSettings.AppSettings["ImageWidth"]);
                int imageWidthThumbnail = Convert.ToInt32(ConfigurationSettings.AppSettings["ImageWidthThumbnail"]);
                ImageSize imageSize = new ImageSize(originalImage.Height, originalImage.Width, imageWidth, imageWidthThumbnail);

                string extension = "jpg";
                // The format indexes are out of order on purpose; for fileName_ "cat" in folder
                // "pics" this gives "pics/cat-{guid}.jpg", and the lines below give
                // "pics/cat-{guid}.med.jpg" and "pics/cat-{guid}.thumb.jpg".
                string filePath = Path.Combine(folderName_, string.Format("{0}-{2}.{1}", fileName_, extension, itemGuid_));

                string fileMedPath = Path.Combine(folderName_, string.Format("{0}-{3}{1}.{2}", fileName_, ".med", extension, itemGuid_));
                string fileThumbPath = Path.Combine(folderName_, string.Format("{0}-{3}{1}.{2}", fileName_, ".thumb", extension, itemGuid_));

                // The full-size file is the unscaled original re-encoded as JPEG.
                originalImage.Save(filePath, ImageFormat.Jpeg);

                System.Drawing.Image scaledImage = image.ScalePicture(originalImage, imageSize.ImageWidth, imageSize.ImageHeight);
                scaledImage.Save(fileMedPath, ImageFormat.Jpeg);

                // The thumbnail is scaled from the original rather than from the medium image.
                scaledImage = image.ScalePicture(originalImage, imageSize.ThumbWidth, imageSize.ThumbHeight);
                scaledImage.Save(fileThumbPath, ImageFormat.Jpeg);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Deletes the picture files.
        /// </summary>
        /// <param name="imageFile_">The image file.</param>
        public static void DeletePictureFiles(string imageFile_)
        {
            try
            {
                // imageFile_ is the path without its suffix; each variant is deleted only if it is
                // present.
                if (System.IO.File.Exists(imageFile_ + ".jpg"))
                    System.IO.File.Delete(imageFile_ + ".jpg");

                if (System.IO.File.Exists(imageFile_ + ".med.jpg"))
                    System.IO.File.Delete(imageFile_ + ".med.jpg");

                if (System.IO.File.Exists(imageFile_ + ".thumb.jpg"))
                    System.IO.File.Delete(imageFile_ + ".thumb.jpg");
            }
            catch
            {
                // Silently Fail.
            }
        }


        #region public properties

        /// <summary>
        /// gets the contenttype header for the application
        /// </summary>
        public string ContentType
        {
            get
            {
                // Extension is already lower case, so "report.DOC" maps to application/ms-word;
                // unknown types fall back to a generic binary type.
                switch (this.Extension)
                {
                    case "jpg":
                        return "image/jpeg";
                    case "jpeg":
                        return "image/jpeg";
                    case "doc":
                        return "application/ms-word";
                    default:
                        return "application/octet-stream";
                }
            }
        }

        /// <summary>
        /// Get the DisplayMode for the file.
        /// </summary>
        public ZenviRex.Common.Enums.DisplayMode DisplayMode
        {
            get
            {
                // Only the exact lower-case strings "med" and "full" match; anything else,
                // including null, means Thumbnail.
                switch (m_displayMode)
                {
                    case "med":
                        return ZenviRex.Common.Enums.DisplayMode.Medium;
                    case "full":
                        return ZenviRex.Common.Enums.DisplayMode.Full;
                    default:
                        return ZenviRex.Common.Enums.DisplayMode.Thumbnail;
                }
            }
        }

        /// <summary>
        /// Get the DownloadMode for the file.
        /// </summary>
        public ZenviRex.Common.Enums.DownloadMode DownloadMode
        {
            get
            {
                // Only "download" yields Download; null and every other value mean Display.
                if (m_downloadMode != null)
                {
                    switch (m_downloadMode)
                    {
                        case "download":
                            return ZenviRex.Common.Enums.DownloadMode.Download;
                    }
                }
                return ZenviRex.Common.Enums.DownloadMode.Display;
            }
        }

        /// <summary>
        /// gets the extension of the file
        /// </summary>
        public string Extension
        {
            get
            {
                // Takes the text after the last dot, so "a.b.JPG" gives "jpg", and a name with no
                // dot returns the whole name lower-cased.
                string[] parts = m_fileName.Split('.');
                return parts[parts.Length - 1].ToLower();
            }
        }

        /// <summary>
        /// gets the name of the file
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        /// <summary>
        /// returns the physical path to the file
        /// lookup is based on the FilePath AppSetting
        /// </summary>
        public string FilePath
        {
            get
            {
                // The setting and the name are joined with no separator added, so the setting
                // needs a trailing separator, as in "C:\files\" + "a.jpg"; a missing setting
                // leaves just the relative name.
                string directory = ConfigurationSettings.AppSettings["FilePath"];
                return directory + m_fileName;
            }
        }
        #endregion public properties

    }
}
