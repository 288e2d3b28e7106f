using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Popups
{
    partial class SM_PropertyWindowRelationTypesPopUp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._comboBoxRelationtypes = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this.SuspendLayout();
            // 
            // _InformationPanel
            // 
            this._InformationPanel.MinimumSize = new System.Drawing.Size(50, 42);
            this._InformationPanel.Size = new System.Drawing.Size(271, 42);
            this._InformationPanel.translationNameSpace = "propertywindowrelationtypespopup";
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(8, 113);
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new System.Drawing.Point(105, 113);
            this._buttonOk.translationNameSpace = "propertywindowrelationtypespopup";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(188, 113);
            this._buttonCancel.translationNameSpace = "propertywindowrelationtypespopup";
            // 
            // _comboBoxRelationtypes
            // 
            this._comboBoxRelationtypes.DropDownHeight = 55;
            this._comboBoxRelationtypes.IntegralHeight = false;
            this._comboBoxRelationtypes.Location = new System.Drawing.Point(4, 54);
            this._comboBoxRelationtypes.MaxDropDownItems = 4;
            this._comboBoxRelationtypes.Name = "_comboBoxRelationtypes";
            this._comboBoxRelationtypes.Size = new System.Drawing.Size(260, 21);
            this._comboBoxRelationtypes.TabIndex = 2;
            this._comboBoxRelationtypes.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxRelationtypes_SelectedIndexChanged);
            // 
            // SM_PropertyWindowRelationTypesPopUp
            // 
            this.ClientSize = new System.Drawing.Size(271, 141);
            this.Controls.Add(this._comboBoxRelationtypes);
            this.Name = "SM_PropertyWindowRelationTypesPopUp";
            this.sm_showInfoPanel = true;
            this.translationKey = "text";
            this.translationNameSpace = "propertywindowrelationtypespopup";
            this.Controls.SetChildIndex(this._comboBoxRelationtypes, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._InformationPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxRelationtypes;
    }
}
