using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Window;

namespace SocialMap
{
    /// <summary>
    /// Der Start des Programms SocialMap.exe.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt: das Hauptfenster meldet den Benutzer selbst an, lädt die Plugins
        /// (Plugins-Ordner) und zeigt die Perspektiven. Die Startargumente liest es selbst.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SM_Window());
        }
    }
}
