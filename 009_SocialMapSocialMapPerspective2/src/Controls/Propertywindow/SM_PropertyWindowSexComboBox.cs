/*
 * Shows a gender choice in a combo box plus a "bearing" check box for one object, and mirrors both
 * into an SM_DataGridView. sm_setValue rebuilds the combo list from the object's defined gender
 * and selects the stored value. sm_loadComponents subscribes once to object-data events and brings
 * the check box's enabled and checked state in line with the stored data. User edits go out
 * through sm_onContentChanged, and the shared _CurrentAddValue flag blocks those writes while the
 * code itself is setting the controls. Grid support adds a text column and a check-box column,
 * fills them per row, and routes check-box cell edits back into _checkBox.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Controls.DotNetBar;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowSexComboBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
    {
        public SM_PropertyWindowSexComboBox()
        {
        }

        /// <summary>
        /// Controls are created here, not in the constructor, so _checkBox and _comboBox stay null
        /// until sm_init has run. The Name assigned afterwards replaces the designer's "_checkBox".
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();

            InitializeComponent();
            _checkBox.Name = "adf15a08-9b22-49e4-9c67-fe50c9989939";
        }

        /// <summary>
        /// The designer container is released only on the disposing path. The finalizer path leaves
        /// managed components alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ~SM_PropertyWindowSexComboBox()
        {
            Dispose(false);
        }

        /// <summary>
        /// Re-implements IDisposable so an explicit Dispose call takes the full disposing path and
        /// the finalizer is skipped.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _addEvents ensures the handlers attach at most once per instance, even though
        /// sm_loadComponents calls this on every load. Nothing is attached while the base data is
        /// null or empty.
        /// </summary>
        private void sm_addCoreEvent()
        {
            if (sm_baseData == null ||
                string.IsNullOrEmpty(sm_baseData.ToString()) ||
                _addEvents)
            {
                return;
            }

            _addEvents = true;
            sm_perspectiveData.sm_objektsData.sm_objektContentChanged += EventHandler_SM_Data_objektContentChanged;
            sm_perspectiveData.sm_objektsData.sm_objektBaseDrawingDataChanged += EventHandler_SM_Data_objektBaseDrawingDataChanged;
            // beim löschen immer die events wieder freigeben sonst leichen
            Disposed += EventHandler_Disposed;
        }

        /// <summary>
        /// Model of the second stored value, the one behind the check box. It is null when no
        /// perspective data is set.
        /// </summary>
        public SM_PropertyWindowModel sm_propertyWindowDataExpecting
        {
            get
            {
                if (sm_perspectiveData != null)
                {
                    return sm_perspectiveData.sm_propertyData.sm_objektExpecting;
                }

                return null;
            }
        }

        /// <summary>
        /// Any drawing-data change on any object reloads the whole control.
        /// </summary>
        private void EventHandler_SM_Data_objektBaseDrawingDataChanged(SM_Objekte sender, SM_ObjektDrawingModel basedata)
        {
            sm_raiseContentNeeded();
        }

        private void EventHandler_Disposed(object sender, EventArgs e)
        {
            sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= EventHandler_SM_Data_objektContentChanged;
            sm_perspectiveData.sm_objektsData.sm_objektBaseDrawingDataChanged -= EventHandler_SM_Data_objektBaseDrawingDataChanged;
        }

        /// <summary>
        /// Only reacts when the change is for this control's object (matched by GUID string) and
        /// carries the Expecting identifier. It then re-reads the stored value into the check box.
        /// </summary>
        private void EventHandler_SM_Data_objektContentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e)
        {
            if (sm_baseData.ToString() != sender.sm_guid) // wenn die Enitities nicht übereinstimmen  
            {
                return;
            }

            if (e.sm_contentIdentifier != SM_ContentIdentifierForGUIChanges.Expecting)
            {
                return;
            }

            sm_checkExpecting();
        }

        /// <summary>
        /// Builds the summary text. The gender line appears only for a single-character value other
        /// than "l". For example, "m" gives the label text, " : ", and the "m" text from the
        /// "gender" namespace. Calling sm_checkExpecting here also resets _checkBox.Checked as a
        /// side effect.
        /// </summary>
        public override string ToString()
        {
            object content = sm_onContentNeeded(this, sm_propertyWindowData);
            string result = string.Empty;

            if (content != null && content.ToString() != string.Empty && content.ToString() != "l" && content.ToString().Length == 1)
            {
                result = SM_LabelDescription.Text + " : " + sm_language.SM_GetText(content.ToString(), "gender");
            }

            if (sm_checkExpecting())
            {
                result += Environment.NewLine + _checkBox.Text + " : " + sm_language.SM_GetText("true", "words");
            }

            return result;
        }

        /// <summary>
        /// One name used as the check box text, its translation key, and the grid column name.
        /// Because the name is fixed, each grid gets a single such column.
        /// </summary>
        private const string _BEARING_COLUMN = "bearing";

        /// <summary>
        /// Returns false without reading anything while the check box is disabled, and leaves
        /// Checked as it was. Otherwise the stored value counts as true for "true" in any letter
        /// case or for "1". Null or any other value gives false.
        /// </summary>
        public bool sm_checkExpecting()
        {
            if (!_checkBox.Enabled)
            {
                return false;
            }

            SM_PropertyWindowValueAccessData valueData = sm_onContentNeeded(this, sm_propertyWindowDataExpecting);

            // Raising the flag makes EventHandler_CheckBox_CheckedChanged ignore this assignment,
            // so reading a value never writes it back.
            _CurrentAddValue = true;
            _checkBox.Checked = valueData != null &&
                                valueData.sm_value != null &&
                                (valueData.sm_value.ToString().ToLower() == "true" || valueData.sm_value.ToString() == "1");
            _CurrentAddValue = false;

            return _checkBox.Checked;
        }

        /// <summary>
        /// Ignored while the code itself sets values, or in read-only mode.
        /// </summary>
        private void EventHandler_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_CurrentAddValue)
            {
                return;
            }

            if (sm_readOnly)
            {
                return;
            }

            // During binding, SelectedValue can be a DataRowView instead of the value-member
            // string, so those calls are skipped. After a real change, the check box's enabled
            // state is re-evaluated for the new gender.
            if (_comboBox.SelectedValue != null && _comboBox.SelectedValue.GetType() != typeof(DataRowView))
            {
                sm_onContentChanged(sm_propertyWindowData, _comboBox.SelectedValue);

                sm_checkCheckBox();
            }
        }

        /// <summary>
        /// Both inner controls follow the read-only state. sm_checkCheckBox can later set
        /// _checkBox.Enabled again.
        /// </summary>
        public override bool sm_readOnly
        {
            get { return base.sm_readOnly; }
            set
            {
                base.sm_readOnly = value;
                _checkBox.Enabled = _comboBox.Enabled = !value;
            }
        }

        /// <summary>
        /// The check box is usable only when the object is visible and the selected value is
        /// exactly "w".
        /// </summary>
        private bool sm_canExpecting()
        {
            if (!sm_perspectiveData.sm_objektsData.sm_getVisiblity(sm_baseData.ToString()))
            {
                return false;
            }

            return _comboBox.SelectedValue != null && _comboBox.SelectedValue.GetType() != typeof(DataRowView) && _comboBox.SelectedValue.ToString() == "w";
        }

        /// <summary>
        /// Unchecking a disabled box raises CheckedChanged, which then stores false unless
        /// _CurrentAddValue or read-only mode suppresses it.
        /// </summary>
        private void sm_checkCheckBox()
        {
            _checkBox.Enabled = sm_canExpecting();
            if (!_checkBox.Enabled)
            {
                _checkBox.Checked = false;
            }
        }

        private void EventHandler_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_CurrentAddValue)
            {
                return;
            }

            if (sm_readOnly)
            {
                return;
            }

            // Stores Checked && Enabled, so a disabled box always writes false.
            sm_onContentChanged(sm_propertyWindowDataExpecting, _checkBox.Checked && _checkBox.Enabled);
        }

        public override void sm_raiseContentNeeded()
        {
            // The designer gets no data loading.
            if (!sm_isDesigneMode)
            {
                sm_loadComponents();
            }
        }

        /// <summary>
        /// Rebuilds the list from the defined gender. With "" it holds rows l, m and w. With "m" it
        /// holds only m, and with "w" only w. Any other value leaves the list empty.
        /// </summary>
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            _CurrentAddValue = true;

            // The table is created once through the helper. Later calls reuse it and only drop its
            // rows, so the binding keeps the same object.
            if (_DatenSource == null)
            {
                _DatenSource = EveryDayFunctions.getDataTableForComboBox("gender", false);
            }
            else
            {
                _DatenSource.Rows.Clear();
                _DatenSource.Clear();
                _DatenSource.AcceptChanges();
            }

            string definedGender = sm_perspectiveData.sm_objektsData.SM_GetDefinedGenderByBase(sm_baseData.ToString());
            if (definedGender == string.Empty)
            {
                // Row values are added as (value, display). The grid fill reads index 1 as the
                // display text.
                _DatenSource.Rows.Add("l", sm_language.SM_GetText(_DatenSource.TableName + ".l"));
            }

            if (definedGender == string.Empty || definedGender == "m")
            { 
                _DatenSource.Rows.Add("m", sm_language.SM_GetText(_DatenSource.TableName + ".m"));
            }

            if (definedGender == string.Empty || definedGender == "w")
            {
                _DatenSource.Rows.Add("w", sm_language.SM_GetText(_DatenSource.TableName + ".w"));
            }
            

            // Display and value members are set only before the first binding, which must exist
            // before DataSource is assigned.
            if (_comboBox.DataSource == null)
            {
                _comboBox.DisplayMember = "display";
                _comboBox.ValueMember = "value";
            }
            _comboBox.DataSource = _DatenSource;

            // A non-empty stored value wins. Otherwise the defined gender is selected, which is ""
            // for an unrestricted object.
            if (value != null && value.sm_value != null && !string.IsNullOrEmpty(value.sm_value.ToString()))
            {
                _comboBox.SelectedValue = value.sm_value.ToString();
            }
            else
            {
                _comboBox.SelectedValue = definedGender;
            }

            _CurrentAddValue = false;
        }

        /// <summary>
        /// Without a valid GUID as base data, the whole control is disabled and nothing loads.
        /// </summary>
        public override void sm_loadComponents()
        {
            if (!EveryDayFunctions.isValidGuid(sm_baseData))
            {
                Enabled = false;
                return;
            }

            base.sm_loadComponents();

            
            sm_addCoreEvent();

            _checkBox.translationNameSpace = sm_propertyWindowGroupData.sm_elementType.ToString();

            // The enabled state must be set first, because sm_checkExpecting returns early for a
            // disabled box.
            sm_checkCheckBox();
            sm_checkExpecting();

            _CurrentAddValue = false;
        }

        /// <summary>
        /// Forms the plugin name "propertywindowcontrol_+gendercombobox".
        /// </summary>
        public string sm_propName { get { return "gendercombobox"; } }

        public Version minimumCoreVersion
        {
            get
            {
                return new Version(2, 0, 0, 1465);
            }
        }

        string CALDARIX.Interfaces.IPlugin.name
        {
            get { return "propertywindowcontrol_+" + sm_propName; }
        }

        /// <summary>
        /// Adds only missing columns: a read-only text column, 70 wide, named after the property,
        /// and an editable "bearing" check-box column. Returns quietly for a null or disposing
        /// grid.
        /// </summary>
        public override void sm_createColumnInDataGridView(SM_DataGridView dgv)
        {
            if (dgv == null || dgv.IsDisposed || dgv.Disposing)
            {
                return;
            }

            if (!dgv.Columns.Contains(sm_propertyWindowData.sm_name))
            {
                SM_DataGridViewTextBoxColumn col = new SM_DataGridViewTextBoxColumn();
                col.translationKey = sm_propertyWindowData.translationKey;
                col.translationNameSpace = sm_propertyWindowData.translationNameSpace;
                col.Name = sm_propertyWindowData.sm_name;
                col.ReadOnly = true;
                col.Width = 70;

                dgv.Invoke(new MethodInvoker(() =>
                {
                    dgv.Columns.Add(col);
                }));

                col = null;
            }
            if (!dgv.Columns.Contains(_BEARING_COLUMN))
            {
                SM_DataGridViewCheckBoxColumn colz = new SM_DataGridViewCheckBoxColumn();
                colz.translationKey = _BEARING_COLUMN;
                colz.translationNameSpace = sm_propertyWindowData.translationNameSpace;
                colz.Name = colz.translationKey;
                colz.Width = 70;

                if (dgv.InvokeRequired)
                {
                    dgv.Invoke(new MethodInvoker(() =>
                    {
                        dgv.Columns.Add(colz);
                    }));
                }
                else
                {
                    dgv.Columns.Add(colz);
                }

                colz = null;
            }
        }

        /// <summary>
        /// Loads the control on the UI thread if it has never loaded, so the combo box has rows and
        /// a selection before they are copied.
        /// </summary>
        public override void sm_fillToDataGridView(SM_DataGridView dgv, int row)
        {
            if (!sm_allowFillToDataGridView(dgv))
            {
                return;
            }

            if (_DatenSource == null)
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        sm_loadComponents();
                    }));
                }
                else
                {
                    sm_loadComponents();
                }
            }

            if (base.sm_allowFillToDataGridView(dgv))
            {
                dgv.Invoke(new MethodInvoker(() =>
                {
                    // Writes the display text (column 1) of the selected row. Without a selection,
                    // the cell is made read-only and its selection colours are set to the row
                    // background.
                    if (_comboBox.SelectedItem is DataRowView)
                    {
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Value = (_comboBox.SelectedItem as DataRowView)[1].ToString();
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
                    }
                    else
                    {
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionForeColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionBackColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
                    }

                    // Tag marks this instance as the owner of the cell for the CellValueChanged
                    // handler. Removing the handler before adding it keeps one subscription per
                    // grid, even when many rows are filled.
                    if (_checkBox.Enabled)
                    {
                        dgv.Rows[row].Cells[_BEARING_COLUMN].Value = _checkBox.Checked;
                        dgv.Rows[row].Cells[_BEARING_COLUMN].Tag = this;

                        dgv.CellValueChanged -= EventHandler_DataGridView_CellValueChanged;
                        dgv.CellValueChanged += EventHandler_DataGridView_CellValueChanged;
                    }
                    else
                    {
                        // A disabled bearing cell is made read-only, and its selection colours are
                        // set to the row background.
                        dgv.Rows[row].Cells[_BEARING_COLUMN].ReadOnly = true;
                        dgv.Rows[row].Cells[_BEARING_COLUMN].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
                        dgv.Rows[row].Cells[_BEARING_COLUMN].Style.SelectionForeColor = dgv.Rows[row].Cells[_BEARING_COLUMN].Style.BackColor;
                        dgv.Rows[row].Cells[_BEARING_COLUMN].Style.SelectionBackColor = dgv.Rows[row].Cells[_BEARING_COLUMN].Style.BackColor;
                    }
                }));
            }
        }

        /// <summary>
        /// Only detaches the handler. The columns themselves stay in the grid.
        /// </summary>
        public override void sm_removeColumnFromDataGridView(SM_DataGridView dgv)
        {
            if (dgv == null || dgv.IsDisposed || dgv.Disposing)
            {
                return;
            }

            dgv.CellValueChanged -= EventHandler_DataGridView_CellValueChanged;
        }

        /// <summary>
        /// Skips indices outside the grid, read-only cells, cells not tagged with this instance,
        /// and values that are not bool.
        /// </summary>
        private void EventHandler_DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!(sender is SM_DataGridView))
            {
                return;
            }

            if (e.RowIndex < 0 || (sender as SM_DataGridView).Rows.Count <= e.RowIndex)
            {
                return;
            }

            if (e.ColumnIndex > -1 && (sender as SM_DataGridView).Columns.Count <= e.ColumnIndex)
            {
                return;
            }

            if ((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
            {
                return;
            }

            if ((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != this)
            {
                return;
            }

            if ((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null && (sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value is bool)
            {
                // Setting Checked raises CheckedChanged, which stores the value. The cell is then
                // overwritten with the state re-read from storage, so it shows what was actually
                // saved.
                _checkBox.Checked = (bool)(sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                (sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = sm_checkExpecting();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup. The combo box is a read-only drop-down list, the check box sits below
        /// it, and both change events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _comboBox = new ComboBoxCALDARIX2(components);
            _checkBox = new CheckBoxCALDARIX(components);
            _PanelControlBase3.SuspendLayout();
            _PanelLabels2.SuspendLayout();
            SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            _PanelControlBase3.Controls.Add(_checkBox);
            _PanelControlBase3.Controls.Add(_comboBox);
            _PanelControlBase3.Size = new System.Drawing.Size(170, 42);
            // 
            // SM_LabelDescription
            // 
            SM_LabelDescription.Size = new System.Drawing.Size(112, 42);
            // 
            // _PanelLabels2
            // 
            _PanelLabels2.Size = new System.Drawing.Size(112, 42);
            // 
            // _comboBox
            // 
            _comboBox.Dock = DockStyle.Top;
            _comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboBox.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            _comboBox.FormattingEnabled = true;
            _comboBox.Location = new System.Drawing.Point(0, 0);
            _comboBox.Margin = new Padding(0);
            _comboBox.Name = "_comboBox";
            _comboBox.ReadOnly = true;
            _comboBox.Size = new System.Drawing.Size(170, 21);
            _comboBox.TabIndex = 0;
            _comboBox.SelectedIndexChanged += EventHandler_ComboBox_SelectedIndexChanged;
            // 
            // _checkBox
            // 
            _checkBox.BackgroundStyle.Class = "TextBoxBorder";
            _checkBox.BackgroundStyle.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
            _checkBox.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            _checkBox.Location = new System.Drawing.Point(-5, 26);
            _checkBox.Name = "_checkBox";
            _checkBox.Size = new System.Drawing.Size(167, 15);
            _checkBox.TabIndex = 1;
            _checkBox.Text = _BEARING_COLUMN;
            _checkBox.translationKey = _BEARING_COLUMN;
            _checkBox.CheckedChanged += EventHandler_CheckBox_CheckedChanged;
            // 
            // SM_PropertyWindowSexComboBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "SM_PropertyWindowSexComboBox";
            Size = new System.Drawing.Size(282, 44);
            sm_showable = false;
            _PanelControlBase3.ResumeLayout(false);
            _PanelLabels2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Bound to _comboBox and reused across loads. It is null until the first sm_setValue.
        /// </summary>
        private DataTable _DatenSource;
        /// <summary>
        /// Set once the object-data events are attached, and never cleared.
        /// </summary>
        private bool _addEvents;
        private System.ComponentModel.IContainer components;
        private CheckBoxCALDARIX _checkBox;
        private ComboBoxCALDARIX2 _comboBox;
    }
}
