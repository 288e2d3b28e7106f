using System;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    /// <summary>
    /// Property window control showing the index state as a checkbox.
    /// </summary>
    public class SM_PropertyWindowIndexCheckBox : 
        SM_PropertyWindowControlDraftb,
        IPropertyWindowLoader,
        IPlugin,
        IDisposable
    {
        private System.ComponentModel.IContainer components;
        private CheckBoxCALDARIX _checkBox;

        /// <summary>
        /// Creates and lays out the components.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _checkBox = new CheckBoxCALDARIX(components);
            _PanelControlBase3.SuspendLayout();
            _PanelLabels2.SuspendLayout();
            SuspendLayout();

            _PanelControlBase3.Controls.Add(_checkBox);
            _PanelControlBase3.Size = new System.Drawing.Size(87, 20);

            SM_LabelDescription.describableControl = _checkBox;
            SM_LabelDescription.Size = new System.Drawing.Size(57, 20);
            SM_LabelDescription.Text = "index";

            _PanelLabels2.Size = new System.Drawing.Size(57, 20);

            _checkBox.BackgroundStyle.Class = "TextBoxBorder";
            _checkBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            _checkBox.Location = new System.Drawing.Point(-5, 0);
            _checkBox.Margin = new Padding(0);
            _checkBox.Name = "_checkBox";
            _checkBox.Size = new System.Drawing.Size(30, 14);
            _checkBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            _checkBox.TabIndex = 0;
            _checkBox.TextVisible = false;
            _checkBox.useTranslation = false;
            _checkBox.CheckedChanged += new EventHandler(EventHandler_checkBox_CheckedChanged);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "SM_PropertyWindowIndexCheckBox";
            Size = new System.Drawing.Size(144, 22);
            sm_showable = false;
            sm_text = "index";

            _PanelControlBase3.ResumeLayout(false);
            _PanelLabels2.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            // sm_init runs base.sm_init before InitializeComponent, so the base panels
            // _PanelControlBase3 and _PanelLabels2 already exist when the checkbox is added to
            // them.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the ValueContaining controls with its Values.
        /// </summary>
        public override void sm_raiseContentNeeded()
        {
            // In design mode no data is requested and the checkbox keeps its current state.
            if(sm_isDesigneMode == false) //ru: Если не режим дизайна.
            { //ru: То...
                sm_setValue(Name, sm_onContentNeeded(this, sm_propertyWindowData));
            } //ru: Конец - Если не режим дизайна.
        }

        /// <summary>
        /// Loads content of components visual raising corresponding events.
        /// </summary>
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();

            // The object-content subscription is only made when sm_baseData has a non-empty string
            // form, because the handler matches events by comparing that string with the sender's
            // guid.
            if(sm_baseData != null && string.IsNullOrEmpty(sm_baseData.ToString()) == false)
            {
                // Removing before adding keeps exactly one subscription when sm_loadComponents
                // runs more than once.
                sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= EventHandler_SM_Data_objektContentChanged;
                sm_perspectiveData.sm_objektsData.sm_objektContentChanged += EventHandler_SM_Data_objektContentChanged;
            }
        }

        /// <summary>
        /// Waits until the content in a result of an other object changes.
        /// </summary>
        /// <param name="sender">The changed object.</param>
        /// <param name="e">Event data.</param>
        private void EventHandler_SM_Data_objektContentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e)
        {
            // Only changes to the object this control shows are applied. Every other object's
            // change event is ignored here.
            if (sm_baseData.ToString() != sender.sm_guid) return;

            // The same property matches either by reference or by guid, so an equal copy of the
            // property-window data still updates the box.
            if(e.sm_propertyWindowData == sm_propertyWindowData ||
                e.sm_propertyWindowData.sm_guid == sm_propertyWindowData.sm_guid)
            {
                sm_setValue(e.sm_newValue.sm_value);
            }
        }

        /// <summary>
        /// Returns the PropertyWindow values in the table representation (with PropertyWindow).
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The table text is empty unless an index exists and the value is true. For example,
            // with value "True" it yields "index: " followed by the translated word "true"; for
            // false or no index it yields "".
            if(sm_containsIndex == true)
            {
                //ru: Значение свойства.
                var value = sm_onContentNeeded(this, sm_propertyWindowData);

                if(sm_isTrue(value))
                {
                    return string.Format("{0}: {1}", SM_LabelDescription.Text, sm_language.SM_GetText("true", "words"));
                }
            }

            // Empty is returned both for a false value and when no index exists, so the two cases
            // cannot be told apart from the string.
            return string.Empty;
        }

        /// <summary>
        /// Returns or sets a bool value indicating whether the content is only for reading.
        /// </summary>
        public override bool sm_readOnly
        {
            get { //ru: Геттер.
                return base.sm_readOnly;
            } //ru: Конец - Геттер.
            set { //ru: Сеттер.
                base.sm_readOnly = value;
                // Enabled here can be overwritten by the next sm_setValue, which sets Enabled
                // itself from the index state.
                _checkBox.Enabled = !value;

                if(value == true) //ru: Если значение true.
                { //ru: То...
                    _checkBox.BackColor = System.Drawing.SystemColors.ControlDark;
                } //ru: Конец - Если значение true.
                else //ru: Если значение НЕ true.
                { //ru: То...
                    // This reads _checkBox.Parent, so the setter must not be called with false
                    // before the checkbox has been added to its panel by InitializeComponent.
                    _checkBox.BackColor = _checkBox.Parent.BackColor;
                } //ru: Конец - Если значение НЕ true.
            } //ru: Конец - Сеттер.
        }

        /// <summary>
        /// Checks whether any variables are index.
        /// </summary>
        /// <returns>Returns the boolean value whether index exists or not.</returns>
        public bool sm_containsIndex
        {
            get { //ru: Геттер.
                return sm_perspectiveData.sm_objektsData.sm_containsIndex(sm_historyGuid);
            } //ru: Конец - Геттер.
        }
        /// <summary>
        /// Returns true/false of an object.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>Returns true/false of an object.</returns>
        public bool sm_isTrue(object value)
        {
            // Case is ignored only for "true". "1" must match exactly, so " 1" or "1.0" count as
            // false.
            return value != null && (value.ToString().ToLower() == "true" || value.ToString() == "1");
        }
        /// <summary>
        /// First call for setting the value.
        /// </summary>
        /// <param name="controlname">Calling control name.</param>
        /// <param name="value">Data to set.</param>
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            // A null access result leaves the checkbox unchanged rather than clearing it.
            if(value != null) //ru: Если значение не пустое.
            { //ru: То...
                sm_setValue(value.sm_value);
            } //ru: Конец - Если значение не пустое.
        }
        /// <summary>
        /// Sets the particular Value (with EventHandlers).
        /// </summary>
        /// <param name="checkState">Data to insert.</param>
        public void sm_setValue(object checkState)
        {
            // While this flag is set, the CheckedChanged handler fires from the programmatic
            // assignments below. It is cleared again at the end, so anything that throws in
            // between leaves it set.
            _CurrentAddValue = true;

            if(sm_containsIndex == true)
            {
                // With an index present, Enabled follows Checked, so a cleared box is also
                // disabled. sm_isTrue maps "True", "true" and "1" to checked and everything else,
                // including null, to unchecked.
                _checkBox.Enabled = _checkBox.Checked = sm_isTrue(checkState);
            }else{
                // Without an index the box is forced to unchecked and enabled, whatever checkState
                // holds.
                _checkBox.Checked = false;
                _checkBox.Enabled = true;
            }

            _CurrentAddValue = false;
        }

        /// <summary>
        /// Returns the property name of the control.
        /// </summary>
        public string sm_propName
        {
            get { //ru: Геттер.
                return "indexcheckbox";
            } //ru: Конец - Геттер.
        }

        /// <summary>
        /// Returns the minimum core version.
        /// </summary>
        public System.Version minimumCoreVersion
        {
            get { //ru: Геттер.
                // Plugin loaders compare this against the core version. The control requires core
                // 2.0.0.1465 or newer.
                return new System.Version(2,0,0,1465);
            } //ru: Конец - Геттер.
        }

        /// <summary>
        /// Returns the control name.
        /// </summary>
        public string name
        {
            get { //ru: Геттер.
                return "propertywindowcontrol_indexcheckbox";
            } //ru: Конец - Геттер.
        }

        /// <summary>
        /// Create needed columns in a SM_Datagridview
        /// </summary>
        /// <param name="dgv">In this SM_Datagridview</param>
        public override void sm_createColumnInDataGridView(SM_DataGridView dgv)
        {
            if(dgv == null || dgv.Disposing == true || dgv.IsDisposed == true) //ru: Если таблица ничего не содержит или помечена на удаленние.
            { //ru: То...
                return;
            } //ru: Конец - Если таблица ничего не содержит или помечена на удаленние.

            // Columns are keyed by the property name, so a second call for the same grid adds
            // nothing.
            if(dgv.Columns.Contains(sm_propertyWindowData.sm_name) == true) //ru: Если столбец уже существует.
            { //ru: То...
                return;
            } //ru: Конец - Если столбец уже существует.

            SM_DataGridViewCheckBoxColumn col = new SM_DataGridViewCheckBoxColumn();

            col.translationKey = sm_propertyWindowData.translationKey;
            col.translationNameSpace = sm_propertyWindowData.translationNameSpace;
            col.Name = sm_propertyWindowData.sm_name;
            col.ReadOnly = true;
            col.Width = 25;
            col.Resizable = DataGridViewTriState.False;
            col.DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // The column is always added through Invoke, so dgv must already have a window handle
            // when this runs.
            dgv.Invoke(new MethodInvoker(delegate
            {
                dgv.Columns.Add(col);
            }));
        }

        /// <summary>
        /// Fills the datagridview cells with data
        /// </summary>
        /// <param name="dgv">In this datagridview</param>
        /// <param name="row">To this row index</param>
        public override void sm_fillToDataGridView(SM_DataGridView dgv, int row)
        {
            if(sm_allowFillToDataGridView(dgv) == true) //ru: Если разрешено заполнять datagridview.
            { //ru: То...
                // Content is fetched on this control's UI thread, because sm_setValue touches
                // _checkBox.
                if (InvokeRequired == true)
                {
                    Invoke(new MethodInvoker(delegate
                    {
                        sm_raiseContentNeeded();
                    }));
                }else{
                    sm_raiseContentNeeded();
                }

                MethodInvoker mi_fillValue = new MethodInvoker(delegate
                {
                    // The cell copies _checkBox.Checked after sm_raiseContentNeeded has refreshed
                    // it. The cell is then made read-only with the row's colours, and its Tag is
                    // set to this control so the CellValueChanged handler can recognise its own
                    // cells.
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Value = _checkBox.Checked;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionForeColor = dgv.Rows[row].DefaultCellStyle.SelectionForeColor;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionBackColor = dgv.Rows[row].DefaultCellStyle.SelectionBackColor;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.WrapMode = DataGridViewTriState.True;
                    dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Tag = this;
                });

                if(dgv.InvokeRequired == true)
                {
                    dgv.Invoke(mi_fillValue);
                }else{
                    mi_fillValue();
                }

                // Removing before adding keeps a single CellValueChanged subscription per grid,
                // even though this runs once for every filled row.
                dgv.CellValueChanged -= EventHandler_DataGridView_CellValueChanged;
                dgv.CellValueChanged += EventHandler_DataGridView_CellValueChanged;
            }else{
                // Cells that no other control has claimed through Tag are made read-only. Their
                // selection colours are set equal to the back colour, so selecting them shows no
                // highlight.
                if(dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Tag == null) //ru: Если нет контрола в ячейке.
                { //ru: То...
                    dgv.Invoke(new MethodInvoker(delegate
                    {
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionForeColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
                        dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionBackColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
                    }));
                } //ru: Конец - Если нет контрола в ячейке.
            }
        }

        /// <summary>
        /// Remove column(s) in a SM_DataGridView
        /// </summary>
        /// <param name="dgv">In this SM_DataGridView</param>
        public override void sm_removeColumnFromDataGridView(SM_DataGridView dgv)
        {
            if(dgv != null && dgv.IsDisposed == false && dgv.Disposing == false) //ru: Если таблица существует и не удаляется.
            { //ru: То...
                dgv.CellValueChanged -= EventHandler_DataGridView_CellValueChanged;
            } //ru: Конец - Если таблица существует и не удаляется.
        }

        /// <summary>
        /// CellValueChanged for the datagridview
        /// </summary>
        /// <param name="sender">Current SM_DataGridView</param>
        /// <param name="e">event data</param>
        private void EventHandler_DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if((sender is SM_DataGridView) == false) //ru: Если создатель не таблица.
            { //ru: То...
                return;
            } //ru: Конец - Если создатель не таблица.

            // A negative row index is the header row. These index checks keep the cell access
            // below from going out of range.
            if(e.RowIndex < 0 || (sender as SM_DataGridView).Rows.Count <= e.RowIndex) //ru: Если нет в таблице достаточно строк (или строка хедер).
            { //ru: То...
                return;
            } //ru: Конец - Если нет в таблице достаточно строк (или строка хедер).

            //ru: Не обращаемся к элементам, которые не существуют в datagridview.
            if(e.ColumnIndex < 0 || (sender as SM_DataGridView).Columns.Count <= e.ColumnIndex)
            {
                return;
            }

            //ru: Если контрол отличается от текущего объекта графического компонента.
            if((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != this)
            {
                return;
            }

            // Only a bool cell value is copied back. Null or other types leave the checkbox
            // unchanged.
            if((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value is bool) //ru: Если значение ячейки bool.
            { //ru: То...
                _checkBox.Checked = (bool)(sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            } //ru: Конец - Если значение ячейки bool.
        }

        /// <summary>
        /// ValueChanged event.
        /// </summary>
        /// <param name="sender">The checkbox.</param>
        /// <param name="e">Event data.</param>
        private void EventHandler_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Every change of Checked is reported, including changes made by sm_setValue and by
            // the grid handler.
            sm_onContentChanged(sm_propertyWindowData, _checkBox.Checked);
        }

        /// <summary>
        /// The dispose method.
        /// </summary>
        /// <param name="disposing">Disposing mode.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (sm_perspectiveData != null)
                {
                    // The handler is detached from the shared objects data, so that this control
                    // is no longer referenced from it and receives no updates after disposal.
                    sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= EventHandler_SM_Data_objektContentChanged;
                }

                if (_checkBox != null)
                {
                    _checkBox.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases the control.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            // Suppressing finalization keeps the finalizer from running Dispose a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~SM_PropertyWindowIndexCheckBox()
        {
            // The finalizer calls Dispose(false), so the managed cleanup above does not run during
            // finalization.
            Dispose(false);
        }
    }
}
