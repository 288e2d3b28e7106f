/*
 * Shows a loading animation in a picture box, with an optional cancel link below it, inside a
 * WinForms user control. The constructor loads the language file, builds the child controls, then
 * sets the style and optionally wires a cancel handler. Setting sm_style picks the animated image
 * from the resources and re-centres it. Clicking the link asks for confirmation in a message box,
 * then raises sm_canceled and hides the control. Translation settings are passed on to the link
 * label, and on re-parenting the control centres itself and takes the parent's back colour.
 */
#region Includes

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using SocialMap.Core.Properties;

#endregion

namespace SocialMap.Core.Controls.Subcontrols
{
    public class SM_LoadingControl : UserControl, IDisposable, ITranslate
    {
        #region Fields

        /// <summary>
        /// Fallback for translationNameSpace when it is set to null or empty; it matches the
        /// namespace the designer gives the link label.
        /// </summary>
        private String DEFAULT_TRANSLATION_NAMESPACE = "loadingcontrol";
        private PictureBox pictureBox1;
        private Boolean _sm_showCancelButton = true;
        private SM_LoadingStyle _sm_style = SM_LoadingStyle.None;
        private Boolean _useTranslation = true;
        private LinkLabelCALDARIX _linkLabelClose;
        private String _translationNameSpace;

        #endregion

        #region Constructor

        public SM_LoadingControl(SM_LoadingStyle style,
                                 SM_CancelLoadingControl canceledevent)
        {
            // The language file is loaded before any child control is created.
            CALDARIX.Helpers.Language.LoadFile("LoadingControl.lang.xml", false);
            InitializeComponent();
            // _sm_style starts as None, so passing None hits the setter's early return and leaves
            // the picture box without an image.
            this.sm_style = style;
            // Without a handler, sm_showCancelButton is never assigned, so the designer layout
            // stays: the link is visible and the control is 85 pixels high.
            if (canceledevent != null)
            {
                this.sm_showCancelButton = true;
                this.sm_canceled += canceledevent;
            }
            // Assigning through the property, not the field, also pushes the namespace to the link
            // label.
            translationNameSpace = DEFAULT_TRANSLATION_NAMESPACE;

        }

        public SM_LoadingControl()
            : this(SM_LoadingStyle.None, null)
        {
        }

        public SM_LoadingControl(SM_LoadingStyle style)
            : this(style, null)
        {
        }

        #endregion

        #region Methods

        #region ...PropertyGet/Set

