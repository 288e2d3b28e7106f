/*
 * A WinForms user control that lists the documents attached to one element and lets the user
 * attach a new file to it. The element type decides how `sm_perspectiveData.sm_attachedDocuments`
 * is queried: relation types use the parent guid in one argument slot, `arbeitsbereich` uses empty
 * strings for both, and any other type uses it in the other slot. `sm_loadData`, `ToString` and
 * the save handler all follow this three-way split. `sm_addEntry` reuses or creates an
 * `SM_DocumentEntry` per document row, `sm_addControl` stacks it at the top of the entries panel
 * and grows the control, and `sm_removeControl` undoes that. Added entries, and changes and
 * deletions reported by entries, reach subscribers through `sm_contentChanged`.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    #region Using directives

    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;

    using CALDARIX.Functions;
    using CALDARIX.Helpers;

    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Data;
    using SocialMap.SocialMapPerspective2.Functions;

    #endregion

    public class SM_DocumentView :
        SM_ControlDraft,
        Interfaces.IxElementType
    {

        #region Events

        /// <summary>
        /// Backing delegate for `sm_contentChanged`; `sm_OnDocumentViewContentChanged` invokes it
        /// directly.
        /// </summary>
        private SM_DocumentEntryChanged mo;
        public event SM_DocumentEntryChanged sm_contentChanged
        {
            add
            {

                SM_DocumentEntryChanged ob, o2;

                ob = mo;
                do
                {

                    o2 = ob;
                    // Combine with a snapshot, then publish only if `mo` still equals that
                    // snapshot; if another thread changed it meanwhile, `CompareExchange` returns
                    // the newer value and the loop retries, so no concurrent subscription is lost.
                    var sb = (SM_DocumentEntryChanged)Delegate.Combine(o2, value);
                    ob = System.Threading.Interlocked.CompareExchange(ref mo, sb, o2);

                } while (ob != o2);
            }

            remove
            {
                SM_DocumentEntryChanged ob, o2;

                ob = mo;
                do
                {
                    o2 = ob;
                    // Same retry loop as `add`; removing a handler that was never added leaves the
                    // delegate unchanged and the loop ends after one pass.
                    var sb = (SM_DocumentEntryChanged)Delegate.Remove(o2, value);
                    ob = System.Threading.Interlocked.CompareExchange(ref mo, sb, o2);

                } while (ob != o2);
            }
        }

        #endregion

        #region definitions

        /// <summary>
        /// Guid of the element whose documents are shown; it stays null until `SM_ParentGuid` is
        /// set, so set it before `sm_loadData` for non-workspace types.
        /// </summary>
        string _ParentGuid;

        string _Spalte = string.Empty;
        string _Wert = string.Empty;

        #endregion

        #region component management

        IContainer components;
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region constructor, destructor

        public SM_DocumentView()
        {

            InitializeComponent();

            // The field defaults to `empty`, but every instance starts as `arbeitsbereich`, so
            // until a caller changes the type, loads use the query with both guids empty.
            sm_elementType = SM_ElementTypes.arbeitsbereich;

            if (DebugLogbook.useLog)
            {
                _FlowLayoutPanelEntries.BackColor = Color.LightBlue;
                _TableLayoutPanelTop.BackColor = Color.LightCoral;
            }
        }

        #endregion

        #region IxElementTyp

        protected SM_ElementTypes _sm_elementType = SM_ElementTypes.empty;
        [
         Category("SocialMap"),
         Localizable(true),
         DefaultValue(SM_ElementTypes.empty),
         Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual SM_ElementTypes sm_elementType
        {
            get
            {
                return _sm_elementType;
            }

            set
            {
                _sm_elementType = value;
            }
        }

        /// <summary>
        /// Raises only when there is a subscriber and `e` is non-null; `sm_addEntry` and both entry
        /// handlers route through here.
        /// </summary>
        protected virtual void sm_OnDocumentViewContentChanged(EventArgsDocumentViewChanged e)
        {


            if (mo != null && e != null)
            {
                mo(this, e);
            }
        }

        #endregion

        #region properties

        [
         Category("SocialMap"),
         Browsable(true),
         DefaultValue(null)
        ]
        public string SM_ParentGuid
        {
            get
            {
                return _ParentGuid;
            }
            set
            {
                _ParentGuid = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Rebuilds the list: `sm_clear` empties it, then each guid returned for the current type
        /// goes through `sm_addEntry`, so loading three documents raises `sm_contentChanged` three
        /// times with `Added`. A null result leaves the view empty at minimum height.
        /// </summary>
        public void sm_loadData()
        {

            sm_clear();

            string[] dt = null;

            if (SM_SocialMapFunctions.sm_isRelationElementType(sm_elementType))
            {

                _Spalte = "fk_linescase";

                dt = sm_perspectiveData.
                    sm_attachedDocuments.sm_getGuids(sm_historyGuid, string.Empty, _ParentGuid);
            }
            else if (_sm_elementType == SM_ElementTypes.arbeitsbereich)
            {

                _Spalte = string.Empty;

                dt = sm_perspectiveData.
                    sm_attachedDocuments.sm_getGuids(sm_historyGuid,
                                                     string.Empty,
                                                     string.Empty);
            }
            else
            {

                _Spalte = "fk_objectscase";

                dt = sm_perspectiveData.
                    sm_attachedDocuments.sm_getGuids(sm_historyGuid,
                                                     _ParentGuid, string.Empty);
            }

            if (dt != null)
            {
                for (int i = 0; i < dt.Length; i++)
                {
                    sm_addEntry(dt[i]);
                }
            }
        }

        /// <summary>
        /// Disposing a control removes it from its parent's `Controls`, shifting later items down
        /// one index, so `i--` keeps the loop on the next item. Entries whose file is open are not
        /// disposed; `Clear` only detaches them, so `sm_addEntry` can reuse one if the data row
        /// still holds it.
        /// </summary>
        public void sm_clear()
        {
            for (int i = 0; i < _FlowLayoutPanelEntries.Controls.Count; i++)
            {

                if (_FlowLayoutPanelEntries.Controls[i] is SM_DocumentEntry &&
                    !(_FlowLayoutPanelEntries.Controls[i] as SM_DocumentEntry).SM_IsFileOpen)
                {
                    _FlowLayoutPanelEntries.Controls[i].Dispose();
                    i--;
                }
            }

            _FlowLayoutPanelEntries.Controls.Clear();

            // Undoes the height added per entry by `sm_addControl`, back to the designer minimum
            // of 20.
            if (Height != MinimumSize.Height)
            {
                Height = MinimumSize.Height;
            }
        }

        /// <summary>
        /// Returns the attached-documents text for the current element, using the same three-way
        /// argument choice as `sm_loadData`.
        /// </summary>
        public override string ToString()
        {
            if (SM_SocialMapFunctions.sm_isRelationElementType(sm_elementType))
            {
                return sm_perspectiveData.
                    sm_attachedDocuments.sm_getAsString(sm_historyGuid, string.Empty, _ParentGuid);
            }
            else if (_sm_elementType == SM_ElementTypes.arbeitsbereich)
            {
                return sm_perspectiveData.
                sm_attachedDocuments.sm_getAsString(sm_historyGuid, string.Empty, string.Empty);
            }

            return sm_perspectiveData.
                sm_attachedDocuments.sm_getAsString(sm_historyGuid, _ParentGuid, string.Empty);
        }

        /// <summary>
        /// Counts every control in the entries panel, including any that are not
        /// `SM_DocumentEntry`.
        /// </summary>
        public int SM_RowCount
        {
            get
            {
                return _FlowLayoutPanelEntries.Controls.Count;
            }
        }

        /// <summary>
        /// A fixed 30, not measured from the entries currently shown.
        /// </summary>
        public int SM_EntryHeights
        {
            get
            {
                return 30;
            }
        }

        void sm_addEntry(string documentguid)
        {

            UseWaitCursor = true;

            // A hyphenated GUID string is 36 characters long; any other string is skipped without
            // adding an entry or raising an event.
            if (documentguid.Length != 36)
            {
                return;
            }

            // Both suspensions are undone in reverse order after the entry is placed.
            _FlowLayoutPanelEntries.SuspendLayout();
            SystemFunctions.suspendLayout(_FlowLayoutPanelEntries);

            DataRow dr = sm_perspectiveData.sm_attachedDocuments.SM_GetDocumentRow(documentguid);

            SM_DocumentEntry newEntry = null;

            // The row's `control` column can hold an entry from an earlier load; a disposed one is
            // treated like a missing one and replaced.
            bool isDisposed = dr["control"] is SM_DocumentEntry && (dr["control"] as SM_DocumentEntry).IsDisposed;

            if (dr.IsNull("control") || isDisposed)
            {

                // Only newly created entries get the changed/deleted subscriptions; a reused entry
                // keeps the ones it already has.
                newEntry = new SM_DocumentEntry(documentguid);

                newEntry.SM_DocumentView = this;

                newEntry.Margin = new Padding(0, 2, 0, 0);
                newEntry.SM_DocumentEntryFileChangedEventHandler += EventHandler_DocumentEntry_Changed;
                newEntry.SM_DocumentEntryFileDeletedEventHandler += EventHandler_DocumentEntry_Deleted;

                newEntry.SM_Icon();
            }
            else
            {
                newEntry = dr["control"] as SM_DocumentEntry;
                newEntry.SM_DocumentView = this;
            }

            if (!newEntry.IsDisposed)
            {
                newEntry.sm_refreshToolTip();
                sm_addControl(newEntry);
            }

            SystemFunctions.resumeLayout(_FlowLayoutPanelEntries);
            _FlowLayoutPanelEntries.ResumeLayout();

            // Raised with `Added` for every valid guid, whether the entry was new or reused.
            sm_OnDocumentViewContentChanged(new EventArgsDocumentViewChanged(documentguid, DataRowState.Added));

            UseWaitCursor = false;
        }

        /// <summary>
        /// Inserts at the top of a plain panel with manual positions: every existing control moves
        /// down by the new entry's height plus vertical padding. For example, with height 30 and no
        /// padding, controls at 0 and 30 move to 30 and 60, and the new entry sits at 0. The view
        /// then grows by the entry height alone.
        /// </summary>
        void sm_addControl(SM_DocumentEntry entry)
        {
            _FlowLayoutPanelEntries.SuspendLayout();

            for (int i = 0; i < _FlowLayoutPanelEntries.Controls.Count; i++)
            {
                Control c = _FlowLayoutPanelEntries.Controls[i];
                c.Top = (c.Top + (entry.Height + entry.Padding.Top + entry.Padding.Bottom));
            }

            entry.Location = new Point(0, entry.Padding.Top);
            entry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            entry.Width = Width;

            _FlowLayoutPanelEntries.Controls.Add(entry);

            Height += entry.Height;

            _FlowLayoutPanelEntries.PerformLayout();

            if (DebugLogbook.useLog)
            {
                entry.BackColor = Color.LightGreen;
                entry.BorderStyle = BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Reverses `sm_addControl`: controls below the entry move up by its height, it is detached
        /// without being disposed, and the view shrinks. For example, removing the entry at 30 from
        /// a stack at 0, 30 and 60 moves the entry at 60 to 30.
        /// </summary>
        public void sm_removeControl(SM_DocumentEntry entry)
        {

            _FlowLayoutPanelEntries.SuspendLayout();

            for (int i = 0; i < _FlowLayoutPanelEntries.Controls.Count; i++)
            {

                if (_FlowLayoutPanelEntries.Controls[i].Top > entry.Top && _FlowLayoutPanelEntries.Controls[i] != entry)
                {
                    _FlowLayoutPanelEntries.Controls[i].Top = _FlowLayoutPanelEntries.Controls[i].Top - entry.Height;
                }
            }

            _FlowLayoutPanelEntries.Controls.Remove(entry);

            Height -= entry.Height;

            _FlowLayoutPanelEntries.PerformLayout();
        }

        /// <summary>
        /// Forwards the entry's own arguments unchanged after taking it out of the layout.
        /// </summary>
        void EventHandler_DocumentEntry_Deleted(object sender, EventArgsDocumentViewChanged e)
        {

            sm_removeControl(sender as SM_DocumentEntry);

            sm_OnDocumentViewContentChanged(e);
        }

        void EventHandler_DocumentEntry_Changed(object sender, EventArgsDocumentViewChanged e)
        {

            sm_OnDocumentViewContentChanged(e);
        }

        /// <summary>
        /// The dialog's return value is ignored; the path is taken in `FileOk`, which fires only
        /// when the user accepts an existing file. An empty address box starts the dialog in the
        /// user's Personal folder.
        /// </summary>
        void EventHandler_OpenButton_Click(object sender, EventArgs e)
        {

            #region DesigneMode abfragen

            if (sm_isDesigneMode)
            {
                return;
            }

            #endregion

            using (var ofd = new OpenFileDialog())
            {

                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Filter = sm_language.SM_GetText("allfiles", "words") + " | *.*";

                if (SM_AdressTextBox.Text == string.Empty)
                {
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    ofd.InitialDirectory = SM_AdressTextBox.Text;
                }
                ofd.Multiselect = false;
                ofd.SupportMultiDottedExtensions = true;

                ofd.FileOk += EventHandler_OpenFileDialog_FileOk;
                ofd.ShowDialog();
            }
        }

        /// <summary>
        /// The address box is read-only, so this handler is the only place that fills it and
        /// enables Save.
        /// </summary>
        void EventHandler_OpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {

            SM_SaveButton.Enabled = true;
            SM_AdressTextBox.Text = (sender as OpenFileDialog).FileName;
        }

        /// <summary>
        /// Requires a path longer than two characters that names an existing file. The new row is
        /// created with the parent guid in the slot that matches the element type. Only a non-empty
        /// guid adds the entry and resets the box and button, so a failed create leaves the path in
        /// place for another try.
        /// </summary>
        void EventHandler_SaveButton_Click(object sender, EventArgs e)
        {

            #region DesigneMode abfragen

            if (sm_isDesigneMode)
            {
                return;
            }

            #endregion

            if (SM_AdressTextBox.Text.Length > 2)
            {

                FileInfo fi = new FileInfo(SM_AdressTextBox.Text);

                if (fi.Exists)
                {

                    string _newDoc = string.Empty;

                    if (SM_SocialMapFunctions.sm_isRelationElementType(sm_elementType))
                    {
                        _newDoc = sm_perspectiveData.
                                    sm_attachedDocuments.
                                        SM_NewDocumentRow(sm_historyGuid, SM_ParentGuid, string.Empty, _sm_elementType, fi);
                    }
                    else if (_sm_elementType == SM_ElementTypes.arbeitsbereich)
                    {
                        _newDoc = sm_perspectiveData.
                                   sm_attachedDocuments.
                                       SM_NewDocumentRow(sm_historyGuid, string.Empty, string.Empty, _sm_elementType, fi);
                    }
                    else
                    {
                        _newDoc = sm_perspectiveData.
                                   sm_attachedDocuments.
                                       SM_NewDocumentRow(sm_historyGuid, string.Empty, SM_ParentGuid, _sm_elementType, fi);
                    }

                    if (!string.IsNullOrEmpty(_newDoc))
                    {
                        sm_addEntry(_newDoc);
                        SM_AdressTextBox.Text = string.Empty;
                        SM_SaveButton.Enabled = false;
                    }
                }
            }
        }

        #endregion

        #region designer generated code

        System.Windows.Forms.TextBox SM_AdressTextBox;
        System.Windows.Forms.Button SM_OpenButton;
        System.Windows.Forms.Button SM_SaveButton;
        public System.Windows.Forms.TableLayoutPanel _TableLayoutPanelTop;
        System.Windows.Forms.Panel _FlowLayoutPanelEntries;

        /// <summary>
        /// Designer layout: the top table has a stretching text column and fixed 26 px and 30 px
        /// button columns, and the entries panel fills the rest. Save starts disabled, and the
        /// control starts 20 px high, equal to its `MinimumSize`.
        /// </summary>
        void InitializeComponent()
        {
            SM_AdressTextBox = new System.Windows.Forms.TextBox();
            SM_SaveButton = new System.Windows.Forms.Button();
            SM_OpenButton = new System.Windows.Forms.Button();
            _TableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
            _FlowLayoutPanelEntries = new System.Windows.Forms.Panel();
            _TableLayoutPanelTop.SuspendLayout();
            SuspendLayout();
            //
            // SM_AdressTextBox
            //
            SM_AdressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            SM_AdressTextBox.BackColor = System.Drawing.SystemColors.Window;
            SM_AdressTextBox.Location = new System.Drawing.Point(0, 0);
            SM_AdressTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            SM_AdressTextBox.MaxLength = 1000;
            SM_AdressTextBox.Name = "SM_AdressTextBox";
            SM_AdressTextBox.ReadOnly = true;
            SM_AdressTextBox.Size = new System.Drawing.Size(145, 20);
            SM_AdressTextBox.TabIndex = 1;
            SM_AdressTextBox.WordWrap = false;
            //
            // SM_SaveButton
            //
            SM_SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            SM_SaveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            SM_SaveButton.Enabled = false;
            SM_SaveButton.FlatAppearance.BorderSize = 0;
            SM_SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            SM_SaveButton.Image = global::CALDARIX.Properties.Resources.res_Bitmap_save16x16;
            SM_SaveButton.Location = new System.Drawing.Point(181, 0);
            SM_SaveButton.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            SM_SaveButton.Name = "SM_SaveButton";
            SM_SaveButton.Size = new System.Drawing.Size(20, 20);
            SM_SaveButton.TabIndex = 3;
            SM_SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            SM_SaveButton.UseVisualStyleBackColor = false;
            SM_SaveButton.Click += new System.EventHandler(EventHandler_SaveButton_Click);
            //
            // SM_OpenButton
            //
            SM_OpenButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            SM_OpenButton.FlatAppearance.BorderSize = 0;
            SM_OpenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            SM_OpenButton.Image = global::CALDARIX.Properties.Resources.res_Bitmap_openFolder16x16;
            SM_OpenButton.Location = new System.Drawing.Point(149, 0);
            SM_OpenButton.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            SM_OpenButton.Name = "SM_OpenButton";
            SM_OpenButton.Size = new System.Drawing.Size(20, 20);
            SM_OpenButton.TabIndex = 2;
            SM_OpenButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            SM_OpenButton.UseVisualStyleBackColor = false;
            SM_OpenButton.Click += new System.EventHandler(EventHandler_OpenButton_Click);
            //
            // _TableLayoutPanelTop
            //
            _TableLayoutPanelTop.AutoSize = true;
            _TableLayoutPanelTop.ColumnCount = 3;
            _TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            _TableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            _TableLayoutPanelTop.Controls.Add(SM_AdressTextBox, 0, 0);
            _TableLayoutPanelTop.Controls.Add(SM_SaveButton, 2, 0);
            _TableLayoutPanelTop.Controls.Add(SM_OpenButton, 1, 0);
            _TableLayoutPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            _TableLayoutPanelTop.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanelTop.Margin = new System.Windows.Forms.Padding(0);
            _TableLayoutPanelTop.MinimumSize = new System.Drawing.Size(20, 20);
            _TableLayoutPanelTop.Name = "_TableLayoutPanelTop";
            _TableLayoutPanelTop.RowCount = 1;
            _TableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _TableLayoutPanelTop.Size = new System.Drawing.Size(203, 20);
            _TableLayoutPanelTop.TabIndex = 4;
            //
            // _FlowLayoutPanelEntries
            //
            _FlowLayoutPanelEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            _FlowLayoutPanelEntries.Location = new System.Drawing.Point(0, 20);
            _FlowLayoutPanelEntries.Name = "_FlowLayoutPanelEntries";
            _FlowLayoutPanelEntries.Size = new System.Drawing.Size(203, 0);
            _FlowLayoutPanelEntries.TabIndex = 5;
            //
            // SM_DocumentView
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_FlowLayoutPanelEntries);
            Controls.Add(_TableLayoutPanelTop);
            Margin = new System.Windows.Forms.Padding(0);
            MinimumSize = new System.Drawing.Size(20, 20);
            Name = "SM_DocumentView";
            Size = new System.Drawing.Size(203, 20);
            _TableLayoutPanelTop.ResumeLayout(false);
            _TableLayoutPanelTop.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// Carries the document guid and a row state to `sm_contentChanged` subscribers; `sm_addEntry`
    /// always sends `Added`, while the entry handlers pass on what the entry supplied.
    /// </summary>
    public class EventArgsDocumentViewChanged : EventArgs
    {

        public readonly string DataRowPrimaryKey;
        public readonly System.Data.DataRowState RowState;

        public EventArgsDocumentViewChanged(string datarowprimarykey, DataRowState rowstate)
        {
            DataRowPrimaryKey = datarowprimarykey;
            RowState = rowstate;
        }
    }
}
