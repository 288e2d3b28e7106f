/*
 * Shows one element as a fixed-height row: its small icon in a picture box docked left and its
 * text in a label filling the rest, with an optional black separator line along the bottom.
 * Assigning sm_element subscribes to the redraw event of SM_Objekte elements, and each redraw
 * calls Refresh to reload the icon and text. The icon is loaded either on a new worker thread and
 * marshalled back, or directly, depending on SM_Variablen.DEFAULT_ALLOW_THREADING. Pressing Back
 * or Delete asks sm_deleting subscribers, then disposes the row before raising sm_deleted. Mouse
 * enter and leave on any part recolour the whole row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public class SM_ObjektsEntry : UserControl, IDisposable
    {
        #region KONSTRUKTOR

        public SM_ObjektsEntry(SM_ObjektsView list, SM_Objekte objekt, System.ComponentModel.IContainer container)
        {
            // The element and tooltip setters fill the label and picture box, so those are built
            // first.
            InitializeComponent();

            // The sm_element setter runs Refresh here, but sm_useImage is only set to true further
            // down, so at this point only the label text is filled.
            this.sm_element = objekt;

            this.sm_objectsView = list;

            if (list != null)
            {
                // Assigning the tooltip copies the text registered for this entry onto the label
                // and picture box. A null language is ignored by its setter.
                this.sm_toolTip = list.sm_toolTip;
                this.sm_language = list.sm_language;
            }

            // Once added, the entry is disposed when the container is disposed.
            if (container != null)
                container.Add(this);

            // Adding the children here means components.Dispose in Dispose(true) also disposes the
            // label and picture box.
            this.components.Add(this.label1);
            this.components.Add(this.pictureBox1);

            this.sm_useImage = true;

        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the element's event from holding a reference to this control and
            // from calling Refresh on it after disposal.
            if (disposing && (this._sm_element != null) && (this._sm_element is SM_Objekte))
            {
                (this._sm_element as SM_Objekte).SM_NewDrawedEventHandler -= new SM_NewDrawed(EventHandler_SM_Objekt_ReDrawed);
            }

            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The finalizer passes false, so the event and components are left untouched.
        /// </summary>
        ~SM_ObjektsEntry()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public SM_ObjektsEntry()
            : this(null, null, null)
        {

        }

        public SM_ObjektsEntry(System.ComponentModel.IContainer container)
            : this(null, null, container)
        {

        }


        #endregion

        #region PAINTING

        protected override void OnPaint(PaintEventArgs e)
        {

            // The line sits on the last visible pixel row: with the fixed height of 30 it is drawn
            // at y = 29. Changing sm_useSeperatorLine does not invalidate the control, so the
            // change appears at the next paint.
            if (_sm_useSeperatorLine)
            {
                e.Graphics.DrawLine(Pens.Black, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));
            }

            base.OnPaint(e);

        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Enabling reloads the original icon. Without this, the greyscale copy made on
            // disabling would remain.
            if (this.Enabled)
            {
                sm_fillPictureBox();
                return;
            }

            if (pictureBox1.BackgroundImage != null)
            {
                pictureBox1.BackgroundImage = GraphicFunctions.getGrayScaleImageFrom(pictureBox1.BackgroundImage);
            }
        }

        #endregion

        #region MEMBERS

        public Image sm_image { get { return pictureBox1.BackgroundImage; } }

        public string sm_text { get { return label1.Text; } }

        

        #endregion

        #region EIGENSCHAFTEN

        private ToolTip _sm_toolTip;
        [System.ComponentModel.Category("SocialMap")]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(true)]
        public ToolTip sm_toolTip
        {
            get { return this._sm_toolTip; }
            set
            {
                this._sm_toolTip = value;
                this.sm_setToolTip();
            }
        }
        
        private bool _sm_useSeperatorLine = true;
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("SocialMap")]
        public bool sm_useSeperatorLine
        {
            get { return this._sm_useSeperatorLine; }
            set
            {
                this._sm_useSeperatorLine = value;
            }
        }
    
        SM_ObjektsView _sm_objectsView;
        [System.ComponentModel.Category("SocialMap")]
        [System.ComponentModel.Browsable(true)]
        public SM_ObjektsView sm_objectsView
        {
            get { return this._sm_objectsView; }
            set
            {
                this._sm_objectsView = value;
            }
        }

        [System.ComponentModel.Category("SocialMap")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public bool sm_isDeletable
        {
            get;
            set;
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("SocialMap")]
        public bool sm_useMouseOverEffects
        {
            get;
            set;
        }

        private CALDARIX.Helpers.Language _sm_language;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Category("SocialMap")]
        public CALDARIX.Helpers.Language sm_language
        {
            get { return _sm_language; }
            set
            {
                if (value != null)
                    _sm_language = value;
            }
        }

        private SM_SocialMapElementDraft _sm_element;
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Category("SocialMap")]
        [System.ComponentModel.Browsable(true)]
        public SM_SocialMapElementDraft sm_element
        {
            get { return _sm_element; }
            set
            {
                // The comparison is by reference, so assigning the same element again does
                // nothing.
                if (_sm_element != value)
                {
                    if (this._sm_element != null && this._sm_element is SM_Objekte)
                    {
                        (this._sm_element as SM_Objekte).SM_NewDrawedEventHandler -= new SM_NewDrawed(EventHandler_SM_Objekt_ReDrawed);
                    }

                    this._sm_element = value;

                    // Assigning null unhooks the old element but leaves its icon and text on
                    // screen, because Refresh is only called for a non-null element.
                    if (value != null)
                    {
                        if (value.GetType() == typeof(SM_Objekte))
                        {
                            (this._sm_element as SM_Objekte).SM_NewDrawedEventHandler += new SM_NewDrawed(EventHandler_SM_Objekt_ReDrawed);
                        }

                        this.Refresh();

                    }
                }
            }
        }

        #endregion

        #region RAUfeven

        public event SM_ObjektsEntryDeleting sm_deleting;
        /// <summary>
        /// Returns false for non-deletable entries and true when nobody listens. With several
        /// subscribers, the multicast delegate returns only the last subscriber's answer.
        /// </summary>
        protected bool sm_onDeleting()
        {
            if (!this.sm_isDeletable)
                return false;

            if (this.sm_deleting != null)
            {
                return this.sm_deleting(this);
            }

            return true;
        }

        public event SM_ObjektsEntryDeleted sm_deleted;
        
        protected void sm_onDeleted()
        {
            if (!this.sm_isDeletable)
                return;

            if (this.sm_deleted != null)
            {
                this.sm_deleted(this);
            }

        }

        #endregion

        #region METHODEN

        /// <summary>
        /// Reloads the icon and text from sm_element and does not call base.Refresh.
        /// </summary>
        public override void Refresh()
        {
            sm_fillPictureBox();
            sm_setText();
        }

        private void EventHandler_SM_Objekt_ReDrawed(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void sm_fillPictureBox()
        {
            if (this._sm_element == null)
                return;

            // The picture box background and border are reset from the designer's Fixed3D style
            // only when an image is actually loaded.
            if (!this.sm_useImage) return;

            this.pictureBox1.SuspendLayout();

            pictureBox1.BackColor = SystemColors.Window;
            pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;

            if (SM_Variablen.DEFAULT_ALLOW_THREADING)
            {
                sm_setImageAsyn();
                
            }
            else
            {
                sm_setImage();
            }


            // Zoom is set right after starting the image load; on the threaded path the image may
            // arrive afterwards.
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;

            this.pictureBox1.PerformLayout();
        }

        private void sm_setImageAsyn()
        {
            // A new thread is started on every call, so several quick refreshes can each start a
            // load.
            System.Threading.Thread thread = new System.Threading.Thread(sm_setImage);

            thread.Start();
        }

        private void sm_setImage()
        {

            // The Bitmap constructor makes a copy of the icon. Elements that are not visible are
            // shown in greyscale.
            Bitmap bild = new Bitmap((_sm_element.sm_visible) ? _sm_element.sm_iconSmall :
                                                                GraphicFunctions.getGrayScaleImageFrom(_sm_element.sm_iconSmall));

            // On the worker thread started by sm_setImageAsyn, the picture box must be updated
            // through Invoke on its UI thread.
            if (pictureBox1.InvokeRequired)
            {
                pictureBox1.Invoke((MethodInvoker)(() =>
                {
                    pictureBox1.BackgroundImage = bild;
                    // The width keeps the image's aspect ratio at the box height: with a height of
                    // 30, a 16×16 icon gives 30 and a 64×32 icon gives 30 / 32 × 64 = 60.
                    pictureBox1.Width = (int)((float)pictureBox1.Height / (float)pictureBox1.BackgroundImage.Height * pictureBox1.BackgroundImage.Width);
                }));
            }
            else
            {
                pictureBox1.BackgroundImage = bild;
                pictureBox1.Width = (int)((float)pictureBox1.Height / (float)pictureBox1.BackgroundImage.Height * pictureBox1.BackgroundImage.Width);
            }
        }

        public bool sm_useImage
        {
            get;
            set;
        }

        private void sm_setText()
        {
            // Without an element, the label shows the literal text "ERROR".
            if (this._sm_element != null)
                label1.Text = this._sm_element.Text;
            else
                label1.Text = "ERROR";
        }

        #endregion

        #region ATTRIBUTE

        private void EventHandler_MouseEnter(object sender, EventArgs e)
        {
            if (!this.sm_useMouseOverEffects) return;

            // A row without a parent is not highlighted, because leaving the row restores the
            // parent's colour and there would be none to read.
            if (this.Parent == null)
                return;

            // The handlers are wired to the label, the picture box and the entry itself, so
            // hovering any part recolours all three.
            this.label1.BackColor = SM_Variablen.COLOR_MOUSEOVER;
            this.pictureBox1.BackColor = SM_Variablen.COLOR_MOUSEOVER;
            this.BackColor = SM_Variablen.COLOR_MOUSEOVER;
        }

        private void EventHandler_MouseLeave(object sender, EventArgs e)
        {
            if (!this.sm_useMouseOverEffects) return;

            if (this.Parent == null)
                return;

            this.label1.BackColor = this.Parent.BackColor;
            this.pictureBox1.BackColor = this.Parent.BackColor;
            this.BackColor = this.Parent.BackColor;
        }

        private void EventHandler_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this.sm_isDeletable)
                return;

            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                if (this.sm_onDeleting())
                {
                    // The entry is disposed before sm_deleted fires, so subscribers receive an
                    // already disposed control. sm_onDeleted checks sm_isDeletable again.
                    this.Dispose();
                    this.sm_onDeleted();
                }
            }
        }

        #endregion

        #region METHODEN

        /// <summary>
        /// Copies the tooltip text set on the entry itself onto both children, since hovering a
        /// child would not show the entry's tooltip. Text registered on the entry later is only
        /// copied on the next call, such as the one made at Load.
        /// </summary>
        public void sm_setToolTip()
        {
            if (this._sm_toolTip != null)
            {
                this._sm_toolTip.SetToolTip(this.pictureBox1, this._sm_toolTip.GetToolTip(this));
                this._sm_toolTip.SetToolTip(this.label1, this._sm_toolTip.GetToolTip(this));
            }
        }

        #endregion

        #region EVENT ATTRIBUTE

        private void SM_ObjektsEntry_Load(object sender, EventArgs e)
        {

            this.sm_setToolTip();

        }

        #endregion

        #region DESIGNER

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// The label fills the space right of the 32-pixel picture box. The minimum and maximum
        /// sizes fix the height at 30 while the width ranges from 20 to 1000.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(32, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "objekttext";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.MouseLeave += new System.EventHandler(this.EventHandler_MouseLeave);
            this.label1.MouseEnter += new System.EventHandler(this.EventHandler_MouseEnter);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 30);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseLeave += new System.EventHandler(this.EventHandler_MouseLeave);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.EventHandler_MouseEnter);
            // 
            // SM_ObjektsEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.MaximumSize = new System.Drawing.Size(1000, 30);
            this.MinimumSize = new System.Drawing.Size(20, 30);
            this.Name = "SM_ObjektsEntry";
            this.Size = new System.Drawing.Size(180, 30);
            this.Load += new System.EventHandler(this.SM_ObjektsEntry_Load);
            this.MouseLeave += new System.EventHandler(this.EventHandler_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.EventHandler_MouseEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
