/*
 * Maps stored-procedure calls on a MySQL database to user, item, item-group and exhibition objects
 * through static methods of one class. Every method builds its own connection from a single
 * configured connection string, opens it, binds parameters, runs one procedure, and then returns
 * an affected-row count, nothing, or objects filled column by column from a data reader. The
 * methods share no state beyond that connection string, so they can be called in any order. Read
 * methods pass CommandBehavior.CloseConnection so that disposing the reader also closes the
 * connection, and each finally block closes and disposes any connection still open.
 */
namespace ZenviRex.DataLogic
{
    using System;
    using ZenviRex.Common;
    using ZenviRex.Common.Interfaces;
    using ZenviRex.Common.Objects;
    using System.Collections.Generic;
    using System.Data;
    using System.Configuration;
    using MySql.Data.MySqlClient;

    /// <summary>
    /// Holds no instance data; every member is static, so callers use Data.Method directly.
    /// </summary>
    public class Data
    {

        /// <summary>
        /// Read once, when the class is first touched. If the configuration has no "MySql" entry,
        /// the lookup yields null and the type initializer fails, so every method of this class
        /// then throws TypeInitializationException.
        /// </summary>
        private static readonly string connectionString = ConfigurationManager.ConnectionStrings["MySql"].ConnectionString;

