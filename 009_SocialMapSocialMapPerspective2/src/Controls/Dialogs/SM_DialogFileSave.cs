/*
 * Asks for a file name without extension and builds the full path from the initial directory, the
 * typed name and the extension. Each text change re-validates the name and enables OK only when it
 * is non-empty, has no invalid path characters and no file already exists at the built path. Enter
 * and Escape in the text box reuse the base dialog's OK and Cancel handlers.
 */
using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;
using System.IO;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    public partial class SM_DialogFileSave : SM_DialogDraft
    {
        public SM_DialogFileSave()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogFileSave.lang.xml");
            InitializeComponent();
        }

        public String sm_fileName
        {
            get 
            {
                // Example: directory "C:\maps", text "plan", extension ".smp" gives
                // "C:\maps\plan.smp".
                return Path.Combine(this.sm_initialDirectory, this.textBox1.Text + "." + sm_extension);
            }
            set 
            {
                // Only the base name is kept, so the directory and extension of the assigned path
                // are dropped.
                this.textBox1.Text = Path.GetFileNameWithoutExtension(value);
            }
        }

        private String _sm_initialDirectory;
        public String sm_initialDirectory
        {
            get { return _sm_initialDirectory; }
            set { _sm_initialDirectory = value; }
        }

        private String _sm_extension;
        public String sm_extension
        {
            get 
            {
                if (!String.IsNullOrEmpty(_sm_extension))
                {
                    // Strips leading and trailing dots, then whitespace, so ".smp" becomes "smp".
                    return _sm_extension.Trim(char.Parse(".")).Trim();
                }
                else
                {
                    return String.Empty;
                }
            }
            set { _sm_extension = value; }
        }

        private Boolean sm_checkFile()
        {
            // Checking the directory first keeps the sm_fileName getter from running Path.Combine
            // on a null directory.
            if(String.IsNullOrEmpty(sm_initialDirectory))
            {
                return false;
            }
            if(String.IsNullOrEmpty(sm_fileName))
            {
                return false;
            }
            if (String.IsNullOrEmpty(sm_extension))
            {
                return false;
            }
            // A true result means an existing file, which disables OK.
            return File.Exists(this.sm_fileName);

        }

        private void EventHandler_textBox_TextChanged(object sender, EventArgs e)
        {   
            // Confirm needs a non-empty name without invalid path characters and no existing file at the combined path.
            this._buttonOk.Enabled = !String.IsNullOrEmpty(this.textBox1.Text) && this.textBox1.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0 && !this.sm_checkFile();
        }

        private void EventHandler_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms only while OK is enabled, so the keyboard cannot skip validation.
            if (e.KeyData == Keys.Return && this._buttonOk.Enabled == true)
            {
                base.EventHander_ButtonOK_Click(this._buttonOk, EventArgs.Empty);
            }
            else if (e.KeyData == Keys.Escape)
            {
                base.EventHandler_ButtonCancel_Click(this, EventArgs.Empty);
            }
        }
    }
}
