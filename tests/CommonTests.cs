/*
 * Checks that a principal built from a '|'-separated role string answers IsInRole with true for
 * each listed role.
 */
using Xunit;
using ZenviRex.Common;
using ZenviRex.Common.Objects;

namespace ZenviRex.Tests
{
    public class CommonTests
    {
        [Fact]
        public void UserPrincipalIsInEachOfItsRolesAndNoOther()
        {
            UserIdentity identity = new UserIdentity("anna", "anna@example.com", "Retailer|Administrator");
            UserPrincipal principal = new UserPrincipal(identity, identity.Roles);

            Assert.True(principal.IsInRole("Retailer"));
            Assert.True(principal.IsInRole("Administrator"));
            // Checks that a role not in the string is refused.
            Assert.False(principal.IsInRole("NotDefined"));
        }
    }
}