        /// <summary>
        /// Creates a user by calling the CreateUser procedure with the name, a hash of the
        /// password, the roles string and the email address. It returns the affected-row count that
        /// ExecuteNonQuery reports.
        /// </summary>
        public static int CreateUser(string userName, string password, string roles, string emailAddress)
        {
            // Each call builds its own copy of the connection string, so the UseProcedureBodies
            // change below never alters the shared connectionString field.
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            // With UseProcedureBodies off, Connector/NET does not read the procedure definition
            // for parameter metadata and sends parameters in the order they are added. The order
            // of the Add calls in each method must therefore match the procedure's declared order.
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            try
            {
                MySqlCommand comm = new MySqlCommand("CreateUser", dbcon);
                MySqlParameter param = new MySqlParameter("UserName", MySqlDbType.String);
                param.Value = userName;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Password", MySqlDbType.String);
                // Only the output of SecurityManager.HashPassword reaches the database.
                // GetUserIdentity hashes its password argument with the same call, so changing
                // that hash affects both paths.
                param.Value = SecurityManager.HashPassword(password);
                comm.Parameters.Add(param);
                param = new MySqlParameter("Roles", MySqlDbType.String);
                param.Value = roles;
                comm.Parameters.Add(param);
                param = new MySqlParameter("EmailAddress", MySqlDbType.String);
                param.Value = emailAddress;
                comm.Parameters.Add(param);
                // CommandType defaults to Text, so without this line the driver would send the
                // bare name "CreateUser" as SQL text instead of calling the procedure.
                comm.CommandType = CommandType.StoredProcedure;
                // The count from ExecuteNonQuery is passed straight back to the caller. If it
                // throws, the finally block still runs before the exception propagates.
                return comm.ExecuteNonQuery();
            }
            finally
            {
                // Runs on success and on exception alike, so the connection opened above is
                // released either way.
                if ((dbcon.State != ConnectionState.Closed))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Looks up a user by name and password hash through the GetUserIdentity procedure. It
        /// returns a UserIdentity built from the last row read. When no row matches, it returns the
        /// one from the parameterless constructor, so the result is never null.
        /// </summary>
        public static Common.Objects.UserIdentity GetUserIdentity(string userName_, string password_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            // The password is hashed before the connection opens, and only that hash is bound to
            // the userPassword parameter.
            string hashedPassword = SecurityManager.HashPassword(password_);
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            // Created before the query so that a result set with no rows still yields an object.
            ZenviRex.Common.Objects.UserIdentity retVal = new ZenviRex.Common.Objects.UserIdentity();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetUserIdentity", dbcon);
                MySqlParameter param = new MySqlParameter("userPassword", MySqlDbType.String);
                param.Value = hashedPassword;
                comm.Parameters.Add(param);
                param = new MySqlParameter("userName", MySqlDbType.String);
                param.Value = userName_;
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                // With CloseConnection, disposing this reader at the end of the using block also
                // closes the connection. The finally block then finds it Closed unless
                // ExecuteReader itself failed.
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // Each row replaces retVal, so if the procedure returns several rows, the
                    // identity from the last one wins. Convert.ToString turns a DBNull column into
                    // an empty string rather than throwing.
                    while (dr.Read())
                    {
                        retVal = new ZenviRex.Common.Objects.UserIdentity(
                            Convert.ToString(dr["UserName"]), Convert.ToString(dr["EmailAddress"]), Convert.ToString(dr["Roles"]));
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fetches one item group by id via the GetItemGroup procedure. When no row matches, the
        /// caller gets an empty ItemGroup from the parameterless constructor; when several match,
        /// the last row's values are returned.
        /// </summary>
        public static ZenviRex.Common.Interfaces.IItemGroup GetItemGroup(int itemGroupID_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            ZenviRex.Common.Objects.ItemGroup retVal = new ItemGroup();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetItemGroup", dbcon);
                MySqlParameter param = new MySqlParameter("itemGroupId", MySqlDbType.Int32);
                param.Value = itemGroupID_;
                comm.Parameters.Add(param);

                comm.CommandType = CommandType.StoredProcedure;
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // Id and Priority go through Convert.ToInt32, which throws
                    // InvalidCastException on DBNull, so those columns must not be NULL in a
                    // returned row. GroupName and ImageFile become empty strings instead.
                    while (dr.Read())
                    {
                        retVal = new ItemGroup();
                        retVal.GroupName = Convert.ToString(dr["GroupName"]);
                        retVal.Id = Convert.ToInt32(dr["Id"]);
                        retVal.ImageFile = Convert.ToString(dr["ImageFile"]);
                        retVal.Priority = Convert.ToInt32(dr["Priority"]);
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns each item that the SearchForItems procedure yields for the search string, in
        /// reader order, as new Item objects. The matching rule lives in the procedure, and no rows
        /// give an empty list, not null.
        /// </summary>
        public static List<IItem> SearchForItems(string searchString_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            // Created before the query, so an empty result set returns this empty list.
            List<IItem> retVal = new List<IItem>();
            try
            {
                MySqlCommand comm = new MySqlCommand("SearchForItems", dbcon);
                MySqlParameter param = new MySqlParameter("searchString", MySqlDbType.String);
                param.Value = searchString_;
                comm.Parameters.Add(param);
             
                comm.CommandType = CommandType.StoredProcedure;
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        // Each row gets a fresh Item, so no value carries over between rows.
                        // Columns without a DBNull check are converted unconditionally.
                        // Convert.ToDateTime, ToInt32 and ToBoolean throw InvalidCastException on
                        // DBNull, which aborts the whole search and returns nothing.
                        IItem item = new Item();

                        item.CreationDate = Convert.ToDateTime(dr["CreationDate"]);
                        item.CurrencyCode = Convert.ToString(dr["Valuta_Kode"]);
                        item.Description = Convert.ToString(dr["Description"]);
                        // A Guid is parsed only when the column holds a non-empty value; otherwise
                        // the property keeps what the Item constructor set. A non-empty value that
                        // is not a valid GUID string makes the Guid constructor throw
                        // FormatException.
                        if (dr["Guid"] != DBNull.Value && dr["Guid"].ToString() != "")
                        {
                            item.Guid = new Guid(Convert.ToString(dr["Guid"]));
                        }
                        if (dr["Height"] != DBNull.Value)
                        {
                            item.Height = Convert.ToDouble(dr["Height"]);
                        }
                        // Convert.ToBoolean also accepts a numeric column: 0 gives false, and any
                        // other number, such as 1, gives true.
                        item.IsActive = Convert.ToBoolean(dr["Active"]);
                        item.ItemGroupID = Convert.ToInt32(dr["ItemGroup"]);
                        item.Name = Convert.ToString(dr["ItemName_DK"]);
                        item.ImageFile = Convert.ToString(dr["ImageFile"]);
                        if (dr["Price"] != DBNull.Value)
                        {
                            item.Price = Convert.ToDouble(dr["Price"]);
                        }
                        item.SKU = Convert.ToString(dr["ItemNumber"]);
                        item.SortOrder = Convert.ToInt32(dr["SortOrder"]);
                        if (dr["Weight"] != DBNull.Value)
                        {
                            item.Weight = Convert.ToDouble(dr["Weight"]);
                        }
                        if (dr["Width"] != DBNull.Value)
                        {
                            item.Width = Convert.ToDouble(dr["Width"]);
                        }
                        if (dr["Length"] != DBNull.Value)
                        {
                            item.Length = Convert.ToDouble(dr["Length"]);
                        }

                        retVal.Add(item);
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads a single item by GUID through the GetItem procedure. It fills the same properties
        /// from the same columns as SearchForItems. When no row matches, the Item created below is
        /// returned with only its constructor defaults.
        /// </summary>
        public static ZenviRex.Common.Interfaces.IItem GetItem(Guid guid_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            ZenviRex.Common.Interfaces.IItem retVal = new Item();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetItem", dbcon);
                MySqlParameter param = new MySqlParameter("Guid", MySqlDbType.String);
                param.Value = guid_;
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // Unlike the list readers, one object receives every row's values. An optional
                    // column that is NULL in a later row keeps the value set by an earlier row or
                    // by the constructor.
                    while (dr.Read())
                    {
                        retVal.CreationDate = Convert.ToDateTime(dr["CreationDate"]);
                        retVal.CurrencyCode = Convert.ToString(dr["Valuta_Kode"]);
                        retVal.Description = Convert.ToString(dr["Description"]);
                        if (dr["Guid"] != DBNull.Value && dr["Guid"].ToString() != "")
                        {
                            retVal.Guid = new Guid(Convert.ToString(dr["Guid"]));
                        }
                        if (dr["Height"] != DBNull.Value)
                        {
                            retVal.Height = Convert.ToDouble(dr["Height"]);
                        }
                        retVal.IsActive = Convert.ToBoolean(dr["Active"]);
                        retVal.ItemGroupID = Convert.ToInt32(dr["ItemGroup"]);
                        retVal.Name = Convert.ToString(dr["ItemName_DK"]);
                        retVal.ImageFile = Convert.ToString(dr["ImageFile"]);
                        if (dr["Price"] != DBNull.Value)
                        {
                            retVal.Price = Convert.ToDouble(dr["Price"]);
                        }
                        retVal.SKU = Convert.ToString(dr["ItemNumber"]);
                        retVal.SortOrder = Convert.ToInt32(dr["SortOrder"]);
                        if (dr["Weight"] != DBNull.Value)
                        {
                            retVal.Weight = Convert.ToDouble(dr["Weight"]);
                        }
                        if (dr["Width"] != DBNull.Value)
                        {
                            retVal.Width = Convert.ToDouble(dr["Width"]);
                        }
                        if (dr["Length"] != DBNull.Value)
                        {
                            retVal.Length = Convert.ToDouble(dr["Length"]);
                        }
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deletes the item with this GUID through the DeleteItem procedure. The affected-row count
        /// is discarded, so a GUID that matches nothing completes without any signal to the caller.
        /// </summary>
        public static void DeleteItem(Guid guid_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            try
            {
                MySqlCommand comm = new MySqlCommand("DeleteItem", dbcon);
                MySqlParameter param = new MySqlParameter("guid", MySqlDbType.String);
                // Guid.ToString() uses the default "D" format: 32 lowercase hex digits in
                // 8-4-4-4-12 groups joined by hyphens, 36 characters in all.
                param.Value = guid_.ToString();
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                comm.ExecuteNonQuery();
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends the item's editable fields, with its Guid, to the UpdateItem procedure.
        /// CreationDate, CurrencyCode and IsActive are not passed to the procedure.
        /// </summary>
        public static void UpdateItem(IItem item_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            try
            {
                MySqlCommand comm = new MySqlCommand("UpdateItem", dbcon);
                // The parameter order is ItemNumber, ItemName_DK, Price, Height, Length, Width,
                // Weight, Description, ItemGroup, Guid, SortOrder, ImageFile. Because
                // UseProcedureBodies is off, any reordering here must be matched in the procedure.
                MySqlParameter param = new MySqlParameter("ItemNumber", MySqlDbType.String);
                param.Value = item_.SKU;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ItemName_DK", MySqlDbType.String);
                param.Value = item_.Name;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Price", MySqlDbType.Double);
                param.Value = item_.Price;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Height", MySqlDbType.Double);
                param.Value = item_.Height;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Length", MySqlDbType.Double);
                param.Value = item_.Length;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Width", MySqlDbType.Double);
                param.Value = item_.Width;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Weight", MySqlDbType.Double);
                param.Value = item_.Weight;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Description", MySqlDbType.String);
                param.Value = item_.Description;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ItemGroup", MySqlDbType.Int32);
                param.Value = item_.ItemGroupID;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Guid", MySqlDbType.String);
                // The Guid is sent in its string form, in the same format DeleteItem uses.
                param.Value = item_.Guid.ToString();
                comm.Parameters.Add(param);
                param = new MySqlParameter("SortOrder", MySqlDbType.Int32);
                param.Value = item_.SortOrder;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ImageFile", MySqlDbType.String);
                param.Value = item_.ImageFile;
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                // The affected-row count from ExecuteNonQuery is discarded, so the caller cannot
                // tell from this method how many rows changed.
                comm.ExecuteNonQuery();
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Inserts an item through the CreateItem procedure with the same twelve parameters, in the
        /// same order, as UpdateItem. The Guid comes from the caller's item in its string form, and
        /// CreationDate, CurrencyCode and IsActive are not sent.
        /// </summary>
        public static void CreateItem(IItem item_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            try
            {
                MySqlCommand comm = new MySqlCommand("CreateItem", dbcon);
                MySqlParameter param = new MySqlParameter("ItemNumber", MySqlDbType.String);
                param.Value = item_.SKU;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ItemName_DK", MySqlDbType.String);
                param.Value = item_.Name;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Price", MySqlDbType.Double);
                param.Value = item_.Price;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Height", MySqlDbType.Double);
                param.Value = item_.Height;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Length", MySqlDbType.Double);
                param.Value = item_.Length;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Width", MySqlDbType.Double);
                param.Value = item_.Width;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Weight", MySqlDbType.Double);
                param.Value = item_.Weight;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Description", MySqlDbType.String);
                param.Value = item_.Description;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ItemGroup", MySqlDbType.Int32);
                param.Value = item_.ItemGroupID;
                comm.Parameters.Add(param);
                param = new MySqlParameter("Guid", MySqlDbType.String);
                param.Value = item_.Guid.ToString();
                comm.Parameters.Add(param);
                param = new MySqlParameter("SortOrder", MySqlDbType.Int32);
                param.Value = item_.SortOrder;
                comm.Parameters.Add(param);
                param = new MySqlParameter("ImageFile", MySqlDbType.String);
                param.Value = item_.ImageFile;
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                // Nothing is returned, so a caller that needs to confirm the insert must read the
                // item back, for example with GetItem using the same Guid.
                comm.ExecuteNonQuery();
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the items the GetItemsForGroup procedure yields for the group id, one new Item
        /// per row. Each row is mapped exactly like SearchForItems, and an empty result gives an
        /// empty list.
        /// </summary>
        public static List<ZenviRex.Common.Interfaces.IItem> GetItemsForGroup(int itemGroupID_)
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            List<ZenviRex.Common.Interfaces.IItem> retVal = new List<IItem>();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetItemsForGroup", dbcon);
                MySqlParameter param = new MySqlParameter("itemGroupID", MySqlDbType.Int32);
                param.Value = itemGroupID_;
                comm.Parameters.Add(param);
                comm.CommandType = CommandType.StoredProcedure;
                // Any exception during the read loop discards the items already collected, because
                // retVal is returned only after the loop completes.
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        ZenviRex.Common.Interfaces.IItem item = new Item();

                        item.CreationDate = Convert.ToDateTime(dr["CreationDate"]);
                        item.CurrencyCode = Convert.ToString(dr["Valuta_Kode"]);
                        item.Description = Convert.ToString(dr["Description"]);
                        if (dr["Guid"] != DBNull.Value && dr["Guid"].ToString() != "")
                        {
                            item.Guid = new Guid(Convert.ToString(dr["Guid"]));
                        }
                        if (dr["Height"] != DBNull.Value)
                        {
                            item.Height = Convert.ToDouble(dr["Height"]);
                        }
                        item.IsActive = Convert.ToBoolean(dr["Active"]);
                        item.ItemGroupID = Convert.ToInt32(dr["ItemGroup"]);
                        item.Name = Convert.ToString(dr["ItemName_DK"]);
                        item.ImageFile = Convert.ToString(dr["ImageFile"]);
                        if (dr["Price"] != DBNull.Value)
                        {
                            item.Price = Convert.ToDouble(dr["Price"]);
                        }
                        item.SKU = Convert.ToString(dr["ItemNumber"]);
                        item.SortOrder = Convert.ToInt32(dr["SortOrder"]);
                        if (dr["Weight"] != DBNull.Value)
                        {
                            item.Weight = Convert.ToDouble(dr["Weight"]);
                        }
                        if (dr["Width"] != DBNull.Value)
                        {
                            item.Width = Convert.ToDouble(dr["Width"]);
                        }
                        if (dr["Length"] != DBNull.Value)
                        {
                            item.Length = Convert.ToDouble(dr["Length"]);
                        }
                        
                        retVal.Add(item);
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns all item groups from the GetItemGroups procedure, each mapped the same way as in
        /// GetItemGroup. The procedure takes no parameters, so none are bound.
        /// </summary>
        public static List<ZenviRex.Common.Objects.ItemGroup> GetItemGroups()
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            List<ZenviRex.Common.Objects.ItemGroup> retVal = new List<ZenviRex.Common.Objects.ItemGroup>();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetItemGroups", dbcon);

                comm.CommandType = CommandType.StoredProcedure;
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        // A new ItemGroup is made per row. A NULL Id or Priority throws
                        // InvalidCastException, which ends the read with no partial list returned.
                        ZenviRex.Common.Objects.ItemGroup itemGroup = new ZenviRex.Common.Objects.ItemGroup();
                        itemGroup.GroupName = Convert.ToString(dr["GroupName"]);
                        itemGroup.Id = Convert.ToInt32(dr["Id"]);
                        itemGroup.ImageFile = Convert.ToString(dr["ImageFile"]);
                        itemGroup.Priority = Convert.ToInt32(dr["Priority"]);
                        retVal.Add(itemGroup);
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads each row of the GetExhibitions procedure into an Exhibition object. The procedure
        /// takes no parameters, and an empty result gives an empty list.
        /// </summary>
        public static List<Exhibition> GetExhibitionDates()
        {
            MySqlConnectionStringBuilder conBuilder = new MySqlConnectionStringBuilder(connectionString);
            conBuilder.UseProcedureBodies = false;
            MySqlConnection dbcon = new MySqlConnection(conBuilder.ToString());
            dbcon.Open();
            List<Exhibition> retVal = new List<Exhibition>();
            try
            {
                MySqlCommand comm = new MySqlCommand("GetExhibitions", dbcon);

                comm.CommandType = CommandType.StoredProcedure;
                using (MySqlDataReader dr = comm.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    while (dr.Read())
                    {
                        // The initializer assigns all nine properties from the row. Columns read
                        // with ToString become empty strings when NULL. SlutDato, StartDato and
                        // aktiv go through Convert and throw InvalidCastException on NULL.
                        retVal.Add(new Exhibition
                        {
                            EndDate = Convert.ToDateTime(dr["SlutDato"]),
                            Hall = dr["Hal"].ToString(),
                            ImageFile = dr["Billede"].ToString(),
                            IsActive = Convert.ToBoolean(dr["aktiv"]),
                            Location = dr["MesseSted"].ToString(),
                            Spot = dr["Stand"].ToString(),
                            StartDate = Convert.ToDateTime(dr["StartDato"]),
                            SubTitle = dr["UnderTitel"].ToString(),
                            Title = dr["MesseTitel"].ToString()
                        });
                    }
                }
            }
            finally
            {
                if ((dbcon.State != ConnectionState.Closed) && (dbcon != null))
                {
                    dbcon.Close();
                    dbcon.Dispose();
                }
            }
            return retVal;
        }
    }
}
