/*
 * Shows a read-only user name and asks for that user's password. The caller sets sm_username,
 * subscribes to sm_checkPassword and reads sm_password afterwards. On OK all subscribers share one
 * CancelEventArgs. If Cancel is true after they ran, a wrong-password message appears, the field
 * is cleared and refocused, and the dialog stays open.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Dialogs.Drafts;

namespace SocialMap.Core.Controls.Dialogs
{
    /// <summary>
    /// Fragt das Passwort eines Benutzers ab. Beim OK prüfen die Abonnenten von sm_checkPassword das
    /// Passwort; setzt einer Cancel, bleibt der Dialog mit einer Meldung offen.
    /// </summary>
    public class SM_DialogPasswordCheck : SM_DialogDraft
    {
        private const string LANGUAGE_NAMESPACE = "dialogpasswordcheck";

        private LabelCALDARIX _labelUserName;
        private LabelCALDARIX _labelPassword;
        private TextBox _textBoxUserName;
        private TextBox _textBoxPassword;

        /// <summary>
        /// Prüft das eingegebene Passwort; Cancel = true weist es ab.
        /// </summary>
        public event CancelEventHandler sm_checkPassword;

        public SM_DialogPasswordCheck()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogPasswordCheck.lang.xml");
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._labelUserName = new LabelCALDARIX();
            this._labelPassword = new LabelCALDARIX();
            this._textBoxUserName = new TextBox();
            this._textBoxPassword = new TextBox();
            this.SuspendLayout();
            // 
            // _labelUserName
            // 
            this._labelUserName.AutoSize = true;
            this._labelUserName.Location = new System.Drawing.Point(12, 15);
            this._labelUserName.Name = "_labelUserName";
            this._labelUserName.Text = "username";
            this._labelUserName.translationNameSpace = LANGUAGE_NAMESPACE;
            this._labelUserName.translationKey = "username";
            // 
            // _textBoxUserName
            // 
            this._textBoxUserName.Location = new System.Drawing.Point(110, 12);
            this._textBoxUserName.Name = "_textBoxUserName";
            this._textBoxUserName.ReadOnly = true;
            this._textBoxUserName.Size = new System.Drawing.Size(170, 20);
            this._textBoxUserName.TabStop = false;
            // 
            // _labelPassword
            // 
            this._labelPassword.AutoSize = true;
            this._labelPassword.Location = new System.Drawing.Point(12, 44);
            this._labelPassword.Name = "_labelPassword";
            this._labelPassword.Text = "password";
            this._labelPassword.translationNameSpace = LANGUAGE_NAMESPACE;
            this._labelPassword.translationKey = "password";
            // 
            // _textBoxPassword
            // 
            this._textBoxPassword.Location = new System.Drawing.Point(110, 41);
            this._textBoxPassword.Name = "_textBoxPassword";
            this._textBoxPassword.Size = new System.Drawing.Size(170, 20);
            this._textBoxPassword.TabIndex = 0;
            this._textBoxPassword.UseSystemPasswordChar = true;
            // 
            // SM_DialogPasswordCheck
            // 
            this.ClientSize = new System.Drawing.Size(294, 116);
            this.Controls.Add(this._labelUserName);
            this.Controls.Add(this._textBoxUserName);
            this.Controls.Add(this._labelPassword);
            this.Controls.Add(this._textBoxPassword);
            this.Name = "SM_DialogPasswordCheck";
            this.translationNameSpace = LANGUAGE_NAMESPACE;
            this.translationKey = "title";
            this._buttonOk.translationNameSpace = LANGUAGE_NAMESPACE;
            this._buttonCancel.translationNameSpace = LANGUAGE_NAMESPACE;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Der angezeigte Benutzername.
        /// </summary>
        public string sm_username
        {
            get { return _textBoxUserName.Text; }
            set { _textBoxUserName.Text = value; }
        }

        /// <summary>
        /// Das eingegebene Passwort.
        /// </summary>
        public string sm_password
        {
            get { return _textBoxPassword.Text; }
        }

        protected override void sm_onLoad()
        {
            // Focus goes to the password box because the user name box is read-only and out of the
            // tab order.
            _textBoxPassword.Select();
        }

        protected override bool sm_onOkButtonClick()
        {
            // Cancel starts as false, so with no subscriber any password is accepted.
            CancelEventArgs e = new CancelEventArgs(false);
            if (sm_checkPassword != null)
            {
                sm_checkPassword(this, e);
            }
            if (e.Cancel)
            {
                MessageBoxFunctions.showMessageBox("messages.wrongpassword", LANGUAGE_NAMESPACE, MessageBoxenTypes.OK);
                _textBoxPassword.Text = string.Empty;
                _textBoxPassword.Select();
                // Returning false keeps the dialog open for another try.
                return false;
            }
            return true;
        }
    }
}
