using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;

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
            // Fehler des UI-Threads, die nichts abfängt, zeigt das Fehlerfenster des Programms, aus
            // dem der Benutzer den Bericht senden kann.
            Application.ThreadException += (sender, e) => SM_MessageBoxFunctions.showMessageBox(e.Exception);
            Application.Run(new SM_Window());
        }
    }
}
