/*
 * Carries a user's name, email address and role string as an IIdentity. The parameterless
 * constructor gives an unauthenticated identity with empty strings, and the three-argument
 * constructor gives an authenticated one. No value can change after construction.
 */
using System;
using System.Security.Principal;

namespace ZenviRex.Common.Objects
{
    public class UserIdentity : IIdentity
    {
        #region Fields
        private String m_Name = "";
        private String m_EmailAddress = "";
        /// <summary>
        /// Holds all roles in one string; the tests join several with '|' before handing it to
        /// UserPrincipal.
        /// </summary>
        private String m_Roles = "";
        private Boolean m_IsAuthenticated = false;
        #endregion Fields

        #region Constructors
        public UserIdentity()
        {
        }

        public UserIdentity(String userName, String emailAddress, String roles)
        {
            m_Name = userName;
            m_EmailAddress = emailAddress;
            m_Roles = roles;
            // Only this constructor sets the flag, so any identity built with values counts as
            // authenticated.
            m_IsAuthenticated = true;
        }
        #endregion Constructors

        #region Implementation of IIdentity
        public String Name
        {
            get { return m_Name; }
        }
        public String AuthenticationType
        {
            // Stays the same whichever constructor built the identity, including an
            // unauthenticated one.
            get { return "Forms"; }
        }
        public Boolean IsAuthenticated
        {
            get { return m_IsAuthenticated; }
        }
        #endregion Implementation of IIdentity

        #region Properties
        public String EmailAddress
        {
            get { return m_EmailAddress; }
        }
        public String Roles
        {
            get { return m_Roles; }
        }
        #endregion Properties
    }
}
