/*
 * Hosts a consumer behavior editor inside a property window. The stored value becomes an
 * SM_DataAddiction object, which is handed with its behavior list to the inner
 * _consumerBehaviorBox, and edits are reported back as that object's XML. sm_init must run first,
 * because only it builds the child controls. sm_loadComponents then reads sm_value and the schema
 * from sm_propertyWindowData, and sm_raiseContentNeeded fills sm_value from the host. Printing
 * uses a separate, temporary data object built from the same schema, and the control also reports
 * its plugin name and licence identifier.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SocialMap.Core;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Controls.Maincontrols;
using SocialMap.Core.Properties;
using CALDARIX.Helpers;
using System.ComponentModel;
using CALDARIX;

namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow 
{
    /// <summary>
    /// Property window control for the consumer behavior
    /// </summary>
    public partial class SM_PropertyWindowConsumerBehaviorBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader
    {
        /// <summary>
        /// Live data object behind the editor. sm_loadComponents creates it and subscribes to its
        /// change event, and the control's Dispose releases it and sets the field back to null.
        /// </summary>
        SM_DataAddiction _addictionCoreData;

        /// <summary>
        /// Creates a new instance of SM_PropertyWindowConsumerBehaviorBox
        /// </summary>
        public SM_PropertyWindowConsumerBehaviorBox() { }

        /// <summary>
        /// Prepares the layout and logic
        /// </summary>
        public override void sm_init()
        {
            // The base is set up before InitializeComponent, which adds the link label and the
            // editor into the inherited _PanelControlBase3 and _PanelLabels2 panels. The child
            // controls are built here and not in the constructor, so they stay null until sm_init
            // has run.
            base.sm_init();
            InitializeComponent();            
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

                // Property data can be assigned before sm_init has built the child controls, so
                // the translation namespace is set only once _linkLabelAdd exists.
                if (_linkLabelAdd != null)
                {
                    if (base.sm_propertyWindowData != null)
                    {
                        // The link label and the editor share one namespace, combined from the
                        // element type and the property's sm_name, so both look up their texts
                        // under the same path.
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorBox.translationNameSpace = Language.combineNameSpaceAndKey(_sm_elementType.ToString(), base.sm_propertyWindowData.sm_name);
                    }
                    else
                    {
                        // Without property data, both get an empty namespace.
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorBox.translationNameSpace = "";
                    }
                }

            }
        }

        /// <summary>
        /// Gets the current dataset from addictioncontroller for printing purpose
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
        {
            // A fresh data object is built just for printing and kept apart from
            // _addictionCoreData. Translation into the DataSet is switched on, and unlike
            // sm_loadComponents no sm_xmlData is assigned.
            using (var addictionData = new SM_DataAddiction())
            {
                addictionData.sm_xmlGroupName = sm_addictionGroup;

                // A null or empty schema value is not passed on to the data object.
                if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
                    addictionData.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;

                // sm_schema is dereferenced without a null check, so sm_propertyWindowData and its
                // schema must both be set before printing.
                if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
                    addictionData.sm_xmlSchema = sm_propertyWindowData.sm_schema;

                addictionData.sm_translationToDataSet = true;

                // sm_init runs only after the group, schema and translation flag are set, so it
                // sees all of them.
                addictionData.sm_init();

                return addictionData.sm_addictionDataSet;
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
            // A null package is ignored, so sm_value keeps its previous content.
            if (value == null) return;

            sm_value = value.sm_value;
        }

        /// <summary>
        /// Gets called, if the value has to be sended to the socialmap core
        /// </summary>
        public override void sm_raiseContentNeeded()
        {
            // Nothing is requested in design mode. Otherwise the host's reply from
            // sm_onContentNeeded is stored through sm_setValue, and that is the value
            // sm_loadComponents later reads.
            if (!base.sm_isDesigneMode)
                sm_setValue(this.Name, sm_onContentNeeded(this, sm_propertyWindowData));
        }

        /// <summary>
        /// Access to property sm_addictionGroup
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string sm_addictionGroup
        {
            // This value is passed on as sm_xmlGroupName to both the live and the printing data
            // object. DefaultValue(null) marks null as its default for the designer.
            get;
            set;
        }

        /// <summary>
        /// Loads and translates all components
        /// </summary>
        public override void sm_loadComponents()
        {
            // _CurrentAddValue stays true for the whole load and is cleared as the last step.
            _CurrentAddValue = true;

            base.sm_loadComponents();

            _linkLabelAdd.Image = Resources.res_Bitmap_NewDocument16x16; 
            _linkLabelAdd.setSizeCALDARIX();

            // The change handler is attached before the XML and schema are assigned and before
            // sm_init runs.
            _addictionCoreData = new SM_DataAddiction();
            _addictionCoreData.sm_dataChanged += new EventHandler(EventHandler_addictionCoreData_dataChanged);
            _addictionCoreData.sm_xmlGroupName = sm_addictionGroup;

            // The stored value is passed on as XML text. A null or empty value leaves sm_xmlData
            // unset.
            if (sm_value != null && !string.IsNullOrEmpty(sm_value.ToString()))
                _addictionCoreData.sm_xmlData = sm_value.ToString();

            if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
                _addictionCoreData.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;

            if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
                _addictionCoreData.sm_xmlSchema = sm_propertyWindowData.sm_schema;


            // sm_init runs after the data, group and schema are in place.
            _addictionCoreData.sm_init();

            // The editor receives the data object itself and its list of behaviors, and takes on
            // this panel's background colour.
            _consumerBehaviorBox.sm_addictionData = _addictionCoreData;
            _consumerBehaviorBox.BackColor = this.BackColor;
            _consumerBehaviorBox.sm_addConsumerBehavior(_addictionCoreData.sm_controllerConsumerBehaviors);
            _CurrentAddValue = false;
        }

        /// <summary>
        /// This event handler gets called, if some addictiondata (_addictionCoreData) was changed
        /// </summary>
        private void EventHandler_addictionCoreData_dataChanged(object sender, EventArgs e)
        {
            // Changes are not reported while the window is read-only or the control is disabled.
            // Otherwise the data object's whole XML is sent as the new content.
            if (this.sm_readOnly || !Enabled)
                return;

            sm_onContentChanged(sm_propertyWindowData, _addictionCoreData.sm_xmlData);
        }

        private void EventHandler_linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The designer hides the editor's own add button (sm_showAddButton is false), so this
            // link is the way to open its add dialog.
            _consumerBehaviorBox.sm_showAddDialog();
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
            // The plugin name is the same as name, that is "consumerbehaviorbox".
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
                // The new modifier hides the base member, so 2.3 is returned only when the
                // property is read through this type, not through a base-class reference.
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
                return "consumerbehaviorbox";                
            }
        }


        /// <summary>
        /// Gets the licence identifier
        /// </summary>
        public string licenseIdentifier
        {
            get
            {
                // This yields "propertywindow.consumerbehaviorbox".
                return "propertywindow." + name;
            }
        }

        /// <summary>
        /// ILicenecable
        /// </summary>
        public bool checkLicense
        {
            // Always true; no condition is checked.
            get { return true; }
        }
        #endregion
    }
}
