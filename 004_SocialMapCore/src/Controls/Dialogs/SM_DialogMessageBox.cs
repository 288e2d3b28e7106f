/*
 * Shows a modal message dialog built on SM_DialogDraft. Each static sm_show overload creates a new
 * instance, sets the OK caption, the message text and, except in the one-argument form, the icon
 * type, then blocks in ShowDialog and returns its result. The one-, two- and three-argument forms
 * hide the cancel button and leave a single OK button. The four-argument form keeps both buttons
 * and sets both captions. Setting sm_dialogMessageBoxType swaps the icon in the 48x48 picture
 * panel.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs.Drafts;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Dialogs {
    public class SM_DialogMessageBox : SM_DialogDraft {
        /// <summary>
        /// The values start at 1, so a field left at its default of 0 matches none of them.
        /// </summary>
        public enum SM_DialogMessageBoxTypes {
            Info = 1,
            Warning = 2,
            Error = 3
        }

        private SM_DialogMessageBoxTypes _sm_dialogMessageBoxType;

        [Localizable(true)]
        [DefaultValue(SM_DialogMessageBoxTypes.Info)]
        [Browsable(true)]
        [Category("SocialMap")]
        public SM_DialogMessageBoxTypes sm_dialogMessageBoxType {
            get {
                return this._sm_dialogMessageBoxType;
            }
            set {
                this._sm_dialogMessageBoxType = value;

                // Each known type loads its bitmap and stretches it to the panel's 48x48 size, so
                // the 16x16 warning bitmap is drawn three times larger. Any other value, such as
                // 0, falls to default and keeps the image the panel already shows.
                switch (this._sm_dialogMessageBoxType) {
                    case SM_DialogMessageBoxTypes.Info:
                        this.sm_picturePanel.BackgroundImage = Core.Properties.Resources.res_Bitmap_Info64x64;
                        this.sm_picturePanel.BackgroundImageLayout = ImageLayout.Stretch;
                        break;

                    case SM_DialogMessageBoxTypes.Warning:
                        this.sm_picturePanel.BackgroundImage = Core.Properties.Resources.res_Bitmap_Warning16x16;
                        this.sm_picturePanel.BackgroundImageLayout = ImageLayout.Stretch;
                        break;

                    case SM_DialogMessageBoxTypes.Error:
                        this.sm_picturePanel.BackgroundImage = Core.Properties.Resources.res_Bitmap_Attention64x64;
                        this.sm_picturePanel.BackgroundImageLayout = ImageLayout.Stretch;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The constructor is private, so callers can only create the dialog through sm_show. The
        /// language file is registered before InitializeComponent builds the controls.
        /// </summary>
        private SM_DialogMessageBox() {
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogUpdateService.lang.xml");
            this.InitializeComponent();
        }

        /// <summary>
        /// This overload never sets sm_dialogMessageBoxType, so the panel keeps the Info image that
        /// InitializeComponent assigns. The OK caption is looked up under the key words.ok.
        /// </summary>
        public static DialogResult sm_show(string message) {
            SM_DialogMessageBox dialog = new SM_DialogMessageBox();
            dialog._buttonOk.Text = Language.Instance().SM_GetText("words.ok");
            dialog._buttonOk.Location = dialog._buttonOk.Location;
            dialog._buttonCancel.Visible = false;
            dialog.sm_messageBoxText.Text = message;
            return dialog.ShowDialog();
        }

        public static DialogResult sm_show(string message, SM_DialogMessageBoxTypes type) {
            SM_DialogMessageBox dialog = new SM_DialogMessageBox();
            dialog._buttonOk.Text = CALDARIX.Helpers.Language.Instance().SM_GetText("words.ok");
            dialog._buttonOk.Location = dialog._buttonOk.Location;
            dialog._buttonCancel.Visible = false;
            dialog.sm_messageBoxText.Text = message;
            dialog.sm_dialogMessageBoxType = type;
            return dialog.ShowDialog();
        }

        public static DialogResult sm_show(string message, SM_DialogMessageBoxTypes type, string okText) {
            SM_DialogMessageBox dialog = new SM_DialogMessageBox();
            dialog._buttonOk.Text = okText;
            dialog._buttonOk.Location = dialog._buttonOk.Location;
            dialog._buttonCancel.Visible = false;
            dialog.sm_messageBoxText.Text = message;
            dialog.sm_dialogMessageBoxType = type;
            return dialog.ShowDialog();
        }

        /// <summary>
        /// This is the only overload that leaves the cancel button visible, so the user chooses
        /// between both buttons of the draft dialog.
        /// </summary>
        public static DialogResult sm_show(string message, SM_DialogMessageBoxTypes type, string okText, string cancelText) {
            SM_DialogMessageBox dialog = new SM_DialogMessageBox();
            dialog._buttonOk.Text = okText;
            dialog._buttonCancel.Text = cancelText;
            dialog.sm_messageBoxText.Text = message;
            dialog.sm_dialogMessageBoxType = type;
            return dialog.ShowDialog();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.sm_messageBoxText = new System.Windows.Forms.Label();
            this.sm_picturePanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 121);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(143, 121);
            this._buttonOk.translationNameSpace = "words";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(223, 121);
            this._buttonCancel.translationNameSpace = "words";
            // 
            // sm_messageBoxText
            // 
            this.sm_messageBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_messageBoxText.Location = new System.Drawing.Point(72, 13);
            this.sm_messageBoxText.Name = "sm_messageBoxText";
            this.sm_messageBoxText.Size = new System.Drawing.Size(219, 90);
            this.sm_messageBoxText.TabIndex = 10;
            // 
            // sm_picturePanel
            // 
            this.sm_picturePanel.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_Info64x64;
            this.sm_picturePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.sm_picturePanel.Location = new System.Drawing.Point(12, 13);
            this.sm_picturePanel.Name = "sm_picturePanel";
            this.sm_picturePanel.Size = new System.Drawing.Size(48, 48);
            this.sm_picturePanel.TabIndex = 11;
            // 
            // SM_DialogMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(303, 149);
            this.Controls.Add(this.sm_picturePanel);
            this.Controls.Add(this.sm_messageBoxText);
            this.Name = "SM_DialogMessageBox";
            this.Controls.SetChildIndex(this.sm_messageBoxText, 0);
            this.Controls.SetChildIndex(this.sm_picturePanel, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private IContainer components;
        /// <summary>
        /// The message label is anchored on all four sides, so it resizes with the dialog while the
        /// icon panel stays at its fixed top-left position.
        /// </summary>
        private Label sm_messageBoxText;
        private Panel sm_picturePanel;

        #endregion
    }
}
