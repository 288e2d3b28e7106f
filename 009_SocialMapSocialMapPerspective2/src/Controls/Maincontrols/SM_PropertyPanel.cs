/*
 * Builds and refreshes a vertical stack of property-window rows inside the inner panel
 * `_LayoutPanel`, driven by a list of group data. `sm_setControls` compares the new group list
 * with the one shown last and picks one of three actions. It rebuilds every row (optionally on a
 * worker thread), updates existing rows in place by finding them by guid, or clears the panel.
 * `sm_addControl` places each row by hand at a running Y offset, gives it an alternating row
 * colour and a tab index, and routes UI work through Invoke when called off the panel's thread.
 * Content-needed and content-changed requests from the rows are relayed to this panel's own
 * events. `sm_beginnControlsEdit` should run before `sm_setControls`, because the element guid it
 * stores is what each row receives as `sm_baseData`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

using System.Text;
using SocialMap.SocialMapPerspective2.Interfaces;
using System.ComponentModel;
using System.Threading;
using SocialMap.Core.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public class SM_PropertyPanel : Drafts.SM_ControlDraft, Core.Interfaces.IGenogram
    {
        /// <summary>
        /// Heading from the last `sm_setControls` call; `sm_reloadControls` reuses it and both the
        /// create and update paths write it into the title label.
        /// </summary>
        private string _LastUeberschrift = String.Empty;
        /// <summary>
        /// Next TabIndex for a selectable row. It is 1 until `sm_beginnControlsEdit` resets it to
        /// 0, and `sm_addControl` increments it.
        /// </summary>
        private int _tabindex                                                     = 1;
        #region vars
        /// <summary>
        /// Result of `sm_setAction`. That method never returns None, so None appears only as the
        /// initial value and after `sm_endControlsEdit`.
        /// </summary>
        private enum SM_Action
        { New, Update, Clear, None }

        private SM_Action _action = SM_Action.None;
        /// <summary>
        /// Guid of the element being displayed; every row gets it as `sm_baseData` when built or
        /// updated.
        /// </summary>
        protected string _sm_currentDisplayedControlGuid = string.Empty;

        /// <summary>
        /// Group list from the last `sm_setControls` call; the next call compares against it
        /// position by position, and the build and update routines read it instead of a parameter.
        /// </summary>
        private List<SM_PropertyWindowGroupData> _CurrentPropertyWindowGroupData;
        /// <summary>
        /// Layout cursor. `sm_clearControls` resets it to the padding origin and `sm_addControl`
        /// moves Y down past each row.
        /// </summary>
        private int _CurrentY;
        private int _CurrentX;
        /// <summary>
        /// Scratch slot for the row currently handled by the create and update loops; those loops
        /// set it back to null afterwards.
        /// </summary>
        private SM_PropertyWindowControlDraftb _Control;
        /// <summary>
        /// Worker thread that runs `sm_createNewControls` when threading is allowed; `ToString` and
        /// the update path spin while it is in the Running state.
        /// </summary>
        private Thread _Thread;
        /// <summary>
        /// Rows added since the last group or title label; drives the alternating row colours.
        /// </summary>
        private int _AddControlCounter;
        #endregion
        public delegate void SM_AnamnesisButtonClicked(SM_PropertyPanel sender);

        public List<IPropertyWindowLoader> _propertyWindows = new List<IPropertyWindowLoader>();
        #region ctor

        public SM_PropertyPanel()
            : base()
        {
            InitializeComponent();

            sm_useSystemLayoutSuspend = true;
            sm_visualisation = true;
            sm_showTitleLabel = true;
            sm_showHeaders = true;
        }
        #endregion

        #region public properties
        public string sm_currentDisplayedControlGuid
        {
            get { return _sm_currentDisplayedControlGuid; }
        }
        #endregion
                #region Forms generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private ToolTip SM_ToolTip;

        #region SM_ControlContentChangedhandling

        /// <summary>
        /// Raised through `EventHandler_ControlContentChanged` for any row wired up in
        /// `sm_setControlData`, with that row as sender.
        /// </summary>
        public event SM_PropertyPanelContentChanged sm_contentOfControlChangend;
        public event SM_PropertyPanelContentNeeded sm_contentOfControlNeeded;

        /// <summary>
        /// Returns true unconditionally, so this hook never stops `sm_addControl` from adding a
        /// row.
        /// </summary>
        protected bool sm_onControlAdding(SM_PropertyWindowControlDraftb control)
        {
            return true;
        }
        #endregion

        #region SM_PropertyPanelContentChanged
        public event SM_PropertyPanelControlAdded sm_controlAdded;

        /// <summary>
        /// Fires `sm_controlAdded` only when a control is given and someone has subscribed.
        /// </summary>
        protected void sm_onControlAdded(SM_PropertyWindowControlDraftb control)
        {
            if (control != null && sm_controlAdded != null)
                sm_controlAdded(control);
        }

        /// <summary>
        /// Called by `sm_updateControls` after each row has been refreshed.
        /// </summary>
        protected void sm_onControlReloaded(SM_PropertyWindowControlDraftb control)
        {
            sm_onControlAdding(_Control);
        }
        #endregion

        #region SM_AnamnesisButtonClicked
        public event SM_AnamnesisButtonClicked sm_anamnesisButtonClicked;

        protected void sm_onAnamnesisButtonClicked(SM_PropertyPanel panel)
        {
            if (sm_anamnesisButtonClicked != null)
                sm_anamnesisButtonClicked(panel);
        }
        /// <summary>
        /// When true, `SM_NeedAnameseButton` returns false before any other check.
        /// </summary>
        public bool sm_disableAnamnesis { get; set; }
        #endregion
        #endregion
        /// <summary>
        /// Outputs all controls as string.
        /// </summary>
        public override string ToString()
        {
            // Spins while the build thread is in the Running state, so the rows are not read while
            // they are still being added.
            while (_Thread != null && _Thread.ThreadState == ThreadState.Running) { }

            StringBuilder LStringBuilder = new StringBuilder();
            string Content;
            // Holds pending group-label text. It is written out only before the next non-label
            // entry, so a header with no following content never appears in the output.
            string Tabs = string.Empty;

            for (int i = 0; i < _LayoutPanel.Controls.Count; i++)
            {
                if (_LayoutPanel.Controls[i] != null && _LayoutPanel.Controls[i] is SM_PropertyWindowControlDraftb)
                {
                    Content = _LayoutPanel.Controls[i].ToString();
                    if (!String.IsNullOrEmpty(Content))
                    {
                        if (_LayoutPanel.Controls[i] is SM_PropertyWindowGroupLabel)
                        {
                            // From index 2 on, a label replaces any unflushed header with a blank
                            // line plus its own text. For example, label "G" at index 3 followed
                            // by a field "f" yields NewLine, "G", NewLine, "f".
                            if (i >= 2)
                                Tabs = Environment.NewLine;
                            Tabs += Content + Environment.NewLine;
                        }
                        else
                        {
                            LStringBuilder.Append(Tabs);
                            LStringBuilder.Append(Content);
                            Tabs = String.Empty;

                            // Adds a separator after every entry except the control at the last
                            // index.
                            if (i < _LayoutPanel.Controls.Count - 1)
                                LStringBuilder.Append(Environment.NewLine);
                        }
                    }
                }
            }

            return LStringBuilder.ToString();
        }


        #region Layout

        /// <summary>
        /// Keeps the outer control's own scrolling off and moves scrolling to the inner panel; the
        /// getter reads that panel.
        /// </summary>
        public override bool AutoScroll
        {
            get
            {
                return _LayoutPanel.AutoScroll;
            }
            set
            {
                base.AutoScroll = false;
                _LayoutPanel.AutoScroll = value;
            }
        }

        public override Point AutoScrollOffset
        {
            get
            {
                return _LayoutPanel.AutoScrollOffset;
            }
            set
            {
                _LayoutPanel.AutoScrollOffset = value;
            }
        }

        /// <summary>
        /// The colour lives on the inner panel; the title label copies it and `sm_addControl`
        /// paints odd rows and headers with it.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return _LayoutPanel.BackColor;
            }
            set
            {
                _LayoutPanel.BackColor = value;
            }
        }

        public override Image BackgroundImage
        {
            get
            {
                return _LayoutPanel.BackgroundImage;
            }
            set
            {
                _LayoutPanel.BackgroundImage = value;
            }
        }

        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return _LayoutPanel.BackgroundImageLayout;
            }
            set
            {
                _LayoutPanel.BackgroundImageLayout = value;
            }
        }

        #endregion

        #region Events

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        #endregion

        #region public properties

        /// <summary>
        /// Set by `sm_beginnControlsEdit` and copied into each row by `sm_setControlData`; also
        /// decides the anamnesis button check.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        [DefaultValue(SM_ElementTypes.empty)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        public virtual SM_ElementTypes sm_elementType { get; set; }

        /// <summary>
        /// Returns true, if the propertypanel is the container_data- or objects_data-propertywindow.
        /// </summary>
        public bool sm_elementDataClicked
        {
            get
            {
                return sm_elementType == SM_ElementTypes.container_data || sm_elementType == SM_ElementTypes.objects_data;
            }
        }

        #endregion
        #region private routines

        /// <summary>
        /// Decides in a fixed order. The disable flag returns false first, then data element types
        /// return true, then visualisation off returns false. It then returns false if the
        /// perspective data rejects the type or the hosting form is `SM_DialogAnamnesis`, and
        /// returns true otherwise.
        /// </summary>
        private bool SM_NeedAnameseButton(string GroupGuid)
        {
            if (sm_disableAnamnesis)
                return false;
            else if (sm_elementDataClicked)
                return true;




            if (!sm_visualisation)
                return false;

            if (!sm_perspectiveData.SM_NeedAnamneseButton(sm_elementType) || ParentForm != null && ParentForm.GetType() == typeof(Controls.Dialogs.SM_DialogAnamnesis))
                return false;

            return true;
        }

        [Category("SocialMap")]
        [Browsable(true)]
        [DefaultValue(null)]
        public virtual SM_WorkArea sm_workArea { get; set; }

        #endregion

        #region events


        /// <summary>
        /// Relays a group label's open-anamnesis request as this panel's
        /// `sm_anamnesisButtonClicked`.
        /// </summary>
        private void EventHandler_AnamnesseButton_Click(object sender, EventArgs e)
        {
            sm_onAnamnesisButtonClicked(this);
        }

        /// <summary>
        /// Forwards a row's request for content; the request is dropped when there is no sender or
        /// no subscriber.
        /// </summary>
        private void EventHandler_ControlContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueAccessData e)
        {
            if (sender != null && sm_contentOfControlNeeded != null)
                sm_contentOfControlNeeded(sender, e);
        }

        private void EventHandler_ControlContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData e)
        {
            if (sender != null && sm_contentOfControlChangend != null)
                sm_contentOfControlChangend(sender, e);
        }


        #endregion


        #region public routines

        /// <summary>
        /// Passes back the stored list itself, so `sm_setAction` normally finds the same guids and
        /// keys and returns Update. It returns New if the panel is empty and Clear if the list is
        /// null or empty.
        /// </summary>
        public void sm_reloadControls()
        {
            sm_setControls(_CurrentPropertyWindowGroupData, _LastUeberschrift);
        }

        /// <summary>
        /// Bereitet das Propertywindow darauf vor, dass nach dem Aufruf dieser Routine mittels der Routine <see cref="sm_setControls(List{SM_PropertyWindowGroupData}, string)"/> die Controls zugewiesen werden
        /// Weist dem Propertywindow die zum GenogrammElement <paramref name="GUIDInElementDaten"/> benötigten Anzeigehilfsmittel für Feldausfüllungsinformationen zu
        /// </summary>
        /// <param name="GUIDInElementDaten"></param>
        public void sm_beginnControlsEdit(string GUIDInElementDaten, SM_ElementTypes typ)
        {
            // Without an enabled parent nothing changes, so a following `sm_setControls` keeps the
            // previous guid and element type.
            if (Parent == null || !Parent.Enabled)
                return;

            // The wait cursor stays on until `sm_endControlsEdit` or the end of `sm_setControls`
            // turns it off.
            sm_useWaitCursor = true;

            // Tab numbering restarts at 0 for the next set of rows.
            _tabindex = 0;

            _sm_currentDisplayedControlGuid = GUIDInElementDaten;
            sm_elementType              = typ;
        }

        /// <summary>
        /// Forgets the data but leaves the rows in place. The next `sm_setControls` with a non-null
        /// list then finds no stored list and rebuilds (New).
        /// </summary>
        public SM_PropertyPanel sm_clearData()
        {
            _LastUeberschrift = _sm_currentDisplayedControlGuid = string.Empty;
            _CurrentPropertyWindowGroupData = null;

            return this;
        }

        public SM_PropertyPanel sm_clearControls()
        {
            try
            {
                // Always disposes index 0. Disposing a WinForms control removes it from its
                // parent's collection, so the loop ends once the panel is empty.
                while (_LayoutPanel.Controls.Count > 0)
                {
                    _LayoutPanel.Controls[0].Dispose();
                }
                _LayoutPanel.Controls.Clear();

                VerticalScroll.Visible = false;

                // Puts the cursor back at the padding origin so the next rows start at the top.
                _CurrentY = this.Padding.Top;
                _CurrentX = this.Padding.Left;
            }
            catch (Exception e)
            {
                DebugLogbook.write(e);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(e);
            }
            return this;
        }

        /// <summary>
        /// Picks an action in this order. A null list gives Clear. An empty panel or no stored list
        /// gives New. An empty new list gives Clear. A different group count, or any position whose
        /// guid or group key differs, gives New. For example, stored [A,B] and new [A,C] return New
        /// at index 1, while identical guids and keys return Update.
        /// </summary>
        private SM_Action sm_setAction(List<SM_PropertyWindowGroupData> propertywindowgrouplist)
        {
            if (propertywindowgrouplist == null)
                return SM_Action.Clear;

            if (_LayoutPanel.Controls.Count == 0)
                return SM_Action.New;

            if (_CurrentPropertyWindowGroupData == null)
                return SM_Action.New;

            if (propertywindowgrouplist == null || propertywindowgrouplist.Count == 0)
                return SM_Action.Clear;


            if (_CurrentPropertyWindowGroupData.Count == 0)
                return SM_Action.New;

            if (_CurrentPropertyWindowGroupData.Count != propertywindowgrouplist.Count)
                return SM_Action.New;

            for (int i = 0; i < propertywindowgrouplist.Count; i++)
            {
                if (propertywindowgrouplist[i].sm_guid != _CurrentPropertyWindowGroupData[i].sm_guid || propertywindowgrouplist[i].sm_groupKey != _CurrentPropertyWindowGroupData[i].sm_groupKey)
                    return SM_Action.New;
            }

            return SM_Action.Update;
        }

        [DefaultValue(false)]
        public bool sm_showStatus
        {
            get
            {
                // Status reporting is always off when visualisation is off.
                if (!sm_visualisation)
                    return false;

                return _sm_showStatus;
            }

            set { _sm_showStatus = value; }
        }

        private bool _sm_showStatus;

        private bool _sm_allowThreading;

        public bool sm_allowThreading
        {
            // Threading needs both this instance flag and the global
            // `SM_Variablen.CURRENT_USE_THREADING`.
            get { return _sm_allowThreading && SM_Variablen.CURRENT_USE_THREADING; }
            set { _sm_allowThreading = value; }
        }

        public void sm_setControls(List<SM_PropertyWindowGroupData> propertywindowgrouplist, string ueberschrift)
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            if (sm_visualisation)
                sm_useWaitCursor = true;

            // The action is chosen before the stored list is overwritten, because `sm_setAction`
            // compares the new list against the stored one.
            _action = sm_setAction(propertywindowgrouplist);
            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "Action = {0}", _action);

            if (_action != SM_Action.None)
            {
                // The build and update routines read these fields, not the parameters, so they
                // must be stored first.
                _CurrentPropertyWindowGroupData = propertywindowgrouplist;
                _LastUeberschrift = ueberschrift;

                if (_action == SM_Action.New)
                {
                    if (sm_allowThreading)
                    {
                        // Stops a build that is still running and spins until it has ended, so two
                        // builders never add rows to the same panel.
                        if (_Thread != null && _Thread.IsAlive)
                        {
                            _Thread.Abort();
                            while (_Thread.IsAlive) { }
                        }

                        // Clearing happens on the calling thread before the worker starts; the
                        // worker then adds rows through Invoke.
                        sm_clearControls();

                        _Thread = new Thread(sm_createNewControls);
                        _Thread.Name = "CreatePropertyWindowEntries";
                        _Thread.Priority = SM_Variablen.PROPERTYWINDOW_OWNTHREAD_PRIORITY;

                        // Returns before the rows exist; `sm_createNewControls` switches its own
                        // wait cursor and status display off when it finishes.
                        _Thread.Start();
                    }
                    else
                    {
                        sm_clearControls();
                        sm_createNewControls();
                    }
                }
                else if (_action == SM_Action.Update)
                {
                    // Before updating in place, spins while an earlier build thread is Running, so
                    // the guid lookups see the finished set of rows.
                    if (SM_Variablen.DEFAULT_ALLOW_THREADING && _Thread != null)
                    {
                        while (_Thread.ThreadState == ThreadState.Running) { }
                    }

                    sm_updateControls();
                }
                else
                {
                    // Reached for a null list, or for an empty list while rows are shown.
                    sm_clearControls();
                }
            }

            // Puts the inner panel back if it has been removed from this control.
            if (!Controls.Contains(_LayoutPanel))
                Controls.Add(_LayoutPanel);

            DebugLogbook.write(LogbookActions.MethodEnd);

            if (sm_visualisation)
                sm_useWaitCursor = false;
        }
        
        /// <summary>
        /// Shared delegate that `sm_addControl` reuses for three steps. Each step runs
        /// synchronously, through Invoke or directly, before the field is reassigned.
        /// </summary>
        MethodInvoker mi;

        /// <summary>
        /// Refreshes rows that already exist instead of rebuilding. It never adds or removes rows;
        /// it only points existing ones at the new element guid.
        /// </summary>
        private void sm_updateControls()
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            if (_CurrentPropertyWindowGroupData == null)
                return;

            sm_useWaitCursor = true;

            sm_suspendLayout();

            if (sm_titleLabel != null)
                sm_titleLabel.sm_text = _LastUeberschrift;

            for (int i = 0; i < _CurrentPropertyWindowGroupData.Count; i++)
            {
                if (_CurrentPropertyWindowGroupData[i].sm_controlslist.Count == 0)
                    continue;

                for (int j = 0; j < _CurrentPropertyWindowGroupData[i].sm_controlslist.Count; j++)
                {
                    if (_CurrentPropertyWindowGroupData[i].sm_controlslist[j] == null)
                        continue;

                    // The panel's collection is searched by control name against the model's
                    // `sm_guid`. Models with no matching row are skipped.
                    if (!_LayoutPanel.Controls.ContainsKey(_CurrentPropertyWindowGroupData[i].sm_controlslist[j].sm_guid))
                        continue;

                    _Control = _LayoutPanel.Controls[_CurrentPropertyWindowGroupData[i].sm_controlslist[j].sm_guid] as SM_PropertyWindowControlDraftb;

                    if (_Control == null)
                        continue;

                    // The new guid is set before content is requested, so the row fetches data for
                    // the element now displayed.
                    _Control.sm_baseData = _sm_currentDisplayedControlGuid;

                    if (sm_visualisation)
                        _Control.sm_raiseContentNeeded();

                    sm_onControlReloaded(_Control);
                }
            }

            DebugLogbook.write(LogbookActions.MethodEnd);

            // Also makes the panel visible, as `sm_resumeLayout` does on both threads.
            sm_resumeLayout();

            sm_useWaitCursor = false;
            _Control = null;
        }

        [Browsable(true)]
        [Category("SocialMap")]
        public SM_PropertyWindowTitleLabel sm_titleLabel { get; private set; }

        [Category("SocialMap")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool sm_showTitleLabel { get; set; }

        [Category("SocialMap")]
        [DefaultValue(true)]
        public bool sm_visualisation
        {
            get;
            set;
        }

        /// <summary>
        /// Draft rows added during the last build; replaced on each build, and blank spacer rows
        /// are not included.
        /// </summary>
        public List<SM_PropertyWindowControlDraftb> sm_controls { get; private set; }

        [DefaultValue(true)]
        [Category("SocialMap")]
        public bool sm_showHeaders { get; set; }

        /// <summary>
        /// Runs on the caller's thread or on `_Thread`. The stored list is non-null here, because
        /// `sm_setAction` returns Clear for a null list.
        /// </summary>
        private void sm_createNewControls()
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            sm_suspendLayout();
            
            sm_useWaitCursor = true;
            sm_waitOnLayout = true;

            if (sm_controls != null)
                sm_controls.Clear();

            sm_controls = new List<SM_PropertyWindowControlDraftb>();


            //Progressbar wird gesetzt
            if (sm_showStatus)
            {

                // Progress total is 1 for a shown title plus every model entry in all groups. For
                // example, a title with groups of 3 and 2 entries gives 6, and the loop below
                // steps once per entry, whatever branch it takes.
                int ProgressCounter = Convert.ToInt32(sm_showTitleLabel);

                for (int i = 0; i < _CurrentPropertyWindowGroupData.Count; i++)
                {
                    ProgressCounter += _CurrentPropertyWindowGroupData[i].sm_controlslist.Count;
                }

                sm_window.sm_progressBar.start(ProgressCounter, "propertywindow");
            }

            //Überschrift anzeigen
            if (sm_showTitleLabel)
            {
                sm_titleLabel = new SM_PropertyWindowTitleLabel();
                sm_titleLabel.sm_allowThreading = sm_allowThreading;
                sm_titleLabel.sm_init();
                sm_titleLabel.sm_window = sm_window;
                sm_titleLabel.sm_text = _LastUeberschrift;
                // The title only shows the heading, so its change and needed events are turned
                // off.
                sm_titleLabel.sm_useChangedEvent = false;
                sm_titleLabel.sm_useNeededEvent = false;
                sm_titleLabel.sm_visualisation = sm_visualisation;
                sm_titleLabel.BackColor = BackColor;
                sm_addControl(sm_titleLabel);

                if (sm_showStatus)
                    sm_window.sm_progressBar.step("propertywindow");
            }

            // Ensures only the first visible group header can carry the anamnesis button; later
            // headers get false.
            bool ShowAnamneseButton = false;

            //Kategorien werden durchgegangen
            for (int i = 0; i < _CurrentPropertyWindowGroupData.Count; i++)
            {
                if (_CurrentPropertyWindowGroupData[i].sm_controlslist.Count == 0)
                {
                    continue;
                }

                if (_CurrentPropertyWindowGroupData[i].sm_headerVisible && sm_showHeaders)
                {
                    _Control = new SM_PropertyWindowGroupLabel();
                    _Control.sm_showBorder = SM_Defaults.DEFAULT_PROPERTYWINDOW_SHOWLINES;
                    _Control.sm_allowThreading = sm_allowThreading;

                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "SM_PropertyWindowGroupLabel ctor, {0}, {1}", _CurrentPropertyWindowGroupData[i].sm_elementType, _CurrentPropertyWindowGroupData[i].sm_name);
                    _Control.sm_init();
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "SM_PropertyWindowGroupLabel Init, {0}, {1}", _CurrentPropertyWindowGroupData[i].sm_elementType, _CurrentPropertyWindowGroupData[i].sm_name);

                    _Control.sm_window = sm_window;
                    _Control.sm_propertyWindowGroupData = _CurrentPropertyWindowGroupData[i];
                    _Control.sm_visualisation = sm_visualisation;

                    if (!ShowAnamneseButton)
                    {
                        ((_Control as SM_PropertyWindowGroupLabel)).sm_showAnamnesisButton = SM_NeedAnameseButton(_Control.sm_propertyWindowGroupData.sm_guid);
                        ((_Control as SM_PropertyWindowGroupLabel)).SM_AnamneseWindowOpenEventHandler -= new SM_OpenAnamneseWindow(EventHandler_AnamnesseButton_Click);
                        ((_Control as SM_PropertyWindowGroupLabel)).SM_AnamneseWindowOpenEventHandler += new SM_OpenAnamneseWindow(EventHandler_AnamnesseButton_Click);

                        ShowAnamneseButton = true;
                    }
                    else
                    {
                        (_Control as SM_PropertyWindowGroupLabel).sm_showAnamnesisButton = false;
                    }

                    sm_addControl(_Control);
                }

                //Controls werden eingefügt
                for (int j = 0; j < _CurrentPropertyWindowGroupData[i].sm_controlslist.Count; j++)
                {
                    // Entries without a control name produce no row but still advance the progress
                    // bar.
                    if (String.IsNullOrEmpty(_CurrentPropertyWindowGroupData[i].sm_controlslist[j].sm_controlName))
                    {
                        if (sm_showStatus)
                            sm_window.sm_progressBar.step("propertywindow");
                        continue;
                    }

                    // The name "blankline" inserts a 20-pixel spacer instead of a control.
                    if (_CurrentPropertyWindowGroupData[i].sm_controlslist[j].sm_controlName == "blankline")
                    {
                        if (sm_visualisation)
                            sm_createBlankRow();

                        if (sm_showStatus)
                            sm_window.sm_progressBar.step("propertywindow");

                        continue;
                    }

                    // The row instance comes from the model entry; the panel does not create field
                    // controls itself.
                    _Control = _CurrentPropertyWindowGroupData[i].sm_controlslist[j].sm_control;

                    if (_Control == null)
                    {
                        if (sm_showStatus)
                            sm_window.sm_progressBar.step("propertywindow");
                        continue;
                    }

                    // Initialised before `sm_setControlData` copies the panel settings into it.
                    _Control.sm_init();

                    if (_Control != null)
                    {
                        sm_setControlData(_CurrentPropertyWindowGroupData[i].sm_controlslist[j], _Control);

                        sm_addControl(_Control);

                        if (sm_showStatus)
                            sm_window.sm_progressBar.step("propertywindow");
                    }
                    _Control = null;
                }
            }

            sm_resumeLayout();

            sm_waitOnLayout = false;
            sm_useWaitCursor = false;

            if (sm_showStatus)
                sm_window.sm_progressBar.end("propertywindow");

            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        /// <summary>
        /// A plain Control, not a draft row, so `sm_addControl` skips the allow-adding check, does
        /// not list it in `sm_controls`, and counts it for row colours.
        /// </summary>
        private void sm_createBlankRow()
        {
            if (!sm_visualisation)
                return;

            Control c = new Control();
            c.Height = 20;
            sm_addControl(c);
        }

        public void sm_suspendLayout()
        {
            // `SuspendLayout` must run on the panel's own thread, so a worker call is marshalled
            // with Invoke.
            if (_LayoutPanel.InvokeRequired)
            {
                _LayoutPanel.Invoke((MethodInvoker)delegate { _LayoutPanel.SuspendLayout(); });

                return;

            }

            _LayoutPanel.SuspendLayout();

        }

        /// <summary>
        /// Resumes the panel's layout and sets `Visible`, marshalled to the UI thread when needed.
        /// </summary>
        public void sm_resumeLayout()
        {
            if (_LayoutPanel.InvokeRequired)
            {
                _LayoutPanel.Invoke((MethodInvoker)delegate
                {
                    _LayoutPanel.ResumeLayout();
                    Visible = true;
                });
            }
            else
            {
                _LayoutPanel.ResumeLayout();
                Visible = true;
            }
        }

        /// <summary>
        /// Copies the panel-wide settings and the model row into the control, then subscribes the
        /// panel's relays to its content events. The `SuspendLayout` here is balanced by the
        /// `ResumeLayout` at the end of `sm_addControl`.
        /// </summary>
        private void sm_setControlData(SM_PropertyWindowModel row, SM_PropertyWindowControlDraftb control)
        {
            control.SuspendLayout();
            control.sm_showBorder = SM_Defaults.DEFAULT_PROPERTYWINDOW_SHOWLINES;
            control.sm_visualisation = sm_visualisation;
            control.sm_allowThreading = sm_allowThreading;
            control.sm_window = sm_window;
            control.sm_elementType = sm_elementType;
            control.sm_propertyWindowData = row;
            control.sm_propertyWindowGroupData = row.sm_parentGroup;
            control.sm_historyGuid = sm_historyGuid;
            control.sm_socialmapPerspective = sm_socialmapPerspective;
            control.sm_perspectiveData = sm_perspectiveData;
            control.sm_caseGuid = sm_caseGuid;
            control.SM_ToolTip = SM_ToolTip;
            control.SM_DataSource = row.sm_schema;
            control.sm_viewStyle = sm_viewStyle;
            control.sm_baseData = _sm_currentDisplayedControlGuid;

            control.sm_contentChangedEventHandler += new SM_PropertyPanelContentChanged(EventHandler_ControlContentChanged);
            control.sm_contentNeededEventHandler += new SM_PropertyPanelContentNeeded(EventHandler_ControlContentNeeded);
        }

        private void EventHandler_Control_SizeChanged(object sender, Size OldSize, Size NewSize)
        {
            if (sm_visualisation)
            {

            }
        }

        /// <summary>
        /// Resumes and performs the base control's layout, turns off the wait cursor and resets
        /// `_action` to None.
        /// </summary>
        public void sm_endControlsEdit()
        {
            base.ResumeLayout(false);
            base.PerformLayout();
            base.sm_useWaitCursor = false;
            _action = SM_Action.None;
        }

        /// <summary>
        /// Adds one row at the layout cursor. Draft rows that refuse adding are disposed. The
        /// cursor advances by top margin, height and bottom margin; for example, Y=0 with margins 3
        /// and height 20 places the row at 3 and leaves Y at 26.
        /// </summary>
        private void sm_addControl(Control control)
        {
            if (control is SM_PropertyWindowControlDraftb)
            {
                if (control == null || !(control as SM_PropertyWindowControlDraftb).sm_allowAdding)
                {
                    if (control != null)
                        control.Dispose();
                    return;
                }

                if (_LayoutPanel.InvokeRequired)
                    _LayoutPanel.Invoke((MethodInvoker)delegate { sm_onControlAdding((control as SM_PropertyWindowControlDraftb)); });
                else if (!sm_onControlAdding((control as SM_PropertyWindowControlDraftb)))
                    return;
            }


            // A header or title resets the counter, so the first field after a header counts as 1.
            if (control is SM_PropertyWindowGroupLabel || control is SM_PropertyWindowTitleLabel)
                _AddControlCounter = 0;
            else
                _AddControlCounter++;

            //Control einrichten
            _CurrentY += control.Margin.Top;

            // Width runs from X to the panel's right edge minus the 3D border. With row colours
            // on, a counter of 0 or an odd value uses `BackColor` and an even value uses the
            // second colour, so rows after a header go plain, second, plain.
            mi = delegate
            {
                control.Location = new Point(_CurrentX, _CurrentY);
                control.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
                control.Width = _LayoutPanel.Width - SystemInformation.Border3DSize.Width - _CurrentX;

                if (SM_Variablen.PROPERTYPANEL_USE_ROWCOLORS)
                {
                    if (_AddControlCounter == 0 || _AddControlCounter % 2 == 1)
                        control.BackColor = BackColor;
                    else
                        control.BackColor = SM_Variablen.PROPERTYPANEL_SECOND_ROWCOLOR;
                }
                else
                    control.BackColor = _LayoutPanel.BackColor;
            };

            // Positioning runs on the thread that owns the control.
            if (control.InvokeRequired)
                control.Invoke(mi);
            else
                mi();


            // Adding to the list and to the panel happens on the panel's thread, which a worker
            // build requires.
            mi = delegate
            {
                if (control is SM_PropertyWindowControlDraftb)
                {
                    sm_controls.Add((control as SM_PropertyWindowControlDraftb));
                }

                _LayoutPanel.Controls.Add(control);
            };

            if (_LayoutPanel.InvokeRequired)
                _LayoutPanel.Invoke(mi);
            else
                mi();

            // Height is read after the control is added, so the next row starts below its final
            // size.
            _CurrentY += control.Height + control.Margin.Bottom;

            // Only selectable draft rows take a tab index, so labels and spacers do not use up
            // numbers.
            if (control is SM_PropertyWindowControlDraftb && ((control as SM_PropertyWindowControlDraftb) as SM_PropertyWindowControlDraftb).SM_IsSelectable)
            {
                control.TabIndex = _tabindex;
                _tabindex++;
            }

            mi = delegate
            {
                control.ResumeLayout(true);

                if (control is SM_PropertyWindowControlDraftb)
                {
                    sm_onControlAdded(control as SM_PropertyWindowControlDraftb);
                }
            };

            if (control.InvokeRequired)
                control.Invoke(mi);
            else
                mi();
        }
        #endregion

        #region Forms Designer code

        /// <summary>
        /// Copied into every row by `sm_setControlData`.
        /// </summary>
        public SM_ViewStyles sm_viewStyle
        { get; set; }

        #region Component Designer generated code
        //Required by the Component Designer
        //Can be modified using the Component Editor
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SM_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._LayoutPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            //
            //_LayoutPanel
            //
            this._LayoutPanel.AutoScroll = true;
            this._LayoutPanel.BackColor = System.Drawing.Color.White;
            this._LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._LayoutPanel.Name = "_LayoutPanel";
            this._LayoutPanel.Size = new System.Drawing.Size(258, 347);
            this._LayoutPanel.TabIndex = 0;
            this.Controls.Add(this._LayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SM_PropertyPanel";
            this.Size = new System.Drawing.Size(258, 347);
            this.ResumeLayout(false);

        }
		/// <summary>
		/// Inner docked, scrolling panel that holds every row; the overridden scroll and appearance
		/// properties forward to it.
		/// </summary>
		private System.Windows.Forms.Panel _LayoutPanel;
        #endregion
        #endregion


    }
}
