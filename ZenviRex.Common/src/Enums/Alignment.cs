/*
 * Two alignment values; an unset Alignment reads as Left, value zero.
 */
namespace ZenviRex.Common.Enums
{
    public enum Alignment
    {
        Left,
        Right
    }
}
