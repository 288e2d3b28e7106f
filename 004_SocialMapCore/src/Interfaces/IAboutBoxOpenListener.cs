/*
 * Contract with a single method, sm_openAboutBox, which takes no arguments and returns nothing.
 */
namespace SocialMap.Core.Interfaces
{
    public interface IAboutBoxOpenListener {
        void sm_openAboutBox();
    }
}
