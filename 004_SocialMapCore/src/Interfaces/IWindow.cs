using SM = SocialMap.Core.Controls.Window;

namespace SocialMap.Core.Interfaces
{
    /// <summary>
    /// Controls um Events erweitern sinnvoll jederzeit auf für das gesamte anwendungsprogramm gültige Daten zuzugreifen
    /// </summary>
    public interface IWindow
    {
        /// <summary>
        /// Das Basiswindow Interface welches alle wichtigen Daten für das gesamte Programm enthällt
        /// </summary>
        SM.SM_Window sm_window { get; set; }
    }
}
