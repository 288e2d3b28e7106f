/*
 * Hosts the help history editor of a consumer inside a property window. sm_init builds the child
 * controls. sm_loadComponents then creates an SM_DataHelpHistory from sm_value, the group name and
 * the schema in sm_propertyWindowData, and hands it with its list of help histories to
 * _consumerBehaviorHistoryBox. Edits made after loading are reported back as the data object's XML
 * through sm_onContentChanged. Printing uses a separate data object built from the same schema,
 * and Dispose detaches the change handler before it releases the live object.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.Core;
using SocialMap.AddictionAnamnesis.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX;
using SocialMap.Core.Properties;
using CALDARIX.Helpers;

namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    /// <summary>
    /// Property window control for the help history of a consumer
    /// </summary>
    public partial class SM_PropertyWindowConsumerHelpHistoryBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader
    {
        /// <summary>
        /// Live help history data. It is created in sm_loadComponents, and Dispose detaches its
        /// handler and disposes it.
        /// </summary>
        private SM_DataHelpHistory _addictionCoreData;
        /// <summary>
        /// Backing field for sm_addictionGroup; it stays null until a group is set.
        /// </summary>
        private string _sm_addictionGroup;

        /// <summary>
        /// Creates a new instance of SM_PropertyWindowConsumerHelpHistoryBox
        /// </summary>
        public SM_PropertyWindowConsumerHelpHistoryBox() { }

        /// <summary>
        /// Prepares the layout and logic
        /// </summary>
        public override void sm_init()
        {
            // InitializeComponent runs here and not in the constructor, after the base setup. It
            // fills the inherited panels, and until it runs _linkLabelAdd and the editor are null.
            base.sm_init();
            InitializeComponent();
        }

        /// <summary>
        /// Gets the current dataset from addictioncontroller for printing purpose
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
        {
            // A separate data object serves printing, so the live _addictionCoreData is left
            // untouched. It is configured with the group, the schema and translation into the
            // DataSet, but no sm_xmlData.
            using (var addictionData = new SM_DataHelpHistory())
            {
                addictionData.sm_xmlGroupName = sm_addictionGroup;

                // A null or empty schema value is not passed on.
                if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
                    addictionData.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;

                // sm_propertyWindowData and its sm_schema are dereferenced directly, so both must
                // be set before printing.
                if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
                    addictionData.sm_xmlSchema = sm_propertyWindowData.sm_schema;

                addictionData.sm_translationToDataSet = true;

                // Initialisation comes after all settings, so it sees the group, the schema and
                // the translation flag.
                addictionData.sm_init();

                return addictionData.sm_addictionDataSet;
            }
        }

        /// <summary>
        /// Access to property sm_propertyWindowData
        /// </summary>
        public override SM_PropertyWindowModel sm_propertyWindowData
        {
            get
            {
                return base.sm_propertyWindowData;
            }

            set
            {
                base.sm_propertyWindowData = value;

                // The setter can run before sm_init has created the child controls, so the
                // namespace update is skipped while _linkLabelAdd is null.
                if (_linkLabelAdd != null)
                {
                    if (base.sm_propertyWindowData != null)
                    {
                        // The namespace is combined from the element type and the property's
                        // sm_name and given to both the link label and the editor.
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorHistoryBox.translationNameSpace = Language.combineNameSpaceAndKey(_sm_elementType.ToString(), base.sm_propertyWindowData.sm_name);
                    }
                    else
                    {
                        // With no property data, both fall back to an empty namespace.
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorHistoryBox.translationNameSpace = "";
                    }
                }
            }
        }

        /// <summary>
        /// Access to sm_value
        /// </summary>
        public override object sm_value
        {
            get;
            set;
        }

        /// <summary>
        /// Receivs the data packages
        /// </summary>
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            // A null package leaves sm_value unchanged.
            if (value == null) return;

            sm_value = value.sm_value;
        }

        /// <summary>
        /// Gets called, if the value has to be sended to the socialmap core
        /// </summary>
        public override void sm_raiseContentNeeded()
        {
            // Skipped in design mode. Otherwise the host is asked for the content, and its reply
            // becomes sm_value for the next sm_loadComponents.
            if (!base.sm_isDesigneMode)
                sm_setValue(this.Name, sm_onContentNeeded(this, sm_propertyWindowData));
        }

        /// <summary>
        /// Access to property sm_addictionGroup
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string sm_addictionGroup
        {
            // The group name is copied into both the live and the printing data object as
            // sm_xmlGroupName.
            get { return _sm_addictionGroup; }
            set { _sm_addictionGroup = value; }
        }

        /// <summary>
        /// Loads and translates all components
        /// </summary>
        public override void sm_loadComponents()
        {
            // _CurrentAddValue is true during the load, so change events raised while the XML and
            // schema are assigned and sm_init runs are not reported as edits (see the change
            // handler).
            _CurrentAddValue = true;

            base.sm_loadComponents();

            _linkLabelAdd.Image = Resources.res_Bitmap_NewDocument16x16; 
            _linkLabelAdd.setSizeCALDARIX();


            _addictionCoreData = new SM_DataHelpHistory();
            // Unlike the printing object, the live data object also receives this control's
            // sm_window.
            _addictionCoreData.sm_window = sm_window;
            _addictionCoreData.sm_xmlGroupName = sm_addictionGroup;
            // The handler is attached before any data is assigned; the _CurrentAddValue flag keeps
            // events raised from here to the end of the load from being forwarded.
            _addictionCoreData.sm_dataChanged += new EventHandler(EventHandler_addictionCoreData_sm_dataChanged);

            // The stored value is handed over as XML text; a null or empty value leaves sm_xmlData
            // unset.
            if (sm_value != null && !string.IsNullOrEmpty(sm_value.ToString()))
                _addictionCoreData.sm_xmlData = sm_value.ToString();

            if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
                _addictionCoreData.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;

            if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
                _addictionCoreData.sm_xmlSchema = sm_propertyWindowData.sm_schema;


            // Initialisation runs once the data, group, window and schema are all set.
            _addictionCoreData.sm_init();

            // The editor gets the data object, this panel's background colour and the list of help
            // histories to show.
            _consumerBehaviorHistoryBox.sm_addictionData = _addictionCoreData;
            _consumerBehaviorHistoryBox.BackColor = this.BackColor;
            _consumerBehaviorHistoryBox.sm_addConsumerBehavior(_addictionCoreData.sm_consumerHelpHistories);

            // From here on, changes in the data object are reported to the host.
            _CurrentAddValue = false;
        }

        /// <summary>
        /// This event handler gets called, if some addictiondata (sm_addictionData) was changed
        /// </summary>
        private void EventHandler_addictionCoreData_sm_dataChanged(object sender, EventArgs e)
        {
            // Besides the read-only and disabled states, changes made while sm_loadComponents is
            // running are ignored, so loading stored data does not send it straight back to the
            // host.
            if (this.sm_readOnly || !Enabled || _CurrentAddValue) 
                return;

            // The whole XML of the data object is sent as the new content of this property.
            sm_onContentChanged(sm_propertyWindowData, _addictionCoreData.sm_xmlData);
        }

        private void EventHandler_linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The designer sets sm_showAddButton to false on the editor, so this link opens its
            // add dialog instead.
            _consumerBehaviorHistoryBox.sm_showAddDialog();
        }

        /// <summary>
        /// Returns a existing string representation of this class
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
        #region IPlugin Members

        /// <summary>
        /// Returns the propertywindow prop name
        /// </summary>
        public string sm_propName
        {
            // The plugin name is the same as name, "cosumerhelphistorybox".
            get { return name; }
        }

        #endregion


        #region ILicenceable Members

        /// <summary>
        /// Returns the minimum core version
        /// </summary>
        public new System.Version minimumCoreVersion
        {
            get
            {
                // This member hides the base one with new, so 2.3 is seen only through a reference
                // of this type.
                return new System.Version(2, 3);
            }
        }

        /// <summary>
        /// Returns the name of this property window
        /// </summary>
        public string name
        {
            get
            {
                return "cosumerhelphistorybox";
            }
        }


        /// <summary>
        /// Gets the licence identifier
        /// </summary>
        public string licenseIdentifier
        {
            get
            {
                // This yields "propertywindow.cosumerhelphistorybox".
                return "propertywindow." + name;
            }
        }

        /// <summary>
        /// ILicenecable
        /// </summary>
        public bool checkLicense
        {
            // Always true, without any check.
            get { return true; }
        }
        #endregion


        /// <summary>
        /// IDisposable
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_addictionCoreData != null)
                {
                    // The handler is removed before disposal, so the data object no longer holds a
                    // reference back to this control.
                    _addictionCoreData.sm_dataChanged -= EventHandler_addictionCoreData_sm_dataChanged;
                    _addictionCoreData.Dispose();
                }
            }

            // The base is disposed last, after the components and the data object.
            base.Dispose(disposing);
        }
    }
}
