using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// Basis für eigene UserControls: lädt Sprachdateien und kann beim Aussetzen des Layouts auch
    /// das Neuzeichnen durch das System aussetzen.
    /// </summary>
    public class UserControlCALDARIX : UserControl
    {
        private bool _systemLayoutSuspended;

        /// <summary>
        /// true: SuspendLayout/ResumeLayout setzen auch das Neuzeichnen des Fensters aus
        /// (SystemFunctions.suspendLayout), sobald es ein Fenster gibt.
        /// </summary>
        [DefaultValue(false)]
        [Category("Darstellung")]
        public bool sm_useSystemLayoutSuspend { get; set; }

        /// <summary>
        /// Lädt eine Sprachdatei in die aktuelle Sprache
        /// </summary>
        protected void sm_addLanguageFile(string file)
        {
            if (Language.Instance() != null)
            {
                Language.Instance().sm_loadFile(file);
            }
        }

        public new void SuspendLayout()
        {
            base.SuspendLayout();
            if (sm_useSystemLayoutSuspend && IsHandleCreated && !_systemLayoutSuspended)
            {
                _systemLayoutSuspended = true;
                SystemFunctions.suspendLayout(this);
            }
        }

        public new void ResumeLayout()
        {
            ResumeLayout(true);
        }

        public new void ResumeLayout(bool performLayout)
        {
            base.ResumeLayout(performLayout);
            if (_systemLayoutSuspended)
            {
                _systemLayoutSuspended = false;
                SystemFunctions.resumeLayout(this);
            }
        }
    }
}
