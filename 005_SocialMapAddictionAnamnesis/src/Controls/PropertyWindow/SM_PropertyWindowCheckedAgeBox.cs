/*
 * Wraps a checked-age box as a property-window plugin. The host calls sm_init, which builds the
 * designer's child box only after the base setup has run. sm_loadComponents then gives the child
 * box the window's shared tooltip. Values come in as strings through sm_setValue and sm_value.
 * User edits go back out through sm_onContentChanged.
 */
using System;
using CALDARIX.Interfaces;
using SocialMap.SocialMapPerspective2.Interfaces;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    public partial class SM_PropertyWindowCheckedAgeBox : SM_PropertyWindowControlDraftb, CALDARIX.Interfaces.ILicenceable, IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin
    {
        #region IPlugin

        /// <summary>
        /// The property name given to the host is the plugin name, "checkagebox".
        /// </summary>
        public string sm_propName {
            get { return this.name; }
        }

        public Version minimumCoreVersion{
            get { return new Version(2,3);}
        }

        public string name{
            get { return "checkagebox"; }
        }

        #endregion

        #region ILicenceable

        /// <summary>
        /// Yields "propertywindow.checkagebox" by prefixing the plugin name.
        /// </summary>
        public string licenseIdentifier{
            get { return "propertywindow." + this.name; }
        }

        public bool checkLicense{
            get { return true;}
        }

        #endregion

        public SM_PropertyWindowCheckedAgeBox()
        {
        }

        public override void sm_init()
        {
            base.sm_init();
            // The child box and its value-changed handler exist only from here on, so members that
            // touch _checkAgeBox need sm_init to have run.
            InitializeComponent();
        }

        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            // The flag is true only while a loaded value is written into the child box.
            _CurrentAddValue = true;

            // Null access data or a null value leaves the box unchanged.
            if (value != null && value.sm_value != null){
                _checkAgeBox.sm_value = value.sm_value.ToString();
            }

            _CurrentAddValue = false;
        }

        public override object sm_value{
            get { return _checkAgeBox.sm_value; }
            set
            {
                if (value != null){
                    _checkAgeBox.sm_value = value.ToString();
                }
            }
        }

        public override void sm_raiseContentNeeded()
        {
            // In design mode, no content is requested from the host.
            if (!this.sm_isDesigneMode) {
                this.sm_setValue(this.Name, sm_onContentNeeded(this, this.sm_propertyWindowData));
            }
        }

        public override void sm_loadComponents()
        {
            base.sm_loadComponents();

            this._checkAgeBox.sm_toolTip = this.SM_ToolTip;
        }


        #region EventHandlers

        private void EventHandler_checkAgeBox_sm_valueChanged(object sender, EventArgs e)
        {
            // Edits are reported only while the window is editable and enabled.
            if (!this.sm_readOnly && this.Enabled) {
                this.sm_onContentChanged(this.sm_propertyWindowData, this._checkAgeBox.sm_value);
            }
        }

        #endregion
    }
}
