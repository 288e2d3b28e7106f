/*
 * Builds the text of an exception report and lets the user mail it. Around the base dialog's debug
 * message it writes sections on the application, its folders, the files in the startup and plugin
 * folders, and the loaded perspectives. The constructor finds the first open SM_Window and uses
 * its license to decide whether the named mail button is shown and which identifier goes with a
 * mail. writeMessage fixes the order of the sections. sm_sendMail appends the user's description,
 * converts the rich text to HTML and sends it.
 */
using System;
using SocialMap.Core.Functions;
using System.IO;
using System.Reflection;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Controls.Dialogs;
using CALDARIX.Controls.DotNetBar;

namespace SocialMap.Core.Controls.Dialogs
{
    /// <summary>
    /// This dialog is for showing exceptions 
    /// </summary>
    public class SM_DialogException : DialogExceptionCALDARIX
    {
        /// <summary>
        /// License key hash of the registered product, sent with a named mail. It stays null when
        /// no registered main window was found, so a named send then carries no identifier.
        /// </summary>
        private String _userIdentifier;
        /// <summary>
        /// Owns the two mail buttons, which are created with it, and the progress bar, which the
        /// constructor adds. Dispose frees all of them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ButtonCALDARIX _ButtonSendMailAnonymn;
        private ButtonCALDARIX _ButtonSendMail;
        /// <summary>
        /// Hidden in the designer setup; sm_sendMail drives it through a ProgressbarHandler during
        /// a send.
        /// </summary>
        private ProgressBar _progressBar;

        /// <summary>
        /// The components container must exist, so InitializeComponent runs before the progress bar
        /// is added to it. The reduced view and the texts are set before the license check changes
        /// the buttons.
        /// </summary>
        public SM_DialogException() : base()
        {
            this.InitializeComponent();
            this.components.Add(this._progressBar);
            base.showReducedView();
            base.defaultTextForUserDescription = Language.GetText("userdescriptioninfo", "exceptionwindow");
            this.Text = Language.GetText("text", "exceptionwindow") + " :: " + SM_Application.Name;
            base.baseInfoDescription = Language.GetText("text", "info");


            // Takes the first open form that is an SM_Window; later ones are ignored.
            SM_Window mainForm = null;
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                if (Application.OpenForms[i] is SM_Window)
                {
                    mainForm = Application.OpenForms[i] as SM_Window;
                    break;
                }
            }


            // With no main window, no license or an unregistered one, only anonymous sending is
            // offered.
            if (mainForm == null || mainForm.sm_license == null || !mainForm.sm_license.isRegistered())
            {
                _ButtonSendMail.Visible = false;
                _ButtonSendMail.Enabled = false;
                // The anonymous button takes the hidden button's slot, for example moving from x
                // 226 to 327, so no gap is left in the row.
                _ButtonSendMailAnonymn.Location = _ButtonSendMail.Location;
            }
            else
            {
                // Kept for sm_sendMail, which passes it only when the send is not anonymous.
                _userIdentifier = mainForm.sm_license.SM_RegistrationObject.SM_ProductLicenseKeyHash;

                _ButtonSendMail.Visible = true;
                _ButtonSendMail.Enabled = true;
                _ButtonSendMailAnonymn.Visible = true;
                _ButtonSendMailAnonymn.Enabled = true;
            }
            mainForm = null;
        }

        protected override string preLoadableLanguageFile
        {
            get { return "SocialMap.Core.Controls.Dialogs.SM_DialogException.lang.xml"; }
        }

        /// <summary>
        /// The order of these calls is the order of the sections in the report, ending with a
        /// separator line.
        /// </summary>
        protected override void writeMessage()
        {
            base.sm_writeOnlyDebugMessage();
            this.sm_writeApplicationContext();
            this.sm_writeApplicationFilesContext();
            this.sm_writePluginFilesContext();
            this.sm_writePerspectives();
            base.sm_writeSeperatorLine();
        }

