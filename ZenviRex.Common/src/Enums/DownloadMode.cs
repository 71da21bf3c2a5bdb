/*
 * Two modes; an unset DownloadMode reads as Display, value zero.
 */
namespace ZenviRex.Common.Enums
{
    public enum DownloadMode
    {
        Display,
        Download
    }
}
