/*
 * Adds a role picker to a text-box row that belongs to an object on the map. sm_loadComponents
 * collects the role drawing models of this row's element type, sorted by sm_order, and looks up
 * the object named by the base data; without that object the picker button is hidden. Clicking the
 * button opens a roles popup filled with the other usable roles. Accepting applies the chosen role
 * to the object and updates the text if it still showed the old role. The popup's activation
 * switches the button style between Setting and Save, and its closing time blocks clicks for 0.2
 * seconds. In grid mode the object's small icon goes into an extra image column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Popup = SocialMap.SocialMapPerspective2.Controls.Popups;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    /// <summary>
    /// PropertyrWindow-Control for the Objeckt. This is a ObjectPropertyWindow- and Object_PropertyMaskControl 
    /// </summary>
    public partial class SM_PropertyWindowRoleBox : SM_PropertyWindowTextBox, Interfaces.IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
    {
        /// <summary>
        /// Constant imagecolumn-name
        /// </summary>
        private const string IMAGE_COLUMN = "image";

        /// <summary>
        /// On the PopUp all objects with element-type
        /// </summary>
        private Popup.SM_PropertyWindowRolesPopUp _RolesPopUp = null;

        /// <summary>
        /// all roles
        /// </summary>
        List<Models.SM_ObjektDrawingModel> _roles = null;

        /// <summary>
        /// After a PopUp is closed, the code is checking whether the lat tick has been longer ago time
        /// </summary>
        private long _JustHidePopup = 0;

        /// <summary>
        /// the object to fit the role
        /// </summary>
        Controls.Maincontrols.SM_Objekte _objekt = null;

        /// <summary>
        /// Set by the first sm_fillToDataGridView and not reset here, so later calls skip both the
        /// icon and the base filling.
        /// </summary>
        private bool _stillFilled = false;

        #region [.Construct.]

        /// <summary>
        /// StandardType-Constructor
        /// </summary>
        public SM_PropertyWindowRoleBox()
        {

        }

        /// <summary>
        /// initing elements
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            InitializeComponent();
        }

        /// <remarks/>
        ~SM_PropertyWindowRoleBox()
        {
            Dispose(false);
        }

        /// <remarks/>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// filling the comboboxes, setting the bindings
        /// </summary>
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            // FindAll returns a new list, so sorting it leaves the perspective's own list
            // unchanged; ascending sm_order sets the popup's order.
            _roles = sm_perspectiveData.sm_objektDrawingDatas.FindAll(role => role.sm_elementType == this.sm_elementType);
            _roles.Sort((x1, x2) => { return x1.sm_order.CompareTo(x2.sm_order); });
            if (sm_baseData != null)
            {
                 // _objekt is replaced only when base data is present; a failed lookup hides the
                 // button and lets the text box fill the row.
                 _objekt = sm_perspectiveData.sm_objektsData.sm_getAsObjekt(sm_baseData.ToString());
                if (_objekt == null)
                {
                    _RoundButtonOpen.Visible = false;
                    _textBox.Dock = DockStyle.Fill;
                }
            }
        }

        public override void sm_raiseContentNeeded()
        {
            // The value is fetched and shown first, then the roles and the object are reloaded.
            sm_setValue(Name, sm_onContentNeeded(this, sm_propertyWindowData));
            sm_loadComponents();
        }

        /// <summary>
        /// true if its readonly
        /// </summary>
        public override bool sm_readOnly
        {
            get
            {
                return base.sm_readOnly;
            }
            set
            {
                base.sm_readOnly = value;
                // The picker can be used only while the row is editable.
                _RoundButtonOpen.Enabled = !value;
            }
        }

        /// <summary>
        /// the user chooses a role
        /// </summary>
        private void EventHandler_RoundButtonOpen_Click(object sender, EventArgs e)
        {
            // Without a window the popup has nowhere to show, so the button disables itself.
            if (sm_window == null)
            {
                _RoundButtonOpen.Enabled = false;
                return;
            }
            // 2 * (10000 * 100) ticks is 0.2 seconds, so a click within 0.2 s of the popup closing
            // is ignored. While the popup is active the field holds -1 and never blocks a click.
            if (_JustHidePopup >= DateTime.Now.Ticks - 2 * (10000 * 100))
            {
                return;
            }
            // Only the Setting style opens the popup; while the popup is open the style is Save
            // and clicks do nothing.
            if (_RoundButtonOpen.buttonStyle == CALDARIX.Controls.Forms.RoundButtonStyles.Setting)
            {
                // A new popup is built when none exists or the old one is disposed; handlers are
                // attached only to a new popup, so each one gets them once.
                if (_RolesPopUp == null || _RolesPopUp.IsDisposed || _RolesPopUp.Disposing)
                {
                    _RolesPopUp = new Popup.SM_PropertyWindowRolesPopUp();
                    _RolesPopUp.sm_window = sm_window;
                    _RolesPopUp.sm_parentControl = this;
                    _RolesPopUp.sm_activedChanged += EventHandler_RelationAddPopUp_ActivedChanged;
                    _RolesPopUp.sm_accepting += EventHandler_RelationAddWindow_Accepting;
                    _RolesPopUp.Show();
                }
                // Filling runs after the first Show, because sm_fillRoleComboBox requires a
                // visible popup.
                sm_fillRoleComboBox();
                _RoundButtonOpen.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Save;
                _RolesPopUp.BringToFront();
                _RolesPopUp.Show();
            }
        }

        /// <summary>
        /// filling comboBoxRoles with actual role
        /// </summary>
        private void sm_fillRoleComboBox()
        {
            Console.WriteLine("sm_fillRoleComboBox");
            // Returns without changes unless the popup exists, is visible and an object is loaded.
            if (_RolesPopUp == null || _RolesPopUp.Visible == false || _objekt == null)
            {
                return;
            }
            // Without an object there is no current role, so the list is left as it is.
            _RolesPopUp.sm_currentRoleText = _objekt.sm_objectDrawingData.sm_text;
            // The list and its text are cleared before refilling, so repeated opens do not
            // duplicate entries.
            _RolesPopUp.sm_comboBoxRoles.Items.Clear();
            _RolesPopUp.sm_comboBoxRoles.Text = String.Empty;
            for (int i = 0; i < _roles.Count; i++)
            {
                // Excluded: the object's current role, compared by reference, and roles whose
                // gender is "l" or empty.
                if (_objekt.sm_objectDrawingData != _roles[i] && _roles[i].sm_gender != "l" && _roles[i].sm_gender != String.Empty)
                {
                    // Each entry carries the role text, its guid, an icon one pixel shorter than
                    // the item height, and the role model itself.
                    _RolesPopUp.sm_comboBoxRoles.Items.Add(new CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX(_roles[i].sm_text, _roles[i].sm_guid, CALDARIX.Functions.GraphicFunctions.getIcon(_roles[i].sm_image, _RolesPopUp.sm_comboBoxRoles.ItemHeight - 1), _roles[i]));
                }
            }
        }

        /// <summary>
        /// rolePopUp was closed, changing button-style
        /// </summary>
        private void EventHandler_RelationAddPopUp_ActivedChanged(Core.Controls.Popups.SM_PopUpDraft sender, EventArgs e)
        {
            // Active: Save style and -1, so the click delay is off. Inactive: Setting style and
            // the current time, so clicks in the next 0.2 s are ignored.
            if (_RolesPopUp.sm_isActive)
            {
                _RoundButtonOpen.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Save;
                _JustHidePopup = -1;
            }
            else
            {
                _RoundButtonOpen.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Setting;
                _JustHidePopup = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// if the user accept the rolwwindow
        /// </summary>
        private void EventHandler_RelationAddWindow_Accepting(Core.Controls.Popups.SM_PopUpDraft sender, EventArgs e)
        {
            // Nothing happens without a selected role or a loaded object.
            if (_RolesPopUp.sm_selectedObjectDrawingData == null)
            {
                return;
            }
            if (_objekt == null)
            {
                return;
            }
            // The old role text is read before the object is changed, so it can be compared
            // afterwards.
            string _oldRole = _objekt.sm_objectDrawingData.sm_text;
            sm_perspectiveData.sm_objektsData.sm_setObjectsDrawingData(_objekt, _RolesPopUp.sm_selectedObjectDrawingData);
            // The text is replaced only if it still equals the old role, so text the user typed is
            // kept.
            if (_textBox.Text == _oldRole)
            {
                _textBox.Text = _RolesPopUp.sm_selectedObjectDrawingData.sm_text;
            }
            // Reuses the activation handler to set the button style and the click delay from the
            // popup's current state.
            EventHandler_RelationAddPopUp_ActivedChanged(sender, e);
        }


        #region [.interface.]
        #region [.interface: IPropertyWindow.]

        /// <summary>
        /// name of the propertywindow-value
        /// </summary>
        string SocialMap.SocialMapPerspective2.Interfaces.IPropertyWindowLoader.sm_propName
        {
            get { return "rolebox"; }
        }

        #endregion
        #region [.interface: IPlugin.]
        /// <see cref="IPlugin"/>
        public override Version minimumCoreVersion
        {
            get { return new Version("2.0.0.1465"); }
        }
        /// <see cref="IPlugin"/>
        public override string name
        {
            get { return "propertywindowcontrol_+" + ((SocialMap.SocialMapPerspective2.Interfaces.IPropertyWindowLoader)this).sm_propName; }
        }

        /// <summary>
        /// creating the dataGridViewColumn
        /// </summary>
        public override void sm_createColumnInDataGridView(Core.Controls.Subcontrols.SM_DataGridView dgv)
        {
            // A missing or disposing grid is ignored, and the base columns are not created either.
            if (dgv == null || dgv.Disposing || dgv.IsDisposed)
            {
                return;
            }
            // The column is added only once per grid, found by its name "image"; it is read-only,
            // zoomed and 45 pixels wide.
            if (!dgv.Columns.Contains(IMAGE_COLUMN))
            {
                Core.Controls.Subcontrols.SM_DataGridViewImageColumn _DataGridViewColumn = new Core.Controls.Subcontrols.SM_DataGridViewImageColumn();
                _DataGridViewColumn.translationKey = IMAGE_COLUMN;
                _DataGridViewColumn.translationNameSpace = sm_propertyWindowData.translationNameSpace;
                _DataGridViewColumn.Name = _DataGridViewColumn.translationKey;
                _DataGridViewColumn.ReadOnly = true;
                _DataGridViewColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
                _DataGridViewColumn.Width = 45;
                // Columns are added on the grid's thread, through Invoke when the call comes from
                // another thread.
                if (dgv.InvokeRequired)
                {
                    dgv.Invoke((MethodInvoker)delegate
                    {
                        dgv.Columns.Add(_DataGridViewColumn);
                    });
                }
                else
                {
                    dgv.Columns.Add(_DataGridViewColumn);
                }
            }
            // The base then adds its own columns after the image column.
            base.sm_createColumnInDataGridView(dgv);
        }

        public override void sm_fillToDataGridView(Core.Controls.Subcontrols.SM_DataGridView dgv, int row)
        {
            // Grid filling can come before any load, so the object is looked up here when missing.
            if (_objekt == null)
            {
                sm_loadComponents();
            }
            if (_stillFilled)
                return;
            _stillFilled = true;
            if (_objekt != null)
            {
                MethodInvoker _delegate_Setter = delegate
                {
                    // The row must already exist and the image column must have been created by
                    // sm_createColumnInDataGridView, or the indexer throws.
                    // a copy: the data collector disposes the images of its cells when it clears them
                    dgv.Rows[row].Cells[IMAGE_COLUMN].Value = new System.Drawing.Bitmap(_objekt.sm_iconSmall);
                    dgv.Rows[row].Cells[IMAGE_COLUMN].ReadOnly = true;
                };
                // Cell writes also go through the grid's thread.
                if (dgv.InvokeRequired)
                {
                    dgv.Invoke(_delegate_Setter);
                }
                else {
                    _delegate_Setter();
                }
            }
            // Base filling runs whether or not an object was found.
            base.sm_fillToDataGridView(dgv, row);
        }
        #endregion
        #endregion
    }
}
