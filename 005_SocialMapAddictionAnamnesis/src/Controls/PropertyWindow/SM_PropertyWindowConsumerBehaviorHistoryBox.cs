/*
 * A property-window field that shows a consumer-behaviour history list backed by an
 * SM_DataAddiction object. The stored XML arrives as a raw object through sm_setValue and is kept
 * in sm_value. sm_loadComponents then builds the data object from that value, the group name and
 * the model's schema, and hands it to the history control. Changes raised by the data object
 * travel back out as its serialized XML. A link label next to the caption opens the history
 * control's add dialog, so the control's own add button is hidden.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.AddictionAnamnesis.Controls.Maincontrols;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Models;
using SocialMap.Core.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Properties;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    public class SM_PropertyWindowConsumerBehaviorHistoryBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader
    {
        private IContainer components;
        private SM_ControlConsumerBehaviorHistory _consumerBehaviorHistoryBox;
        private LinkLabelCALDARIX _linkLabelAdd;
        /// <summary>
        /// Data object created in sm_loadComponents. This class owns it and disposes it in Dispose.
        /// </summary>
        private SM_DataAddiction _addictionCoreData;

        /// <summary>
        /// Besides the component container, this also disposes the addiction data object and drops
        /// the reference to it.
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
                    _addictionCoreData.Dispose();
                }
                _addictionCoreData = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The link label is docked to the right of the caption panel, and the history control
        /// fills the body. sm_showAddButton is false because the link label takes the place of the
        /// control's add button.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _linkLabelAdd = new LinkLabelCALDARIX(components);
            _consumerBehaviorHistoryBox = new SM_ControlConsumerBehaviorHistory(components);
            _PanelControlBase3.SuspendLayout();
            _PanelLabels2.SuspendLayout();
            SuspendLayout();
            //
            // _PanelControlBase3
            //
            _PanelControlBase3.Controls.Add(_consumerBehaviorHistoryBox);
            _PanelControlBase3.Size = new System.Drawing.Size(503, 169);
            //
            // SM_LabelDescription
            //
            SM_LabelDescription.Size = new System.Drawing.Size(408, 20);
            //
            // _PanelLabels2
            //
            _PanelLabels2.Controls.Add(_linkLabelAdd);
            _PanelLabels2.Dock = DockStyle.Top;
            _PanelLabels2.Size = new System.Drawing.Size(503, 20);
            _PanelLabels2.Controls.SetChildIndex(_linkLabelAdd, 0);
            _PanelLabels2.Controls.SetChildIndex(SM_LabelDescription, 0);
            //
            // _linkLabelAdd
            //
            _linkLabelAdd.AutoEllipsis = true;
            _linkLabelAdd.Dock = DockStyle.Right;
            _linkLabelAdd.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            _linkLabelAdd.Location = new System.Drawing.Point(408, 0);
            _linkLabelAdd.Name = "_linkLabelAdd";
            _linkLabelAdd.Size = new System.Drawing.Size(95, 20);
            _linkLabelAdd.TabIndex = 1;
            _linkLabelAdd.TabStop = true;
            _linkLabelAdd.Text = "newbehavior";
            _linkLabelAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _linkLabelAdd.translationKey = "newbehavior";
            _linkLabelAdd.UseCompatibleTextRendering = true;
            _linkLabelAdd.LinkClicked += _linkLabelAdd_LinkClicked;
            //
            // _consumerBehaviorHistoryBox
            //
            _consumerBehaviorHistoryBox.Dock = DockStyle.Fill;
            _consumerBehaviorHistoryBox.Location = new System.Drawing.Point(0, 0);
            _consumerBehaviorHistoryBox.Name = "_consumerBehaviorHistoryBox";
            _consumerBehaviorHistoryBox.Size = new System.Drawing.Size(503, 169);
            _consumerBehaviorHistoryBox.sm_showAddButton = false;
            _consumerBehaviorHistoryBox.sm_useSystemLayoutSuspend = true;
            _consumerBehaviorHistoryBox.TabIndex = 0;
            _consumerBehaviorHistoryBox.translationNameSpace = null;
            //
            // SM_PropertyWindowConsumerBehaviorHistoryBox
            //
            AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "SM_PropertyWindowConsumerBehaviorHistoryBox";
            Size = new System.Drawing.Size(503, 191);
            sm_orientation = Orientation.Vertical;
            sm_showable = false;
            sm_showBorder = false;
            _PanelControlBase3.ResumeLayout(false);
            _PanelLabels2.ResumeLayout(false);
            ResumeLayout(false);
        }

        public SM_PropertyWindowConsumerBehaviorHistoryBox()
        {
        }

        /// <summary>
        /// The link label and history control are created here, not in the constructor. Until
        /// sm_init runs, the sm_propertyWindowData setter skips its translation update.
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            InitializeComponent();
        }

        /// <summary>
        /// Uses a temporary SM_DataAddiction configured with the group name, schema value and
        /// schema, but never the stored XML data. Then sm_init builds the returned
        /// sm_addictionDataSet with translation enabled. All properties are set before sm_init.
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
        {
            using (var ds = new SM_DataAddiction())
            {
                ds.sm_xmlGroupName = sm_addictionGroup;
                if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
                {
                    ds.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;
                }
                if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
                {
                    ds.sm_xmlSchema = sm_propertyWindowData.sm_schema;
                }
                ds.sm_translationToDataSet = true;
                ds.sm_init();
                return ds.sm_addictionDataSet;
            }
        }

        /// <summary>
        /// On every assignment, the setter gives both the link label and the history control one
        /// translation namespace built from the element type and model name. A null model clears
        /// the namespace to an empty string.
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
                // _linkLabelAdd is null until InitializeComponent has run.
                if (_linkLabelAdd != null)
                {
                    if (base.sm_propertyWindowData != null)
                    {
                        var translationNameSpace = Language.combineNameSpaceAndKey(new[] {_sm_elementType.ToString(), base.sm_propertyWindowData.sm_name});
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorHistoryBox.translationNameSpace = translationNameSpace;
                    }
                    else
                    {
                        _linkLabelAdd.translationNameSpace = _consumerBehaviorHistoryBox.translationNameSpace = "";
                    }
                }
            }
        }

        /// <summary>
        /// Holds the raw stored value rather than pushing it into a child control.
        /// sm_loadComponents reads it later.
        /// </summary>
        public override object sm_value { get; set; }

        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            // A null accessor is ignored, but an accessor whose inner value is null clears
            // sm_value.
            if (value == null)
            {
                return;
            }
            sm_value = value.sm_value;
        }

        public override void sm_raiseContentNeeded()
        {
            if (!sm_isDesigneMode)
            {
                sm_setValue(Name, sm_onContentNeeded(this, sm_propertyWindowData));
            }
        }

        /// <summary>
        /// The group name is copied into SM_DataAddiction only when sm_loadComponents or
        /// sm_getPrintingDataSet runs. Changing it afterwards does not reach a data object that has
        /// already been built.
        /// </summary>
        [DefaultValue(null)]
        public string sm_addictionGroup { get; set; }

        /// <summary>
        /// Each call builds a fresh data object. The change handler is attached before the XML data
        /// and schemas are assigned, and all inputs are set before sm_init. Only after that are the
        /// data object and its controller histories passed to the history control.
        /// </summary>
        public override void sm_loadComponents()
        {
            _CurrentAddValue = true;
            base.sm_loadComponents();
            _linkLabelAdd.Image = Resources.res_Bitmap_NewDocument16x16;
            _linkLabelAdd.setSizeCALDARIX();
            _addictionCoreData = new SM_DataAddiction
                                 {
                                     sm_xmlGroupName = sm_addictionGroup
                                 };
            _addictionCoreData.sm_dataChanged += EventHandler_addictionCoreData_sm_dataChanged;
            // A null or empty stored value leaves the data object without XML data.
            if (sm_value != null && !string.IsNullOrEmpty(sm_value.ToString()))
            {
                _addictionCoreData.sm_xmlData = sm_value.ToString();
            }
            if (sm_propertyWindowData.sm_schemaValue != null && !string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue.ToString()))
            {
                _addictionCoreData.sm_xmlSchemaValue = sm_propertyWindowData.sm_schemaValue;
            }
            if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema.ToString()))
            {
                _addictionCoreData.sm_xmlSchema = sm_propertyWindowData.sm_schema;
            }
            _addictionCoreData.sm_init();
            _consumerBehaviorHistoryBox.sm_addictionData = _addictionCoreData;
            _consumerBehaviorHistoryBox.BackColor = BackColor;
            _consumerBehaviorHistoryBox.sm_addConsumerBehavior(_addictionCoreData.sm_controllerConsumerBehaviorHistories);
            _CurrentAddValue = false;
        }

        private void EventHandler_addictionCoreData_sm_dataChanged(object sender, EventArgs e)
        {
            // Reports the data object's current serialized XML, not a single field. Nothing is
            // reported while the field is read-only or disabled.
            if (!sm_readOnly && Enabled)
            {
                sm_onContentChanged(sm_propertyWindowData, _addictionCoreData.sm_xmlData);
            }
        }

        private void _linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _consumerBehaviorHistoryBox.sm_showAddDialog();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public string sm_propName
        {
            get
            {
                return name;
            }
        }

        public Version minimumCoreVersion
        {
          get
          {
            return new Version(2, 3);
          }
        }

        public string name
        {
            get
            {
                return "consumerbehaviorhistorybox";
            }
        }

        public string licenseIdentifier
        {
            get
            {
                // Evaluates to "propertywindow.consumerbehaviorhistorybox".
                return "propertywindow." + name;
            }
        }

        public bool checkLicense
        {
            get
            {
                return true;
            }
        }
    }
}
