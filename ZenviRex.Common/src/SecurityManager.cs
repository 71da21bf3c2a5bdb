/*
 * Hashes a password with SHA-1 over the PasswordIV app setting followed by the password, returning
 * uppercase hex.
 */
using System.Configuration;
using System.Web.Security;

namespace ZenviRex.Common
{
    public static class SecurityManager
    {
        public static string HashPassword(string password)
        {
            string passwordIV = ConfigurationManager.AppSettings["PasswordIV"];
            // A missing setting concatenates as empty, so only the password is hashed.
            string toBeHashed = passwordIV + password;
            return FormsAuthentication.HashPasswordForStoringInConfigFile(toBeHashed, "sha1");
        }
    }
}
