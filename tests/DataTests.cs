/*
 * Runs integration tests against the MySQL database named by the "MySql" connection string,
 * through Data. Each test makes its values unique with a fresh Guid, so repeated runs on the same
 * database don't collide. Only the item test deletes what it creates. Groups and exhibitions are
 * inserted with raw SQL through Insert and then read back through Data.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using MySql.Data.MySqlClient;
using Xunit;
using ZenviRex.Common.Interfaces;
using ZenviRex.Common.Objects;
using ZenviRex.DataLogic;

namespace ZenviRex.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Item groups and exhibitions are kept in the database by hand: the tests insert their own.
        /// </summary>
        private static int Insert(string sql)
        {
            // Opens a new connection for each call.
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["MySql"].ConnectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
                // LAST_INSERT_ID is kept per connection in MySQL, so this SELECT must run on the
                // same connection as the INSERT to return that row's auto-increment id.
                return Convert.ToInt32(new MySqlCommand("SELECT LAST_INSERT_ID()", connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// No item group has the id NoGroup: GetItemsForGroup lists none of the other tests' items.
        /// </summary>
        private const int NoGroup = -1;

        /// <summary>
        /// Fills every property except Weight, CurrencyCode, IsActive and CreationDate, so the item
        /// test can check that Weight reads back as null.
        /// </summary>
        private static IItem NewItem(int itemGroupId)
        {
            // The 32 hex digits make the SKU, name and image file unique for each call. The search
            // test relies on the name being "Chair " followed by these digits.
            string unique = Guid.NewGuid().ToString("N");
            return new Item
            {
                Guid = Guid.NewGuid(),
                SKU = "SKU-" + unique,
                Name = "Chair " + unique,
                Description = "Oak, oiled",
                Price = 1999.5,
                Height = 90,
                Width = 45,
                Length = 50,
                ItemGroupID = itemGroupId,
                SortOrder = 3,
                ImageFile = "chair-" + unique
            };
        }

        [Fact]
        public void RegisteredUserSignsInWithTheRightPasswordOnly()
        {
            // Twenty hex digits after "user-" make a 25-character user name.
            string userName = "user-" + Guid.NewGuid().ToString("N").Substring(0, 20);
            Assert.Equal(1, Data.CreateUser(userName, "secret", "Retailer|Administrator", "user@example.com"));

            UserIdentity identity = Data.GetUserIdentity(userName, "secret");
            Assert.True(identity.IsAuthenticated);
            Assert.Equal(userName, identity.Name);
            Assert.Equal("user@example.com", identity.EmailAddress);
            Assert.Equal("Retailer|Administrator", identity.Roles);

            // A wrong password still returns an identity, with IsAuthenticated false, rather than
            // null.
            Assert.False(Data.GetUserIdentity(userName, "wrong").IsAuthenticated);
        }

        [Fact]
        public void ItemIsCreatedReadUpdatedAndDeleted()
        {
            IItem item = NewItem(NoGroup);
            Data.CreateItem(item);

            IItem stored = Data.GetItem(item.Guid);
            Assert.Equal(item.Guid, stored.Guid);
            Assert.Equal(item.SKU, stored.SKU);
            Assert.Equal(item.Name, stored.Name);
            Assert.Equal(item.Description, stored.Description);
            Assert.Equal(1999.5, stored.Price);
            Assert.Equal(90, stored.Height);
            Assert.Equal(45, stored.Width);
            Assert.Equal(50, stored.Length);
            Assert.Null(stored.Weight);
            Assert.Equal(NoGroup, stored.ItemGroupID);
            Assert.Equal(3, stored.SortOrder);
            Assert.Equal(item.ImageFile, stored.ImageFile);
            Assert.True(stored.IsActive);

            item.Name = "Table";
            // Clearing Price and setting Weight checks that UpdateItem writes nullable columns in
            // both directions.
            item.Price = null;
            item.Weight = 12.25;
            Data.UpdateItem(item);
            stored = Data.GetItem(item.Guid);
            Assert.Equal("Table", stored.Name);
            Assert.Null(stored.Price);
            Assert.Equal(12.25, stored.Weight);

            Data.DeleteItem(item.Guid);
            // After deletion GetItem still returns an object, carrying an empty Guid instead of
            // null.
            Assert.Equal(Guid.Empty, Data.GetItem(item.Guid).Guid);
        }

        [Fact]
        public void SearchFindsItemsByPartOfTheirName()
        {
            IItem item = NewItem(NoGroup);
            Data.CreateItem(item);

            // Substring(6, 12) skips "Chair " (6 characters) and takes 12 of the unique digits, so
            // only this item can match.
            List<IItem> found = Data.SearchForItems(item.Name.Substring(6, 12));
            Assert.Equal(item.Guid, Assert.Single(found).Guid);
            // A term that no name contains gives an empty list, not null.
            Assert.Empty(Data.SearchForItems("no item has this " + Guid.NewGuid()));
        }

        [Fact]
        public void GroupsAreListedReadAndHoldOnlyTheirOwnItems()
        {
            string unique = Guid.NewGuid().ToString("N");
            int benches = Insert("INSERT INTO ItemGroups (GroupName, ImageFile, Priority) VALUES ('Benches " + unique + "', 'benches', 1)");
            int armchairs = Insert("INSERT INTO ItemGroups (GroupName, ImageFile, Priority) VALUES ('Armchairs " + unique + "', 'armchairs', 2)");
            IItem bench = NewItem(benches);
            Data.CreateItem(bench);
            Data.CreateItem(NewItem(armchairs));

            List<ItemGroup> groups = Data.GetItemGroups();
            // Sorts with ItemGroup's own comparison. The assertion holds only if armchairs comes
            // before benches, whose name sorts later and whose priority is lower.
            groups.Sort();
            List<int> ids = groups.Select(g => g.Id).ToList();
            // The IndexOf >= 0 check also proves the new group is listed at all.
            Assert.True(ids.IndexOf(armchairs) >= 0 && ids.IndexOf(armchairs) < ids.IndexOf(benches));

            IItemGroup group = Data.GetItemGroup(benches);
            Assert.Equal("Benches " + unique, group.GroupName);
            Assert.Equal("benches", group.ImageFile);
            Assert.Equal(1, group.Priority);

            // The armchair item, stored in the other group, must not appear here.
            Assert.Equal(bench.Guid, Assert.Single(Data.GetItemsForGroup(benches)).Guid);
        }

        [Fact]
        public void ExhibitionsAreListedWithTheirDatesPlaceAndFlag()
        {
            string title = "Furniture Fair " + Guid.NewGuid().ToString("N");
            // The literal dates should read back as midnight DateTimes, and the 0 flag as IsActive
            // false.
            Insert("INSERT INTO Exhibitions (MesseTitel, UnderTitel, MesseSted, StartDato, SlutDato, Hal, Stand, aktiv, Billede) " +
                "VALUES ('" + title + "', 'Spring', 'Herning', '2027-02-03', '2027-02-06', 'C', '12', 0, 'fair.jpg')");

            // Single finds this run's row by its unique title and fails if the row is missing or
            // duplicated.
            Exhibition exhibition = Data.GetExhibitionDates().Single(e => e.Title == title);
            Assert.Equal("Spring", exhibition.SubTitle);
            Assert.Equal("Herning", exhibition.Location);
            Assert.Equal(new DateTime(2027, 2, 3), exhibition.StartDate);
            Assert.Equal(new DateTime(2027, 2, 6), exhibition.EndDate);
            Assert.Equal("C", exhibition.Hall);
            Assert.Equal("12", exhibition.Spot);
            Assert.False(exhibition.IsActive);
            Assert.Equal("fair.jpg", exhibition.ImageFile);
        }
    }
}
