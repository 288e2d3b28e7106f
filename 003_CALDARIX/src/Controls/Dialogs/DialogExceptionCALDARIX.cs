/*
 * A WinForms dialog shows an exception as styled text in a read-only rich text box, beside a
 * header label, error icons and a box where the user can describe the error. Setting sm_exception
 * clears the box and writes the type, message and stack trace of the exception and of its inner
 * exception through the sm_writeText overloads. The subclass hook writeMessage is written before
 * these details when no debugger is attached and after them when one is. A toggle button switches
 * between a full size that shows the description box and a smaller size that removes it. Enter and
 * Leave handlers swap placeholder text in and out of the description box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

using CALDARIX.Functions;

using CALDARIX.Helpers;
using CALDARIX.Controls.DotNetBar;

using CALDARIX.Models;
using CALDARIX.Controls.Forms;

namespace CALDARIX.Controls.Dialogs
{
    public class DialogExceptionCALDARIX : Form
    {
        /// <summary>
        /// Set through sm_onlyOnDebug; when true, sm_writeOnlyDebugMessage writes a red marker
        /// line.
        /// </summary>
        protected bool _sm_onlyOnDebug;
        private System.ComponentModel.IContainer components;
        protected CALDARIX.Controls.DotNetBar.ButtonCALDARIX button1;
        protected RichTextBox _richTextBoxException;
        protected LabelCALDARIX _labelBaseInfo;
        protected PictureBox pictureBox1;
        protected PictureBox pictureBox2;
        protected ToolTip toolTip1;
        protected TextBox _textBoxUserErrorDescription;
        protected RoundButtonCALDARIX _ButtonToggleView;
        protected string _defaultTextForUserDescription = string.Empty;
        /// <summary>
        /// True only while the setter's catch block is reporting its own failure, so a failure in
        /// that nested report cannot recurse again.
        /// </summary>
        private bool _sm_writingOwnError;
       
        public DialogExceptionCALDARIX()
        {
            // The virtual property is read before InitializeComponent, from the base constructor,
            // so an override runs before the derived constructor's body and must not depend on
            // state set there.
            if (!string.IsNullOrEmpty(preLoadableLanguageFile))
            {
                Language.LoadFile(preLoadableLanguageFile,false);
            }

            InitializeComponent();

            // These controls are created without the container, so adding them here lets Dispose
            // free them through components even when one has been removed from Controls.
            components.Add(_richTextBoxException);
            components.Add(pictureBox1);
            components.Add(pictureBox2);
            components.Add(_textBoxUserErrorDescription);

            // sm_isFullView compares Size to FULLSIZE exactly, so unless the designer size matches
            // it, this first call takes the else branch and opens in full view.
            EventHandler_ButtonToggleView_Click(null, EventArgs.Empty);
            
            Icon = SystemIcons.Error;

            _labelBaseInfo.BorderStyle = BorderStyle.None;


            pictureBox2.BackgroundImage = SystemIcons.Error.ToBitmap();

        }

        protected virtual string preLoadableLanguageFile
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns false for null or for an exception whose Message is null or empty, and true
        /// otherwise.
        /// </summary>
        public static bool validException(System.Exception ex)
        {
            if (ex == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(ex.Message))
            {
                return false;
            }

            return true;

           
        }


        /// <summary>
        /// The getter returns the box's current text, which is the user's typing once they have
        /// edited it, not the stored placeholder.
        /// </summary>
        public string defaultTextForUserDescription
        {
            get
            {
                return _textBoxUserErrorDescription.Text;
            }
            set
            {
                // the placeholder that Enter clears, Leave puts back and the report leaves out
                _defaultTextForUserDescription = value;
                _textBoxUserErrorDescription.Text = value;
            }
        }

        /// <summary>
        /// Empty hook that subclasses override; sm_exception calls it once per assignment, with its
        /// position set by whether a debugger is attached.
        /// </summary>
        protected virtual void writeMessage()
        {
        }

        public void sm_writeSeperatorLine()
        {
            // A run of spaces between two line breaks, drawn struck through, appears as a
            // horizontal rule across the box.
            sm_writeText(Environment.NewLine + "                                                                                                                                                 " + Environment.NewLine, FontStyle.Strikeout);
        }

        protected void sm_writeOnlyDebugMessage()
        {
            if (_sm_onlyOnDebug)
            {
                sm_writeText("DebugMessage: True", FontStyle.Bold|FontStyle.Underline,Color.Red);
                sm_writeText(Environment.NewLine);
            }
        }


        /// <summary>
        /// Widths are equal and heights differ by 100, the room the description box needs.
        /// sm_isFullView tests exact equality, so any other form size counts as reduced.
        /// </summary>
        public static Size FULLSIZE = new Size(545,350);
        public static Size SMALLSIZE = new Size(545, 250);

        
        public string baseInfoDescription
        {
            get
            {
                return _labelBaseInfo.Text;
            }
            set
            {
                _labelBaseInfo.Text = value;
            }
        }

     

        protected void sm_writeText(string text,FontStyle style,Color color)
        {           
            // Each write swallows its own failure, so one bad fragment does not stop the later
            // sections.
            try
            {
                StringFunctions.AddRichText(_richTextBoxException, text, style, color);

            }
            catch
            {

            }
        }
        protected void sm_writeText(string text, FontStyle style)
        {
            try
            {
                StringFunctions.AddRichText(_richTextBoxException, text, style);

            }
            catch
            {

            }
        }
        protected void sm_writeText(string text)
        {
            try
            {
                StringFunctions.AddRichText(_richTextBoxException, text);
            }
            catch
            {

            }
        }

        public System.Exception sm_exception
        {
            set
            {
                try
                {
                    // Clearing first makes each assignment replace the previous report instead of
                    // appending to it.
                    _richTextBoxException.Text = string.Empty;

                    if(!System.Diagnostics.Debugger.IsAttached)
                    {
                        writeMessage();
                    }


                    // Each section is tested on its own, so a null value writes nothing but the
                    // writeMessage output.
                    if ((value != null) && (value.Message != null))
                    {
                        sm_writeText("Exceptiontype: ", FontStyle.Bold);
                        sm_writeText(value.GetType().Name + Environment.NewLine + Environment.NewLine, FontStyle.Regular);
                        sm_writeText("ExceptionMessage: ", FontStyle.Bold);
                        sm_writeText(value.Message + Environment.NewLine + Environment.NewLine, FontStyle.Regular);

                    }

                    if ((value != null) && (value.StackTrace != null))
                    {
                        sm_writeText("ExceptionStackTrace: ", FontStyle.Bold);
                        sm_writeText(value.StackTrace + Environment.NewLine, FontStyle.Regular);
                        sm_writeSeperatorLine();
                    }

                    if ((value != null) && (value.InnerException != null) && (value.InnerException.Message != null))
                    {
                        sm_writeText("InnerExceptiontype: ", FontStyle.Bold);
                        sm_writeText(value.InnerException.GetType().Name + Environment.NewLine + Environment.NewLine, FontStyle.Regular);

                        sm_writeText("InnerExecptionMessage: ", FontStyle.Bold);
                        sm_writeText(value.InnerException.Message + Environment.NewLine + Environment.NewLine, FontStyle.Regular);

                      
                    }

                    if ((value != null) && (value.InnerException != null) && (value.InnerException.StackTrace != null))
                    {
                        sm_writeText("InnerExecptionStackTrace: ", FontStyle.Bold);
                        sm_writeText(value.InnerException.StackTrace + Environment.NewLine, FontStyle.Regular);
                        sm_writeSeperatorLine();
                    }


                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        sm_writeText(Environment.NewLine);
                        writeMessage();
                    }


                

                    // Moves the selection to the first character so the box shows the top of the
                    // report rather than the last line written.
                    _richTextBoxException.Select(0, 1);


                }
                catch (System.Exception ex)
                {

                    // The flag lets the setter run one more time to report the exception raised
                    // while writing. A failure inside that second run is dropped, and the finally
                    // block resets the flag so later assignments can report again.
                    if (!_sm_writingOwnError)
                    {
                        _sm_writingOwnError = true;
                        try
                        {
                            baseInfoDescription = "Error in Exceptionwindow";
                            sm_exception = ex;
                        }
                        finally
                        {
                            _sm_writingOwnError = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The setter only changes the background colour; the red marker appears only where code
        /// calls sm_writeOnlyDebugMessage.
        /// </summary>
        public bool sm_onlyOnDebug
        {
            get
            {
                return _sm_onlyOnDebug;
            }
            set
            {
                _sm_onlyOnDebug = value;

                if (_sm_onlyOnDebug)
                {
                    _richTextBoxException.BackColor = Color.LightPink; 
                }
                else
                {

                    _richTextBoxException.BackColor = SystemColors.Window; 
                }
            }
        }

        public bool sm_isFullView
        {
            get
            {
                return (Size == FULLSIZE);
            }
        }

        public void showReducedView()
        {
            // Removing the box from Controls and hiding it keeps the instance, which showFullView
            // adds back.
            Controls.Remove(_textBoxUserErrorDescription);
            _textBoxUserErrorDescription.Visible = false;
            Size = SMALLSIZE;
            _ButtonToggleView.buttonStyle = RoundButtonStyles.Down;
        }
        public void showFullView()
        {
            Controls.Add(_textBoxUserErrorDescription);
            _textBoxUserErrorDescription.Visible = true;
            // This exact Size is what makes sm_isFullView true on the next toggle.
            Size = FULLSIZE;
            _ButtonToggleView.buttonStyle = RoundButtonStyles.Up;
        }

        /// <summary>
        /// Also called directly by the constructor with a null sender; any failure is swallowed,
        /// which leaves the current view in place.
        /// </summary>
        protected void EventHandler_ButtonToggleView_Click(object sender, EventArgs e)
        {
            try
            {
                if (sm_isFullView)
                {
                    showReducedView();
                }
                else
                {
                    showFullView();
                }
            }
            catch (System.Exception)
            {

            }
        }



        protected void EventHandler_textBoxUserErrorDescription_Click(object sender, EventArgs e)
        {

        }
        protected void EventHandler_textBoxUserErrorDescription_Leave(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty and is replaced by the placeholder.
            if (_textBoxUserErrorDescription.Text.Trim().Length == 0)
            {
                _textBoxUserErrorDescription.Text = _defaultTextForUserDescription;
            }
        }
        protected void _textBoxUserErrorDescription_Enter(object sender, EventArgs e)
        {
            // The box is cleared only when it still holds the exact placeholder, so text the user
            // typed survives a later focus.
            if (_textBoxUserErrorDescription.Text.CompareTo(_defaultTextForUserDescription) == 0)
            {
                _textBoxUserErrorDescription.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also frees the controls the constructor added to it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogExceptionCALDARIX));
            this.button1 = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._richTextBoxException = new System.Windows.Forms.RichTextBox();
            this._labelBaseInfo = new LabelCALDARIX(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._textBoxUserErrorDescription = new System.Windows.Forms.TextBox();
            this._ButtonToggleView = new RoundButtonCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(433, 290);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "close";
            this.button1.toolTip = this.toolTip1;
            this.button1.translationKey = "close";
            this.button1.translationNameSpace = "exceptionwindow";
            // 
            // _richTextBoxException
            // 
            this._richTextBoxException.BackColor = System.Drawing.SystemColors.Window;
            this._richTextBoxException.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._richTextBoxException.Location = new System.Drawing.Point(50, 55);
            this._richTextBoxException.Name = "_richTextBoxException";
            this._richTextBoxException.ReadOnly = true;
            this._richTextBoxException.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this._richTextBoxException.Size = new System.Drawing.Size(478, 128);
            this._richTextBoxException.TabIndex = 4;
            this._richTextBoxException.Text = "Fehlerbeschreibung";

            // 
            // _labelBaseInfo
            // 
            this._labelBaseInfo.AutoEllipsis = true;
            this._labelBaseInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._labelBaseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelBaseInfo.Location = new System.Drawing.Point(12, 12);
            this._labelBaseInfo.Name = "_labelBaseInfo";
            this._labelBaseInfo.Size = new System.Drawing.Size(470, 40);
            this._labelBaseInfo.TabIndex = 0;
            this._labelBaseInfo.Text = "BaseInfo";
            this._labelBaseInfo.toolTip = this.toolTip1;
            this._labelBaseInfo.translationKey = "info";
            this._labelBaseInfo.translationNameSpace = "exceptionwindow";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(488, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;

            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(12, 55);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            // 
            // _textBoxUserErrorDescription
            // 
            this._textBoxUserErrorDescription.BackColor = System.Drawing.SystemColors.Window;
            this._textBoxUserErrorDescription.Location = new System.Drawing.Point(50, 189);
            this._textBoxUserErrorDescription.MaxLength = 500;
            this._textBoxUserErrorDescription.Multiline = true;
            this._textBoxUserErrorDescription.Name = "_textBoxUserErrorDescription";
            this._textBoxUserErrorDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBoxUserErrorDescription.Size = new System.Drawing.Size(478, 95);
            this._textBoxUserErrorDescription.TabIndex = 11;
            this._textBoxUserErrorDescription.Text = "Fehlererläuterung";

            this._textBoxUserErrorDescription.Click += new System.EventHandler(this.EventHandler_textBoxUserErrorDescription_Click);
            this._textBoxUserErrorDescription.Enter += new System.EventHandler(this._textBoxUserErrorDescription_Enter);
            this._textBoxUserErrorDescription.Leave += new System.EventHandler(this.EventHandler_textBoxUserErrorDescription_Leave);

            // 
            // _ButtonToggleView
            // 
            this._ButtonToggleView.BackColor = System.Drawing.Color.Transparent;
            this._ButtonToggleView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_ButtonToggleView.BackgroundImage")));
            this._ButtonToggleView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._ButtonToggleView.buttonStyle = RoundButtonStyles.Down;
            this._ButtonToggleView.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._ButtonToggleView.FlatAppearance.BorderSize = 0;
            this._ButtonToggleView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._ButtonToggleView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._ButtonToggleView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButtonToggleView.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._ButtonToggleView.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._ButtonToggleView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ButtonToggleView.Location = new System.Drawing.Point(24, 167);
            this._ButtonToggleView.Margin = new System.Windows.Forms.Padding(0);
          
            this._ButtonToggleView.Name = "_ButtonToggleView";
            this._ButtonToggleView.Size = new System.Drawing.Size(20, 17);
            this._ButtonToggleView.TabIndex = 22;
            this._ButtonToggleView.UseVisualStyleBackColor = true;
            this._ButtonToggleView.Click += new EventHandler(this.EventHandler_ButtonToggleView_Click);
            // 
            // DialogExceptionCALDARIX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(535, 314);
            this.Controls.Add(this._ButtonToggleView);
            this.Controls.Add(this._textBoxUserErrorDescription);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._labelBaseInfo);
            this.Controls.Add(this._richTextBoxException);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "DialogExceptionCALDARIX";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exception";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }






        #endregion
    }
}
