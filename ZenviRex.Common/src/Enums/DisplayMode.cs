/*
 * Three display sizes; an unset DisplayMode reads as Medium, value zero.
 */
namespace ZenviRex.Common.Enums
{
    public enum DisplayMode
    {
        Medium,
        Full,
        Thumbnail
    }
}
