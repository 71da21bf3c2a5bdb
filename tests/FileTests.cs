/*
 * Tests IO.File's picture and file helpers against the folder in the "FilePath" app setting. The
 * constructor creates that folder before each test, since xUnit builds a new instance per test.
 * The picture test draws a blank JPEG in memory, while the name-based tests write small text files
 * straight into the folder. The guid-based test also stores an item in the database so that its
 * picture name can be looked up.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using ZenviRex.Common.Enums;
using ZenviRex.Common.Objects;
using ZenviRex.DataLogic;

namespace ZenviRex.Tests
{
    public class FileTests
    {
        private readonly string m_filePath = ConfigurationManager.AppSettings["FilePath"];

        public FileTests()
        {
            Directory.CreateDirectory(m_filePath);
        }

        [Fact]
        public void CreatePicturesStoresFullMediumAndThumbnail()
        {
            // Uses a subfolder of its own, so the size checks read only the files this call
            // produced.
            string folder = Directory.CreateDirectory(Path.Combine(m_filePath, Guid.NewGuid().ToString())).FullName;
            Guid itemGuid = Guid.NewGuid();
            using (MemoryStream stream = new MemoryStream())
            {
                using (Bitmap picture = new Bitmap(800, 600))
                {
                    picture.Save(stream, ImageFormat.Jpeg);
                }
                // Rewinds after saving; otherwise CreatePictures would start reading at the end of
                // the stream.
                stream.Position = 0;
                IO.File.CreatePictures(stream, "chair", itemGuid, folder);
            }

            string baseName = Path.Combine(folder, "chair-" + itemGuid);
            // The smaller sizes keep the 4:3 shape: 400 wide gives 600 × 400 / 800 = 300 high, and
            // 100 wide gives 75.
            AssertSize(baseName + ".jpg", 800, 600);
            AssertSize(baseName + ".med.jpg", 400, 300);
            AssertSize(baseName + ".thumb.jpg", 100, 75);
        }

        private static void AssertSize(string fileName, int width, int height)
        {
            // Image.FromFile keeps the file open until the image is disposed, so the using block
            // releases it.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(fileName))
            {
                Assert.Equal(width, image.Width);
                Assert.Equal(height, image.Height);
            }
        }

        [Fact]
        public void FileByNameGivesPathContentTypeAndDownloadMode()
        {
            // Joins the setting and the name by plain concatenation, here and in the expected
            // FilePath, so the setting must end with a directory separator.
            System.IO.File.WriteAllText(m_filePath + "price list.doc", "prices");
            System.IO.File.WriteAllText(m_filePath + "photo.JPG", "photo");

            // "download" gives DownloadMode.Download and the .doc extension gives
            // application/ms-word.
            IO.File document = new IO.File("price list.doc", "download");
            Assert.Equal(m_filePath + "price list.doc", document.FilePath);
            Assert.Equal("application/ms-word", document.ContentType);
            Assert.Equal(DownloadMode.Download, document.DownloadMode);

            IO.File photo = new IO.File("photo.JPG", "inline");
            // Extension comes back lower-cased and without the dot, and the JPG match ignores
            // case.
            Assert.Equal("jpg", photo.Extension);
            Assert.Equal("image/jpeg", photo.ContentType);
            Assert.Equal(DownloadMode.Display, photo.DownloadMode);
        }

        [Fact]
        public void FileByNameRefusesEmptyMissingAndOutsideNames()
        {
            // Written to the working directory so that, for a folder directly beneath it,
            // "../outside.txt" names a real file and is refused for its location rather than its
            // absence.
            System.IO.File.WriteAllText("outside.txt", "not to be served");

            // Assert.Throws requires exactly Exception here, not a derived type.
            Assert.Throws<Exception>(() => new IO.File("", "download"));
            Assert.Throws<Exception>(() => new IO.File("no such file.txt", "download"));
            Assert.Throws<Exception>(() => new IO.File("../outside.txt", "download"));
        }

        [Fact]
        public void DeletePictureFilesRemovesTheThreeFiles()
        {
            string imageFile = Path.Combine(m_filePath, "table-" + Guid.NewGuid());
            foreach (string suffix in new[] { ".jpg", ".med.jpg", ".thumb.jpg" })
            {
                System.IO.File.WriteAllText(imageFile + suffix, "picture");
            }

            // Takes the base name without a suffix and removes the full, .med and .thumb files.
            IO.File.DeletePictureFiles(imageFile);

            // The base name followed by '*' matches any of the three files that is left over.
            Assert.Empty(Directory.GetFiles(m_filePath, Path.GetFileName(imageFile) + "*"));
        }

        [Fact]
        public void FileByItemGuidNamesThePictureForTheDisplayMode()
        {
            Item item = new Item { Guid = Guid.NewGuid(), ImageFile = "lamp-" + Guid.NewGuid() };
            // Stored first so that the guid-based constructor can find the item's ImageFile.
            Data.CreateItem(item);
            string guid = item.Guid.ToString();

            // "med" appends .med.jpg, "full" appends plain .jpg and "thumb" appends .thumb.jpg.
            Assert.Equal(item.ImageFile + ".med.jpg", new IO.File(guid, "display", "med", true).FileName);
            Assert.Equal(item.ImageFile + ".jpg", new IO.File(guid, "display", "full", true).FileName);
            Assert.Equal(item.ImageFile + ".thumb.jpg", new IO.File(guid, "display", "thumb", true).FileName);
            // An empty guid string raises IOException, unlike the plain Exception from the
            // name-based constructor.
            Assert.Throws<IOException>(() => new IO.File("", "display", "med", true));
        }
    }
}
