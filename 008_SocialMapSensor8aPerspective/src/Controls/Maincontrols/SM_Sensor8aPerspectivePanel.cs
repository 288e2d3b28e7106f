using System.Windows.Forms;

namespace SocialMap.Sensor8aPerspective.Controls.Maincontrols
{
    /// <summary>
    /// Sensor 8a main control: the embedded browser that shows the Sensor 8a web application;
    /// the perspective navigates it by setting Url.
    /// </summary>
    public class SM_Sensor8aPerspectivePanel : WebBrowser
    {
    }
}
