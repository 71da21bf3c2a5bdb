/*
 * Exhibition is a plain data holder for one exhibition. Each property reads and writes its own
 * field with no checks, so nothing keeps StartDate before EndDate or rejects null or empty
 * strings. No field has an initializer: strings start as null, dates as DateTime.MinValue and
 * IsActive as false.
 */
using System;

namespace ZenviRex.Common.Objects
{
    public class Exhibition
    {
        #region Fields
        private String m_Title;
        private String m_SubTitle;
        private String m_Location;
        /// <summary>
        /// StartDate and EndDate are set independently, so an exhibition can hold an end date
        /// earlier than its start.
        /// </summary>
        private DateTime m_StartDate;
        private DateTime m_EndDate;
        private String m_Hall;
        private String m_Spot;
        private Boolean m_IsActive;
        /// <summary>
        /// Null until set, unlike Item.ImageFile, which starts as an empty string.
        /// </summary>
        private String m_ImageFile;
        #endregion Fields

        #region Properties
        public String Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }
        public String SubTitle
        {
            get { return m_SubTitle; }
            set { m_SubTitle = value; }
        }
        public String Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        public String Hall
        {
            get { return m_Hall; }
            set { m_Hall = value; }
        }
        public String Spot
        {
            get { return m_Spot; }
            set { m_Spot = value; }
        }
        public Boolean IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public String ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }
        #endregion Properties
    }
}
