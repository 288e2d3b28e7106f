/*
 * Gender choices for an object; male, female and empty take the values 0, 1 and 2.
 */
namespace SocialMap.SocialMapPerspective2.Remote
{
    public enum ObjectGender
    {
        male,
        female,
        empty,
    }
}
