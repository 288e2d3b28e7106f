/*
 * Shows a popup dialog that places itself next to a chosen parent control and follows it when that
 * control moves or resizes. Setting sm_parentControl subscribes to the control's SizeChanged and
 * LocationChanged events. Those handlers, the popup's own ParentChanged event and sm_onLoad all
 * call sm_computeLocation. It picks an anchor point, adds the Location of every ancestor of the
 * control, and keeps the result within the bounds of the control's form. Activation is tracked in
 * _sm_isActive and announced through sm_activedChanged, the OK path raises sm_accepting first, and
 * disposal detaches the parent's handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;

namespace SocialMap.Core.Controls.Popups
{
    [DefaultEvent("sm_activedChanged")]
    public partial class SM_PopUpDraft : SocialMap.Core.Controls.Dialogs.Drafts.SM_DialogDraft
    {
        public SM_PopUpDraft()
        {
            InitializeComponent();
            // Detaching at disposal stops the parent control's events from calling into a disposed
            // popup.
            this.Disposed += new EventHandler(EventHandler_Disposed);
        }

        [Browsable(true), Category("SocialMap")]
        public event SM_AcceptingPopUp sm_accepting;

        [Category("SocialMap"), Browsable(true)]
        public event SM_ActivedChanged sm_activedChanged;

        /// <summary>
        /// Point.Empty means "use the parent control's top-right corner", so (0,0) cannot be chosen
        /// as an explicit anchor. Other values are in the coordinates of the parent control's
        /// container.
        /// </summary>
        private Point _sm_parentAnchorPoint;
        [Browsable(true), Category("SocialMap")]
        public Point sm_parentAnchorPoint
        {
            get
            {
                return _sm_parentAnchorPoint;
            }
            set
            {
                _sm_parentAnchorPoint = value;
            }
        }

        private Control _sm_parentControl;
        [Browsable(true), DefaultValue(null), Category("SocialMap")]
        public Control sm_parentControl
        {
            get
            {
                return _sm_parentControl;
            }
            set
            {
                // Skipping an unchanged value keeps the handlers from being attached twice to the
                // same control.
                if (_sm_parentControl != value)
                {
                    if (_sm_parentControl != null)
                    {

                        // Removing through a new delegate works because delegates compare equal by
                        // target and method.
                        _sm_parentControl.SizeChanged -= new EventHandler(EventHandler_parentControl_SizeChanged);
                        _sm_parentControl.LocationChanged -= new EventHandler(EventHandler_parentControl_LocationChanged);
                    }

                    _sm_parentControl = value;
                    
                    if (_sm_parentControl != null)
                    {
                        _sm_parentControl.SizeChanged += new EventHandler(EventHandler_parentControl_SizeChanged);
                        _sm_parentControl.LocationChanged += new EventHandler(EventHandler_parentControl_LocationChanged);
                    }

                    // Runs after each change, including a change to null.
                    this.sm_onAddParentControl();
                }
            }
        }

        protected virtual void sm_onAddParentControl()
        {
        }

        protected override void sm_setButtonPosition()
        {
            // The buttons are centred vertically in the bottom field. For example, a 24-pixel
            // button in a 34-pixel field gives (34 - 24) / 2 = 5, so its bottom sits 5 pixels
            // above the client bottom.
            int buttonsTopDistance = (this.sm_buttonFieldHeight - this._buttonCancel.Height) / 2;
            this._buttonCancel.Location = new Point(this.ClientSize.Width - this._buttonCancel.Margin.Right - this._buttonCancel.Width,
                this.ClientSize.Height - buttonsTopDistance - this._buttonCancel.Height);
            // The OK button is placed left of Cancel, and both margins separate the two buttons.
            this._buttonOk.Location = new Point(this._buttonCancel.Left - this._buttonCancel.Margin.Left - this._buttonOk.Margin.Right - this._buttonOk.Width,
                this._buttonCancel.Top);
            this._LabelLoadingTime.Location = new Point(sm_separatorLineBorderDistance, this._buttonCancel.Top);
        }

        [DefaultValue(true), Category("SocialMap"), Browsable(true)]
        public bool sm_showInfoPanel
        {
            get
            {
                return this._InformationPanel.Visible;
            }
            set
            {
                this._InformationPanel.Visible = value;
            }
        }

        private bool _sm_isActive;
        public bool sm_isActive
        {
            get
            {
                return _sm_isActive;
            }
        }

        /// <summary>
        /// Raised on every activation and deactivation, whether or not the state changed.
        /// </summary>
        protected void sm_onActivedChanged()
        {
            if (sm_activedChanged != null)
            {
                sm_activedChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            this._sm_isActive = true;
            this.sm_onActivedChanged();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            this._sm_isActive = false;
            this.sm_onActivedChanged();
        }

        private void EventHandler_parentControl_LocationChanged(object sender, EventArgs e)
        {
            this.sm_computeLocation();
        }

        private void EventHandler_parentControl_SizeChanged(object sender, EventArgs e)
        {
            this.sm_computeLocation();
        }

        /// <summary>
        /// Позиционирует относительно своего родителя
        /// </summary>
        private void sm_computeLocation()
        {
            // Without a parent control the Location is left unchanged.
            if(this._sm_parentControl == null)
                return;
            
            Point point = this.sm_parentAnchorPoint;
            if (point == Point.Empty)
            {
                // A parent at Left 10, Width 100, Top 20 gives (110, 20).
                point = new Point(this._sm_parentControl.Left + this._sm_parentControl.Width, this._sm_parentControl.Top);
            }

            Debug.WriteLine(string.Format("EventHandler_parentControl_SizeChanged, {0}, {1}", point, this.Size));

            // Adds each ancestor's Location up to the top-level form. A top-level form's Location
            // is in screen coordinates, so the point ends in screen space.
            this.sm_computeLocation(ref point, this._sm_parentControl.Parent);

            this.Location = this.sm_checkLoction(point, this.Size);

            Debug.WriteLine(string.Format("  EventHandler_parentControl_SizeChanged2, {0}, {1}", point, this.Size));
        }

        /// <summary>
        /// Clamps the popup to the parent form. The left and top are first raised to the form's
        /// edges. If the popup overruns the right or bottom edge, it is aligned to that edge
        /// instead. For example, Right 500, p.X 450 and width 286 give 736 &gt; 500, so x = 500 -
        /// 286 = 214.
        /// </summary>
        private Point sm_checkLoction(Point p, Size s)
        {
            var parentForm = this._sm_parentControl.FindForm() as Form;

            // Without a form the current Location is kept.
            if(parentForm == null)
                return this.Location;

            var x = Math.Max(parentForm.Left, p.X);
            if ((parentForm.Right < (p.X + s.Width)))
            {
                x = (p.X + (parentForm.Right - p.X - s.Width));
            }
            var y = Math.Max(parentForm.Top, p.Y);
            if ((parentForm.Bottom < (p.Y + s.Height)))
            {
                y = (p.Y + (parentForm.Bottom - p.Y - s.Height));
            }
            parentForm = null;
            return new Point(x, y);
        }

        private void sm_computeLocation(ref Point currentpoint, Control Parent)
        {
            if (Parent == null)
                return;

            currentpoint.Offset(Parent.Location);
            // Recurses until Parent is null, adding each ancestor's Location in turn.
            this.sm_computeLocation(ref currentpoint, Parent.Parent);
        }

        protected void sm_onAccepting()
        {
            if (sm_accepting != null)
            {
                sm_accepting(this, EventArgs.Empty);
            }
        }

        protected override bool sm_onOkButtonClick()
        {
            // Subscribers see sm_accepting before the base dialog handles OK.
            this.sm_onAccepting();
            return base.sm_onOkButtonClick();
        }

        private void EventHandler_ParentChanged(object sender, EventArgs e)
        {
            this.sm_computeLocation();
            // Keeps the repositioned popup above its sibling controls.
            this.BringToFront();
        }

        protected override void sm_onLoad()
        {
            // Manual start position keeps the computed Location from being replaced by the form's
            // default placement.
            StartPosition = FormStartPosition.Manual;
            this.sm_computeLocation();
        }

        private void EventHandler_windowControls_sm_closed(object sender, EventArgs e)
        {
            // Closing through the window controls is handled the same way as Cancel.
            this.EventHandler_ButtonCancel_Click(sender, e);
        }

        private void EventHandler_Disposed(object sender, EventArgs e)
        {
            if (_sm_parentControl != null)
            {
                _sm_parentControl.SizeChanged -= new EventHandler(EventHandler_parentControl_SizeChanged);
                _sm_parentControl.LocationChanged -= new EventHandler(EventHandler_parentControl_LocationChanged);
            }
        }
    }
}
