/*
 * Runs the libraries end to end against the configured database and picture folder. It creates a
 * user, reads the user back as an identity and wraps it in a principal. It then makes pictures
 * from the given file, stores an item that points at them, searches by SKU and resolves the medium
 * picture from the item's guid. An 8-character random suffix keeps the user name and SKU from
 * clashing across runs.
 */
using System;
using System.Configuration;
using System.IO;
using ZenviRex.Common;
using ZenviRex.Common.Interfaces;
using ZenviRex.Common.Objects;
using ZenviRex.DataLogic;

namespace ZenviRex.Example
{
    /// <summary>
    /// Registers a user and signs in, adds an item with a picture, finds it and serves its medium picture.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args_)
        {
            // Returns exit code 1 for wrong usage and 0 after a full run.
            if (args_.Length != 1)
            {
                Console.WriteLine("Give the path of a picture file: mono ZenviRex.Example.exe PICTURE");
                return 1;
            }
            string folder = ConfigurationManager.AppSettings["FilePath"];
            // CreatePictures writes into this folder, so it must exist first; CreateDirectory does
            // nothing if it already exists.
            Directory.CreateDirectory(folder);
            string unique = Guid.NewGuid().ToString("N").Substring(0, 8);

            string userName = "example-" + unique;
            Data.CreateUser(userName, "secret", "Retailer", userName + "@example.com");
            UserIdentity identity = Data.GetUserIdentity(userName, "secret");
            UserPrincipal principal = new UserPrincipal(identity, identity.Roles);
            Console.WriteLine("Signed in as {0}, in role Retailer: {1}", identity.Name, principal.IsInRole("Retailer"));

            Item item = new Item { Guid = Guid.NewGuid(), SKU = "EX-" + unique, Name = "Example chair", Price = 1250 };
            using (FileStream picture = System.IO.File.OpenRead(args_[0]))
            {
                ZenviRex.IO.File.CreatePictures(picture, "chair", item.Guid, folder);
            }
            // Matches the base name the pictures were written under, which is the prefix "chair"
            // and the item guid, so a lookup by guid finds those files.
            item.ImageFile = "chair-" + item.Guid;
            Data.CreateItem(item);

            foreach (IItem found in Data.SearchForItems(item.SKU))
            {
                Console.WriteLine("Found {0}: {1}, {2} {3}", found.SKU, found.Name, found.Price, found.CurrencyCode);
            }

            // Resolves the file from the stored item's guid; "med" selects its .med.jpg picture.
            ZenviRex.IO.File medium = new ZenviRex.IO.File(item.Guid.ToString(), "display", "med", true);
            Console.WriteLine("Medium picture: {0} ({1})", medium.FilePath, medium.ContentType);
            return 0;
        }
    }
}