        /// <summary>
        /// Writes one bold label and one value line for each item, then a blank line that ends the
        /// section.
        /// </summary>
        public void sm_writeApplicationContext()
        {
            base.sm_writeText("Application: ", FontStyle.Bold);
            base.sm_writeText(SM_Application.Name + " " + SM_Application.version + " " + SM_Application.ReleaseName + Environment.NewLine);
            base.sm_writeText("OS: ", FontStyle.Bold);
            base.sm_writeText(Environment.OSVersion + Environment.NewLine);
            base.sm_writeText("UserDataFolder: ", FontStyle.Bold);
            base.sm_writeText(SM_Enviroment.getMyDocumentsDirectory() + Environment.NewLine);
            base.sm_writeText("UserSettingsFolder: ", FontStyle.Bold);
            base.sm_writeText(SM_Enviroment.getUserSettingsDirectory() + Environment.NewLine);
            base.sm_writeText("AllUserSettingsFolder: ", FontStyle.Bold);
            base.sm_writeText(SM_Enviroment.getAllUserSettingsDirectory() + Environment.NewLine);
            base.sm_writeText("OldUserSettingsFolder: ", FontStyle.Bold);
            base.sm_writeText(SM_Enviroment.getSettungsFolderOld() + Environment.NewLine);
            base.sm_writeText("ExecutablePath: ", FontStyle.Bold);
            base.sm_writeText(SM_Application.ExecutablePath + Environment.NewLine);
            base.sm_writeText("LanguageFolder: ", FontStyle.Bold);
            base.sm_writeText(SM_Enviroment.getFolderLanguage() + Environment.NewLine);
            base.sm_writeText("dot.net FrameWork: ", FontStyle.Bold);
            base.sm_writeText(Environment.Version + Environment.NewLine);
            base.sm_writeText(Environment.NewLine);
        }

        public void sm_writeApplicationFilesContext()
        {
            sm_writePathFiles("StartupPath", SM_Application.StartupPath);
        }

        /// <summary>
        /// For an existing folder, each file gets one italic line. Only .dll and .exe files are
        /// loaded with Assembly.LoadFrom so their full assembly name can be added in dark blue. The
        /// extension test is case-sensitive, so Foo.DLL is listed without a name. Any file named
        /// uninstall, in any case, is not loaded. A failing load writes its message in red instead
        /// of the newline. The section always ends with a blank line.
        /// </summary>
        private void sm_writePathFiles(String text, String path)
        {
            base.sm_writeText(text + ": ", FontStyle.Bold);
            base.sm_writeText(path + Environment.NewLine);
            if (Directory.Exists(path) == true)
            {
                String[] files = Directory.GetFiles(path);
                Assembly assembly;
                for (int i = 0; i < files.Length; i++)
                {
                    base.sm_writeText("\t- " + Path.GetFileName(files[i]), FontStyle.Italic);
                    try
                    {
                        if (Path.GetExtension(files[i]) == ".dll" || Path.GetExtension(files[i]) == ".exe")
                        {
                            if (Path.GetFileNameWithoutExtension(files[i]).ToLower() != "uninstall")
                            {
                                assembly = Assembly.LoadFrom(files[i]);
                                base.sm_writeText(" (" + assembly.GetName().ToString() + ")", FontStyle.Italic, Color.DarkBlue);
                            }
                        }
                        base.sm_writeText(Environment.NewLine);
                    }
                    catch (Exception e)
                    {
                        base.sm_writeText("\t" + e.Message, FontStyle.Italic, Color.Red);
                    }
                }
                assembly = null;
            }
            else
            {
                // A missing folder gives a red note instead of a file list.
                base.sm_writeText("\tdidn't exists" + Environment.NewLine, FontStyle.Bold, Color.Red);
            }
            base.sm_writeText(Environment.NewLine);
        }

        public void sm_writePluginFilesContext()
        {
            sm_writePathFiles("PluginPath", SM_Enviroment.getPluginDirectory());
        }

        /// <summary>
        /// Lists every non-null perspective of the first open SM_Window by type name and its
        /// sm_created value. Both early returns leave out the closing blank line.
        /// </summary>
        private void sm_writePerspectives()
        {
            base.sm_writeText("Perspectives:", FontStyle.Bold);
            base.sm_writeText(Environment.NewLine);
            SM_Window mainForm = null;
            foreach (Form form in Application.OpenForms)
            {
                if (form is SM_Window)
                {
                    mainForm = form as SM_Window;
                    break;
                }
            }
            if (mainForm == null)
            {
                base.sm_writeText("\t- Can't get mainForm", FontStyle.Italic, Color.Red);
                return;
            }
            else if (mainForm.sm_perspectivePlugins == null || mainForm.sm_perspectivePlugins.Count == 0)
            {
                base.sm_writeText("\t- No Perspectives are loaded", FontStyle.Italic, Color.Red);
                return;
            }
            else
            {
                foreach (IPerspectivePlugin perspective in mainForm.sm_perspectivePlugins)
                {
                    if (perspective != null)
                    {
                        base.sm_writeText("\t- " + perspective.GetType().ToString(), FontStyle.Italic);
                        base.sm_writeText(", " + perspective.sm_created, FontStyle.Italic);
                        base.sm_writeText(Environment.NewLine);
                    }
                }
            }
            base.sm_writeText(Environment.NewLine);
        }

