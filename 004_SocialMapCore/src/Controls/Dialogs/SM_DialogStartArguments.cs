using System.Windows.Forms;

using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Helpers;

namespace SocialMap.Core.Controls.Dialogs
{
    /// <summary>
    /// A dialog to inform about the loaded start arguments.
    /// </summary>
    public partial class SM_DialogStartArguments : SM_DialogDraft
    {
        #region creator/ destroyer

        /// <summary>
        /// Constructor.
        /// </summary>
        public SM_DialogStartArguments()
        {
            // The language file is registered before InitializeComponent, which assigns the
            // translation keys.
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogStartArguments.lang.xml");
            this.InitializeComponent();

            // Navigation is disabled in the designer, so this HTML is the only content the view
            // can show; set it after InitializeComponent, since the browser is created there.
            _webBrowser.DocumentText = SM_StartArgumentHandler.getInstance().sm_infoAsHTML;
        }

        #endregion
    }
}
