/*
 * A three-state byte value; default(Bit) is False (0), not Empty.
 */
namespace CALDARIX.Functions
{
    public enum Bit : byte
    {
        True = 1,
        False = 0,
        Empty = 2
    }
}
