/*
 * Declares a named item group with its id, picture file and priority.
 */
using System;

namespace ZenviRex.Common.Interfaces
{
    public interface IItemGroup
    {
        #region Properties
        String GroupName { get; set; }
        Int32 Id { get; set; }
        String ImageFile { get; set; }
        Int32 Priority { get; set; }
        #endregion Properties
    }
}
