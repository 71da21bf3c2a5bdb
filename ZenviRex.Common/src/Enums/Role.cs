/*
 * An unset Role reads as Administrator, value zero, not NotDefined.
 */
namespace ZenviRex.Common.Enums
{
    public enum Role
    {
        Administrator,
        Retailer,
        NotDefined
    }
}