        private void EventHandler_ButtonSendMail_Click(object sender, EventArgs e)
        {
            this.sm_sendMail(false);
        }

        /// <summary>
        /// Three progress steps match start(3). The description is added only when it isn't blank
        /// and differs from the default hint text. Both buttons are disabled only when the send
        /// does not throw. After a failure the error is logged and shown, and the buttons stay
        /// enabled so the user can try again.
        /// </summary>
        private void sm_sendMail(bool anonym)
        {
            base.UseWaitCursor = true;
            ProgressbarHandler ph = new ProgressbarHandler(_progressBar);
            ph.start(3);
            try
            {
                if (_textBoxUserErrorDescription.Text.Trim().Length > 0 && _textBoxUserErrorDescription.Text != _defaultTextForUserDescription)
                {
                    // Selects the last character before the description is appended.
                    _richTextBoxException.Select(_richTextBoxException.Text.Length - 1, 1);
                    base.sm_writeText(Environment.NewLine + "UserDescription: " + Environment.NewLine, FontStyle.Bold);
                    base.sm_writeText(_textBoxUserErrorDescription.Text, FontStyle.Italic);
                    base.sm_writeSeperatorLine();
                }
                ph.step();
                // The whole rich text, including the appended description, is converted to HTML.
                // An anonymous send passes null instead of the identifier.
                SM_Functions.sendExceptionMail(new CALDARIX.Helpers.Rtf2Html(this._richTextBoxException.Rtf).Html, !anonym ? this._userIdentifier : null);
                ph.step();
                this._ButtonSendMailAnonymn.Enabled = false;
                this._ButtonSendMail.Enabled = false;
                ph.step();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                MessageBox.Show("Error on mail send", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            // After a send, a full view is switched back to the reduced one through the base
            // toggle handler, then repainted.
            if (base.sm_isFullView == true)
            {
                base.EventHandler_ButtonToggleView_Click(null, null);
                base.Update();
            }
            ph.end();
            base.UseWaitCursor = false;
        }

        private void EventHandler_ButtonSendMailAnonymn_Click(object sender, EventArgs e)
        {
            this.sm_sendMail(true);
        }

        /// <summary>
        /// Scaling for the font (AutoScaleMode.Font) enlarges the controls under Mono (those of the
        /// base dialog twice) while the window keeps the size of its view, so the text box covers
        /// the buttons; the layout that follows places the row of buttons again at the bottom right
        /// and ends the text boxes above it, inside the window. Called by the base dialog's
        /// InitializeComponent before this dialog's controls exist.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The null check skips the early layout passes that run before this dialog's controls
            // exist.
            if (this._progressBar == null)
            {
                return;
            }
            // moveX is the shift that puts button1's right edge 7 px from the client edge. For
            // example, with a client width of 530 and button1.Right at 503, moveX is 530 - 7 - 503
            // = 20.
            int moveX = this.ClientSize.Width - 7 - this.button1.Right;
            foreach (Control button in new Control[] { this.button1, this._ButtonSendMail, this._ButtonSendMailAnonymn, this._progressBar })
            {
                // Every control in the row gets button1's top. For a button1 23 px high, this is
                // 278 - 1 - 23 = 254, the designer's value. The row keeps its spacing because each
                // control moves by the same moveX.
                button.Location = new Point(button.Left + moveX, this.ClientSize.Height - 1 - this.button1.Height);
            }
            // the text box ends above the description (full view) and the description above the buttons
            int bottom = this.button1.Top - 6;
            if (this.Controls.Contains(this._textBoxUserErrorDescription))
            {
                this._textBoxUserErrorDescription.Size = new Size(this.ClientSize.Width - 7 - this._textBoxUserErrorDescription.Left, bottom - this._textBoxUserErrorDescription.Top);
                // For example, with button1 at top 254, the description ends at 248 and the
                // exception text ends 6 px above the description's top.
                bottom = this._textBoxUserErrorDescription.Top - 6;
            }
            this._richTextBoxException.Size = new Size(this.ClientSize.Width - 7 - this._richTextBoxException.Left, bottom - this._richTextBoxException.Top);
        }

        /// <summary>
        /// Disposing components frees the two mail buttons and the progress bar before the base
        /// dialog frees its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container is created first because both mail buttons register with it. Base controls
        /// are only repositioned or retitled here. Each SetChildIndex call moves a control to the
        /// front, so the last one, _ButtonToggleView, ends up on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ButtonSendMailAnonymn = new ButtonCALDARIX(this.components);
            this._ButtonSendMail = new ButtonCALDARIX(this.components);
            this._progressBar = new ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new Point(428, 254);
            this.toolTip1.SetToolTip(this.button1, "Undefined");
            // 
            // _labelBaseInfo
            // 
            this.toolTip1.SetToolTip(this._labelBaseInfo, "Undefined");
            // 
            // _textBoxUserErrorDescription
            // 
            this._textBoxUserErrorDescription.Size = new Size(478, 59);
            // 
            // _ButtonToggleView
            // 
            this._ButtonToggleView.FlatAppearance.BorderColor = Color.Black;
            this._ButtonToggleView.FlatAppearance.BorderSize = 0;
            this._ButtonToggleView.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this._ButtonToggleView.FlatAppearance.MouseOverBackColor = Color.Transparent;
            // 
            // _ButtonSendMailAnonymn
            // 
            this._ButtonSendMailAnonymn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._ButtonSendMailAnonymn.BackColor = Color.Transparent;
            this._ButtonSendMailAnonymn.BackgroundImageLayout = ImageLayout.Zoom;
            this._ButtonSendMailAnonymn.Location = new Point(226, 254);
            this._ButtonSendMailAnonymn.Name = "_ButtonSendMailAnonymn";
            this._ButtonSendMailAnonymn.Size = new Size(95, 23);
            this._ButtonSendMailAnonymn.TabIndex = 10;
            this._ButtonSendMailAnonymn.Text = "sendmailanonym";
            this._ButtonSendMailAnonymn.toolTip = this.toolTip1;
            this._ButtonSendMailAnonymn.translationKey = "sendmailanonym";
            this._ButtonSendMailAnonymn.translationNameSpace = "exceptionwindow";
            this._ButtonSendMailAnonymn.Click += new EventHandler(this.EventHandler_ButtonSendMailAnonymn_Click);
            // 
            // _ButtonSendMail
            // 
            this._ButtonSendMail.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._ButtonSendMail.BackColor = Color.Transparent;
            this._ButtonSendMail.BackgroundImageLayout = ImageLayout.Zoom;
            this._ButtonSendMail.Location = new Point(327, 254);
            this._ButtonSendMail.Name = "_ButtonSendMail";
            this._ButtonSendMail.Size = new Size(95, 23);
            this._ButtonSendMail.TabIndex = 8;
            this._ButtonSendMail.Text = "sendmail";
            this._ButtonSendMail.toolTip = this.toolTip1;
            this._ButtonSendMail.translationKey = "sendmail";
            this._ButtonSendMail.translationNameSpace = "exceptionwindow";
            this._ButtonSendMail.Click += new EventHandler(this.EventHandler_ButtonSendMail_Click);
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this._progressBar.Location = new Point(155, 254);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new Size(65, 20);
            this._progressBar.TabIndex = 9;
            this._progressBar.Visible = false;
            // 
            // SM_DialogException
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(530, 278);
            this.Controls.Add(this._ButtonSendMail);
            this.Controls.Add(this._ButtonSendMailAnonymn);
            this.Controls.Add(this._progressBar);
            this.Name = "SM_DialogException";
            this.Text = "SM_DialogException";
            this.Controls.SetChildIndex(this._progressBar, 0);
            this.Controls.SetChildIndex(this._ButtonSendMailAnonymn, 0);
            this.Controls.SetChildIndex(this._ButtonSendMail, 0);
            this.Controls.SetChildIndex(this._richTextBoxException, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this._labelBaseInfo, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this._ButtonToggleView, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
