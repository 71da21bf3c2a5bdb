/*
 * UserPrincipal pairs an identity with roles parsed from one pipe-separated string. Role checks
 * use binary search over the sorted array.
 */
using System;
using System.Security.Principal;

namespace ZenviRex.Common
{
    public class UserPrincipal : IPrincipal
    {
        private readonly IIdentity _identity;
        private readonly string[] _roles;
        public UserPrincipal(IIdentity identity, string roles)
        {
            _identity = identity;
            // A null roles string throws here; an empty string gives one empty role.
            _roles = roles.Split('|');
            // BinarySearch needs this order: "b|a" becomes [a, b].
            Array.Sort(_roles);
        }

        #region Implementation of IPrincipal
        public bool IsInRole(string role)
        {
            if (Array.BinarySearch(_roles, role) < 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Properties
        public IIdentity Identity
        {
            get { return _identity; }
        }
        #endregion Properties
    }
}