        [Description(
             "Sind alle vorraussetzung da, um die übersetzung zu aktivieren"
            )]
        [DefaultValue(true)]
        [Category("Translation")]
        public Boolean canUseTranslation
        {
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        public Boolean sm_showCancelButton
        {
            get { return _sm_showCancelButton; }
            set
            {                
                // One flag drives both the visibility and the enabled state of the cancel link.
                _linkLabelClose.Visible = _linkLabelClose.Enabled = value;
                if (value == true)
                {
                    // 85 is the 64-pixel picture plus the 21-pixel link from the designer sizes.
                    Height = 85;
                    pictureBox1.Dock = DockStyle.Top;
                    pictureBox1.Height = 64;
                }
                else
                {
                    // With the link hidden, the picture fills the whole 64-pixel-high control.
                    Height = 64;
                    pictureBox1.Dock = DockStyle.Fill;
                    
                }
                this._sm_showCancelButton = value;
            }
        }

        #endregion

        #region ...Function

        /// <summary>
        /// Raises sm_canceled with empty arguments and does nothing when no handler is attached.
        /// </summary>
        protected virtual void sm_onCanceled()
        {
            if (sm_canceled != null)
                sm_canceled(this, EventArgs.Empty);
        }

        /// <summary>
        /// Horizontal margin is half the width difference, and the top margin is the full height
        /// difference, not half. Each stays 0 when the image is not smaller than the control. For a
        /// 64x85 control and a 32x32 image: x = 16, y = 53.
        /// </summary>
        private void sm_centerPictureInPictureBox()
        {
            if (pictureBox1.Image == null)
                return;
            Int32 x = 0;
            Int32 y = 0;
            if (this.Width>pictureBox1.Image.Width)
               x=(this.Width-pictureBox1.Image.Width)/2;
            if (this.Height > pictureBox1.Image.Height)
                y = this.Height - pictureBox1.Image.Height;
            pictureBox1.Margin = new Padding(x, y, x, 0);
        }

        #endregion

        #endregion

        #region Eventhandling

        #region ...Event handlers

        public event SM_CancelLoadingControl sm_canceled;

        #endregion

        #region Properties

        #region...SM_Style

        [Category("SocialMap")]
        [DefaultValue(SM_LoadingStyle.None)]
        public SM_LoadingStyle sm_style
        {
            get { return _sm_style; }
            set
            {
                // Re-assigning the current style returns here, so the image is neither reloaded
                // nor re-centred.
                if (_sm_style==value)
                {
                    return;
                }


                // Each listed style maps to one animation resource; None and any unlisted value
                // clear the image.
                switch (value)
                {
                    case SM_LoadingStyle.FullBlue64:
                        pictureBox1.Image = Resources.
                            res_Animation_RotateFullBlue64;
                        break;
                    case SM_LoadingStyle.HalfBlue64:
                         pictureBox1.Image = Resources.
                            res_Animation_RotateHalfBlue64;
                        break;
                    case SM_LoadingStyle.HalfBlue32:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfBlue32;
                        break;
                    case SM_LoadingStyle.FullGreen64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateFullGreen64;
                        break;
                    case SM_LoadingStyle.HalfGreen64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfGreen64;
                        break;
                    case SM_LoadingStyle.HalfGreen32:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfGreen32;
                        break;
                    case SM_LoadingStyle.FullRed64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateFullRed64;
                        break;
                    case SM_LoadingStyle.HalfRed64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfRed64;
                        break;
                    case SM_LoadingStyle.HalfRed32:
                         pictureBox1.Image = Resources.
                            res_Animation_RotateHalfRed32;
                        break;
                    case SM_LoadingStyle.FullYellow64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateFullYellow64;
                        break;
                    case SM_LoadingStyle.HalfYellow64:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfYellow64;
                        break;
                    case SM_LoadingStyle.HalfYellow32:
                        pictureBox1.Image = Resources.
                           res_Animation_RotateHalfYellow32;
                        break;
                        default:
                        pictureBox1.Image = null;
                        break;   
                }

                // Re-centres for the new image size; this returns at once when the image was
                // cleared.
                sm_centerPictureInPictureBox();

              
            }
        }

        #endregion




        #endregion

        #endregion

        #region Designer

        /// <summary>
        /// The picture box is added last, so docking handles it first: it takes the top 64 pixels
        /// and the link fills the remaining 21.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._linkLabelClose = new CALDARIX.Controls.Forms.LinkLabelCALDARIX();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // _linkLabelClose
            // 
            this._linkLabelClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._linkLabelClose.Location = new System.Drawing.Point(0, 64);
            this._linkLabelClose.Name = "_linkLabelClose";
            this._linkLabelClose.Padding = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this._linkLabelClose.Size = new System.Drawing.Size(64, 21);
            this._linkLabelClose.translationKey = "cancel";
            this._linkLabelClose.translationNameSpace = "loadingcontrol";
            this._linkLabelClose.TabIndex = 2;
            this._linkLabelClose.TabStop = true;
            this._linkLabelClose.Text = "cancel";
            this._linkLabelClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._linkLabelClose.LinkClicked += new LinkLabelLinkClickedEventHandler(
            	EventHandler_linkLabelClose_LinkClicked);
            // 
            // SM_LoadingControl
            // 
            this.Controls.Add(this._linkLabelClose);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SM_LoadingControl";
            this.Size = new System.Drawing.Size(64, 85);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region ...Override events

        protected override void OnParentChanged(EventArgs e)
        {
           // Only a parent larger in both dimensions triggers centring; otherwise position and
           // colour stay as they were.
           if (Parent!= null && Parent.Width>Width 
               && Parent.Height > Height)
           {
               this.SuspendLayout();
               BackColor = Parent.BackColor;
               pictureBox1.BackColor = BackColor;
               // Example: a 300x200 parent and a 64x85 control give Left 118 and Top 57.
               Left = (Parent.Width - Width)/2;
               Top = (Parent.Height - Height) / 2;
               this.ResumeLayout();
           }
           base.OnParentChanged(e);
        }

        /// <summary>
        /// When disposing, both child controls are disposed explicitly before the base class runs.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                pictureBox1.Dispose();
                _linkLabelClose.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Calls made through IDisposable go straight to Dispose(true).
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        #region EventHandler

        private void EventHandler_linkLabelClose_LinkClicked(object sender,
                                                             LinkLabelLinkClickedEventArgs e)
        {

            // Only a visible, undisposed control asks for confirmation; otherwise the click just
            // hides it.
            if (!this.IsDisposed && !IsDisposed && Visible)
            {
                // The prompt uses the "cancelmessage" key in the current namespace. Because the
                // box is modal, the control may be disposed or hidden while it is open, hence the
                // second check.
                if (MessageBoxFunctions.showMessageBox(
                    "cancelmessage",
                    translationNameSpace,
                    MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
                {
                    if (!this.IsDisposed && !IsDisposed && Visible)
                    {
                        sm_onCanceled();
                    }
                    // After a Yes the control hides even if the event was skipped; after a No it
                    // stays visible.
                    Hide();
                }
            }
            else
            {
                Hide();
            }
        }

        #endregion





        #region ITranslate Member

        /// <summary>
        /// Intentionally empty; the link label translates its own text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void translate()
        {
            
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(
DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(null)]
        public String translationKey
        {
            // Always null; assigned values are discarded.
            get { return null; }
            set { }
        }

        public Boolean useTranslation
        {
            get { return _useTranslation; }
            set
            {
                _useTranslation = value;
                // Forwards the flag so the link label follows the control's setting.
                _linkLabelClose.useTranslation = value;
            }
        }

        public String translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Null or empty falls back to the default namespace, so the link label never gets
                // an empty one.
                if (String.IsNullOrEmpty(value))
                {
                    _translationNameSpace = DEFAULT_TRANSLATION_NAMESPACE;
                }
                else
                {
                    _translationNameSpace = value;
                }
                _linkLabelClose.translationNameSpace = _translationNameSpace;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(
DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public String toolTipText
        {
            // Always null; there is no setter.
            get { return null; }
        }

        public Boolean isTranslated
        {
            get
            {
                // The translated state is read from the link label alone.
                return _linkLabelClose.isTranslated;
            }
        }

        [DesignerSerializationVisibility(
DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            // Always null; assigned tool tips are ignored.
            get { return null; }
            set { }
        }

        #endregion
    }
}
