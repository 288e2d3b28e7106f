/*
 * Byte-backed loading styles named by colour and full or half variant, plus None. The explicit
 * values do not follow declaration order.
 */
using System.Windows.Forms;


namespace SocialMap.Core.Controls.Subcontrols
{
    public enum SM_LoadingStyle : byte
    {
        FullBlue64 = 0,
        HalfBlue64 = 1,
        HalfBlue32 = 11,
        FullGreen64 = 2,
        HalfGreen64 = 3,
        HalfGreen32 = 12,
        FullRed64 = 4,
        HalfRed64 = 5,
        HalfRed32 = 10,
        FullYellow64 = 6,
        HalfYellow64 = 7,
        HalfYellow32 = 9,
        None = 8,
    }
}
