/*
 * Declares the settable fields of a catalog item: its identity (SKU and Guid), display data, group
 * and sort placement, and its measures and price. Height, width, weight, length and price are
 * nullable, so an unknown value is null rather than zero.
 */
using System;

namespace ZenviRex.Common.Interfaces
{
    public interface IItem
    {
        #region Properties
        String SKU { get; set; }
        String Name { get; set; }
        String ImageFile { get; set; }
        Double? Height { get; set; }
        Double? Width { get; set; }
        Double? Weight { get; set; }
        String Description { get; set; }
        Guid Guid { get; set; }
        Int32 ItemGroupID { get; set; }
        DateTime CreationDate { get; set; }
        Boolean IsActive { get; set; }
        Int32 SortOrder { get; set; }
        String CurrencyCode { get; set; }
        Double? Price { get; set; }
        Double? Length { get; set; }
        #endregion Properties
    }
}
