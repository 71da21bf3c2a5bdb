/*
 * Item holds the data for one item behind the IItem interface. Each property passes straight
 * through to its field with no checks. String fields start empty rather than null, so callers can
 * read them without null checks until something assigns null. Sizes, weight and price are
 * nullable, which keeps an unknown value apart from an explicit zero.
 */
using System;
using ZenviRex.Common.Interfaces;

namespace ZenviRex.Common.Objects
{
    public class Item : IItem
    {
        #region Fields
        private String m_SKU = "";
        private String m_Name = "";
        private String m_ImageFile = "";
        /// <summary>
        /// Height, Width, Weight and Length are nullable: null means no value was given, which
        /// differs from zero.
        /// </summary>
        private Double? m_Height;
        private Double? m_Width;
        private Double? m_Weight;
        private String m_Description = "";
        /// <summary>
        /// new Guid() yields Guid.Empty rather than a generated value, so every item whose Guid is
        /// never assigned shares the same one.
        /// </summary>
        private Guid m_Guid = new Guid();
        private Int32 m_ItemGroupID = 0;
        /// <summary>
        /// No initializer, so an unset creation date reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_CreationDate;
        private Boolean m_IsActive = false;
        /// <summary>
        /// Starts at zero, so items that never get a sort order all tie at zero.
        /// </summary>
        private Int32 m_SortOrder = 0;
        /// <summary>
        /// CurrencyCode and Price are set separately; nothing requires one when the other is
        /// present.
        /// </summary>
        private String m_CurrencyCode = "";
        /// <summary>
        /// Null when no price is known, distinct from a price of zero.
        /// </summary>
        private Double? m_Price;
        private Double? m_Length;
        #endregion Fields

        #region Properties
        public String SKU
        {
            get { return m_SKU; }
            set { m_SKU = value; }
        }
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public String ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }
        public Double? Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
        public Double? Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        public Double? Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }
        public String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        public Guid Guid
        {
            get { return m_Guid; }
            set { m_Guid = value; }
        }
        public Int32 ItemGroupID
        {
            get { return m_ItemGroupID; }
            set { m_ItemGroupID = value; }
        }
        public DateTime CreationDate
        {
            get { return m_CreationDate; }
            set { m_CreationDate = value; }
        }
        public Boolean IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public Int32 SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }
        public String CurrencyCode
        {
            get { return m_CurrencyCode; }
            set { m_CurrencyCode = value; }
        }
        public Double? Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }
        public Double? Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
        #endregion Properties
    }
}
