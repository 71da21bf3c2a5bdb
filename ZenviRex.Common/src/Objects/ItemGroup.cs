/*
 * ItemGroup holds one group's name, id, image file and priority. Its natural ordering uses only
 * the name.
 */
using System;

namespace ZenviRex.Common.Objects
{
    public class ItemGroup : Interfaces.IItemGroup, IComparable<ItemGroup>
    {
        #region Fields
        private String m_GroupName;
        private Int32 m_Id;
        private String m_ImageFile;
        private Int32 m_Priority;
        #endregion Fields

        #region Implemenation of IComparable
        /// <summary>
        /// Compares GroupName with the default culture-sensitive string comparison, so Id and
        /// Priority play no part; "Art" sorts before "Books". A null GroupName here, or a null
        /// other, throws NullReferenceException, while a null other.GroupName sorts first.
        /// </summary>
        public int CompareTo(ItemGroup other)
        {
            return GroupName.CompareTo(other.GroupName);
        }
        #endregion Implemenation of IComparable

        #region Properties
        public String GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }
        public Int32 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public String ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }
        public Int32 Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }
        #endregion Properties
    }
}
