/*
 * Shows a popup with the current role in a bold, read-only text box and a sorted, list-only combo
 * box for picking a new role. Nothing here fills the combo box, so its items come from outside
 * through the public field. Callers set sm_currentRoleText and read sm_selectedObjectDrawingData
 * for the choice. OK stays disabled until a role is selected, and losing focus runs the cancel
 * path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Controls.Popups;
using CALDARIX.Controls.Forms;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Controls.DotNetBar;

namespace SocialMap.SocialMapPerspective2.Controls.Popups
{
    public class SM_PropertyWindowRolesPopUp : SM_PopUpDraft
    {
        private IContainer components;
        public ComboBoxCALDARIX2 sm_comboBoxRoles;
        private LabelCALDARIX sM_Label1;
        private TextBoxCALDARIX _LabelCurrentRole;
        private LabelCALDARIX sM_Label2;

        public SM_PropertyWindowRolesPopUp()
        {
            this.sm_addLanguageFile("SocialMap.Core.Controls.Subcontrols.SM_PropertyWindowRolesPopUp.lang.xml");

            InitializeComponent();

            // Builds a bold font from the designer font, so it must run after InitializeComponent
            // creates the text box.
            _LabelCurrentRole.Font = new Font(_LabelCurrentRole.Font, FontStyle.Bold);

            // Clicking away from the popup is treated the same as pressing Cancel.
            this.Deactivate += new EventHandler(EventHandler_Deactivate);
        }

        #region Public Methods

        public SM_ObjektDrawingModel sm_selectedObjectDrawingData
        {
            get
            {
                // A null selection, or an item that is not a ComboBoxItemCALDARIX or whose Source
                // is not an SM_ObjektDrawingModel, yields null.
                if (sm_comboBoxRoles.SelectedItem is ComboBoxItemCALDARIX)
                {
                    if ((sm_comboBoxRoles.SelectedItem as ComboBoxItemCALDARIX).Source != null && (sm_comboBoxRoles.SelectedItem as ComboBoxItemCALDARIX).Source is SM_ObjektDrawingModel)
                    {
                        return (sm_comboBoxRoles.SelectedItem as ComboBoxItemCALDARIX).Source as SM_ObjektDrawingModel;
                    }
                }
                return null;
            }
        }
        public string sm_currentRoleText
        {
            get
            {
                return _LabelCurrentRole.Text;
            }
            set
            {
                _LabelCurrentRole.Text = value;
            }
        }

        #endregion


        #region Event Handlers

        private void EventHandler_comboBoxRelationtypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, which disables OK.
            _buttonOk.Enabled = (sm_comboBoxRoles.SelectedIndex >= 0 ? true : false);
        }

        private void EventHandler_Deactivate(object sender, EventArgs e)
        {
            this.sm_onCancelButtonClick();
        }

        private void SM_PropertyWindowRolesPopUp_Click(object sender, EventArgs e)
        {
        }

        #endregion


        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled here, in line with the selection rule in the SelectedIndexChanged
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.sm_comboBoxRoles = new ComboBoxCALDARIX2(this.components);
            this.sM_Label1 = new LabelCALDARIX(this.components);
            this._LabelCurrentRole = new TextBoxCALDARIX(this.components);
            this.sM_Label2 = new LabelCALDARIX(this.components);
            this.SuspendLayout();
            // 
            // _InformationPanel
            // 
            this._InformationPanel.MinimumSize = new Size(0, 0);
            this._InformationPanel.Size = new Size(289, 40);
            this._InformationPanel.translationNameSpace = "socialmap.propertywindowrolespopup";
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new Point(8, 114);
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new Point(123, 114);
            this._buttonOk.translationNameSpace = "socialmap.propertywindowrolespopup";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new Point(206, 114);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.propertywindowrolespopup";
            // 
            // sm_comboBoxRoles
            // 
            this.sm_comboBoxRoles.DropDownHeight = 50;
            this.sm_comboBoxRoles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sm_comboBoxRoles.FormattingEnabled = true;
            this.sm_comboBoxRoles.IntegralHeight = false;
            this.sm_comboBoxRoles.ItemHeight = 15;
            this.sm_comboBoxRoles.Location = new Point(122, 77);
            this.sm_comboBoxRoles.MaxDropDownItems = 3;
            this.sm_comboBoxRoles.Name = "sm_comboBoxRoles";
            this.sm_comboBoxRoles.ReadOnly = true;
            this.sm_comboBoxRoles.Size = new Size(156, 21);
            this.sm_comboBoxRoles.Sorted = true;
            this.sm_comboBoxRoles.TabIndex = 2;
            this.sm_comboBoxRoles.SelectedIndexChanged += new EventHandler(this.EventHandler_comboBoxRelationtypes_SelectedIndexChanged);
            // 
            // sM_Label1
            // 
            this.sM_Label1.AutoEllipsis = true;
            this.sM_Label1.Location = new Point(7, 51);
            this.sM_Label1.Name = "sM_Label1";
            this.sM_Label1.Size = new Size(109, 20);
            this.sM_Label1.TabIndex = 3;
            this.sM_Label1.Text = "currentrole";
            this.sM_Label1.TextAlign = ContentAlignment.MiddleLeft;
            this.sM_Label1.translationKey = "currentrole";
            this.sM_Label1.translationNameSpace = "socialmap.propertywindowrolespopup";
            // 
            // _LabelCurrentRole
            // 
            this._LabelCurrentRole.Location = new Point(122, 50);
            this._LabelCurrentRole.Name = "_LabelCurrentRole";
            this._LabelCurrentRole.ReadOnly = true;
            this._LabelCurrentRole.Size = new Size(155, 21);
            this._LabelCurrentRole.TabIndex = 0;
            // 
            // sM_Label2
            // 
            this.sM_Label2.AutoEllipsis = true;
            this.sM_Label2.Location = new Point(7, 78);
            this.sM_Label2.Name = "sM_Label2";
            this.sM_Label2.Size = new Size(109, 20);
            this.sM_Label2.TabIndex = 4;
            this.sM_Label2.Text = "newrole";
            this.sM_Label2.TextAlign = ContentAlignment.MiddleLeft;
            this.sM_Label2.translationKey = "newrole";
            this.sM_Label2.translationNameSpace = "socialmap.propertywindowrolespopup";
            // 
            // SM_PropertyWindowRolesPopUp
            // 
            this.AcceptButton = this._buttonOk;
            this.ClientSize = new Size(289, 142);
            this.Controls.Add(this._LabelCurrentRole);
            this.Controls.Add(this.sM_Label1);
            this.Controls.Add(this.sM_Label2);
            this.Controls.Add(this.sm_comboBoxRoles);
            this.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World);
            this.Name = "SM_PropertyWindowRolesPopUp";
            this.sm_showInfoPanel = true;
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.propertywindowrolespopup";
            this.Click += new EventHandler(this.SM_PropertyWindowRolesPopUp_Click);
            this.Controls.SetChildIndex(this.sm_comboBoxRoles, 0);
            this.Controls.SetChildIndex(this.sM_Label2, 0);
            this.Controls.SetChildIndex(this.sM_Label1, 0);
            this.Controls.SetChildIndex(this._LabelCurrentRole, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._InformationPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
