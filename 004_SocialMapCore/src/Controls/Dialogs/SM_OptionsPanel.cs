/*
 * Base panel for one page of option settings. It has a fixed size of 407 by 374, and subclasses
 * override sm_save, sm_create and sm_isChanged, which by default report success and no change. The
 * protected getter and save helpers read and write user data through the inherited sm_data. Each
 * value is keyed by a setting name plus the owner plugin of sm_iOptionable, so that property must
 * be set before any helper runs while sm_data is non-null. When sm_data is null, every getter
 * returns false with a fixed fallback value and every save returns false.
 */
namespace SocialMap.Core.Controls.Dialogs {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using SocialMap.Core.Controls.Maincontrols;
    using SocialMap.Core.Functions;
    using SocialMap.Core.Interfaces;

    public class SM_OptionsPanel : SM_ControlDraft {
        private System.ComponentModel.IContainer components;
        protected ToolTip _sm_tooltip = new ToolTip();
        private IOptionable _sm_iOptionable;

        public SM_OptionsPanel() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(407, 374);
            this.MinimumSize = new System.Drawing.Size(407, 374);
            this.Name = "SM_OptionsPanel";
            this.Size = new System.Drawing.Size(407, 374);
            this.ResumeLayout(false);
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
            // In design mode only, a guide line is drawn at two thirds of the width. Integer
            // division gives 407 / 3 = 135, so the line sits at x = 272.
            if (sm_isDesigneMode) {
                e.Graphics.DrawLine(SystemPens.ActiveBorder, Width - (int)(Width / 3), 0, Width - (int)(Width / 3), Height);
            }
        }

        public IOptionable sm_iOptionable {
            get { return _sm_iOptionable; }
            set { _sm_iOptionable = value; }
        }
        /// <summary>
        /// Saves setted changes
        /// </summary>
        public virtual bool sm_save() { return true; }
        /// <summary>
        /// create renderer for the container with all the elements
        /// </summary>
        public virtual bool sm_create() { return true; }
        /// <summary>
        /// Gets if changes where made by the uesr on the panel
        /// </summary>
        public virtual bool sm_isChanged { get { return false; } }
        /// <summary>
        /// Hands the change check to the hosting SM_DialogOptions; on any other parent form, or
        /// with none, the call does nothing.
        /// </summary>
        protected void sm_checkForChanges() {
            if (ParentForm != null && ParentForm is SM_DialogOptions) {
                (ParentForm as SM_DialogOptions).sm_checkForChanges();
            }
        }
        public ToolTip sm_tooltip {
            get { return _sm_tooltip; }
            set { _sm_tooltip = value; }
        }

        // Persistenzklasse
        #region Settings
        protected bool sm_getSettingAsBool(string name, out bool setting) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsBool(name, sm_iOptionable.sm_ownerPlugin, out setting);
            }
            else {
                setting = false;
                return false;
            }
        }
        protected bool sm_getSettingAsString(string name, out string setting) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsString(name, sm_iOptionable.sm_ownerPlugin, out setting);
            }
            else {
                setting = null;
                return false;
            }
        }
        protected bool sm_getSettingAsInt(string name, out int setting) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsInt(name, sm_iOptionable.sm_ownerPlugin, out setting);
            }
            else {
                // Int32.MinValue is the fallback here, so a caller can tell it apart from a stored
                // 0 only by the return value.
                setting = Int32.MinValue;
                return false;
            }
        }
        protected bool sm_getSettingAsPath(string name, out string path) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsPath(name, sm_iOptionable.sm_ownerPlugin, out path);
            }
            else {
                path = String.Empty;
                return false;
            }
        }
        protected bool sm_getSettingAsFloat(string name, out float wert) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsFloat(name, sm_iOptionable.sm_ownerPlugin, out wert);
            }
            else {
                wert = 0;
                return false;
            }
        }
        protected bool sm_getSettingAsFontStyle(string name, out FontStyle style) {
            if (sm_data != null) {
                return sm_data.sm_userData.sm_getAsFontStyle(name, sm_iOptionable.sm_ownerPlugin, out style);
            }
            else {
                style = FontStyle.Regular;
                return false;
            }
        }

        /// <summary>
        /// This shorthand always passes CallEvent as true.
        /// </summary>
        protected bool sm_save(string name, object setting) {
            return sm_save(name, setting, true);
        }
        protected bool sm_save(string name, object setting, bool CallEvent) {
            return sm_data != null && sm_data.sm_userData.SM_Set(name, setting, sm_iOptionable.sm_ownerPlugin, CallEvent);
        }
        /// <summary>
        /// Entries in names and settings are passed together to the user data in one call.
        /// </summary>
        protected bool sm_save(string[] names, object[] settings, bool CallEvent) {
            return sm_data != null && sm_data.sm_userData.sm_set(names, settings, sm_iOptionable.sm_ownerPlugin, CallEvent);
        }
        #endregion
    }
}
