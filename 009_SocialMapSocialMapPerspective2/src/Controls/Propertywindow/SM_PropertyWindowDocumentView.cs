/*
 * Shows a document list control inside a property-window row and passes the row's context down to
 * it. The setters for perspective data, history guid, case guid and window store each value in the
 * base and copy it to the child SM_DocumentView; the base data becomes the child's parent guid as
 * a string. Loading undocks the child, gives it this control's width, has it load its data and
 * docks it back. When the child changes size, this control's height follows.
 */
using System;
using System.Windows.Forms;
using SM = SocialMap.SocialMapPerspective2;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowDocumentView : Drafts.SM_PropertyWindowControlDraftb, Interfaces.IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin
    {
        #region [.Designer about.]
        private System.ComponentModel.IContainer components = null;
        private Maincontrols.SM_DocumentView _DocumentView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child and hooks its size and content events, and switches off the base label
        /// panel and the changed and needed events. Runs from sm_init, since the constructor does
        /// nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this._DocumentView = new Maincontrols.SM_DocumentView();
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._DocumentView);
            this._PanelControlBase3.Size = new System.Drawing.Size(173, 21);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(69, 137);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(69, 137);
            // 
            // _DocumentView
            // 
            this._DocumentView.Dock = DockStyle.Top;
            this._DocumentView.Location = new System.Drawing.Point(0, 0);
            this._DocumentView.Margin = new System.Windows.Forms.Padding(0);
            this._DocumentView.MinimumSize = new System.Drawing.Size(20, 20);
            this._DocumentView.Name = "_DocumentView";
            this._DocumentView.Size = new System.Drawing.Size(173, 22);
            this._DocumentView.TabIndex = 0;
            this._DocumentView.sm_contentChanged += new SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_DocumentEntryChanged(this.EventHandler_DocumentView_ContentChangedEventHandler);
            this._DocumentView.SizeChanged += new EventHandler(this.EventHandler_DocumentView_SizeChanged);
            // 
            // SM_PropertyWindowDocumentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowDocumentView";
            this.Size = new System.Drawing.Size(173, 23);
            sm_showable = false;
            sm_showLabelPanel = false;
            sm_useChangedEvent = false;
            sm_useNeededEvent = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public SM_PropertyWindowDocumentView()
        {

        }

        /// <summary>
        /// initing elements
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            // Base initialisation must come first, because InitializeComponent adds the child to
            // the base's panels.
            InitializeComponent();
        }

        /// <summary>
        /// returning the Text-Property
        /// </summary>
        public override string ToString()
        {
            return _DocumentView.ToString();
        }

        private void EventHandler_DocumentView_ContentChangedEventHandler(object sender, Maincontrols.EventArgsDocumentViewChanged e)
        {
            
        }

        /// <summary>
        /// SocialMap-PerspectiveData
        /// </summary>
        public override SM.Data.SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                return base.sm_perspectiveData;
            }
            set
            {
                base.sm_perspectiveData = value;
                // The child gets the same data object as the base.
                _DocumentView.sm_perspectiveData = value;
            }
        }

        private void EventHandler_DocumentView_SizeChanged(object sender, EventArgs e)
        {
            // The row stays two pixels taller than the child: a child 22 high makes this 24.
            // SM_MoveDown is called after the height changes.
            Height = _DocumentView.Height + 2;
            SM_MoveDown();
        }

        /// <summary>
        /// history-guid
        /// </summary>
        public override string sm_historyGuid
        {
            get { return base.sm_historyGuid; }
            set
            {
                base.sm_historyGuid = value;
                _DocumentView.sm_historyGuid = value;
            }
        }

        /// <summary>
        /// case-guid
        /// </summary>
        public override string sm_caseGuid
        {
            get { return base.sm_caseGuid; }
            set
            {
                base.sm_caseGuid = value;
                _DocumentView.sm_caseGuid = value;
            }
        }

        /// <summary>
        /// for showing images, objekts, etc 
        /// </summary>
        public override Core.Controls.Window.SM_Window sm_window
        {
            get { return base.sm_window; }
            set
            {
                base.sm_window = value;
                _DocumentView.sm_window = value;
            }
        }

        /// <summary>
        /// baseData of the control - the guid of the owner
        /// </summary>
        public override object sm_baseData
        {
            get { return base.sm_baseData; }
            set
            {
                base.sm_baseData = value;
                // A null value is stored in the base but not passed on, so the child keeps its
                // previous parent guid.
                if (value != null)
                {
                    _DocumentView.SM_ParentGuid = value.ToString();
                }
            }
        }

        /// <summary>
        /// type of control = type of element to insert in the documentview
        /// </summary>
        public override SM.Data.SM_ElementTypes sm_elementType
        {
            // The element type lives only in the child; the base's own value is neither read nor
            // set here.
            get
            {
                return _DocumentView.sm_elementType;
            }
            set
            {
                _DocumentView.sm_elementType = value;
            }
        }

        /// <summary>
        /// raise contend-Needed
        /// </summary>
        public override void sm_raiseContentNeeded()
        {
            // Runs the base step first and then reloads the child's data.
            base.sm_raiseContentNeeded();
            sm_loadComponents();
        }

        /// <summary>
        /// fillingcomponents
        /// </summary>
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            // Undocking lets the explicit width hold, so the child has this control's full width
            // while sm_loadData runs; docking to Top afterwards returns its width to the panel.
            _DocumentView.Dock = DockStyle.None;
            _DocumentView.Width = Width;
            _DocumentView.sm_loadData();
            _DocumentView.Dock = DockStyle.Top;
        }

        #region [.Interface.]
        #region [.Interface: IPropertyWindow.]
        /// <summary>
        /// Name of the propertyWindow-Value
        /// </summary>
        public string sm_propName
        {
            get { return "documentview"; }
        }
        #endregion
        #region [.Interface: IPlugin.]
        /// <see cref="IPlugin"/>
        public Version minimumCoreVersion
        {
            get { return new Version("2.0.0.1465"); }
        }
        /// <see cref="IPlugin"/>
        public string name
        {
            // Same result as "propertywindowcontrol_" plus sm_propName.
            get { return "propertywindowcontrol_documentview"; }
        }
        #endregion
        #endregion

    }
}
