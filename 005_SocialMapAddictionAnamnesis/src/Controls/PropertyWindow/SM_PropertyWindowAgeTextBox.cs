/*
 * A property-window field that edits one age value plus accompanying text through a single
 * SM_AgeTextBox child. Incoming values are pushed into the child by sm_setValue, and each edit
 * goes back out through sm_onContentChanged. sm_raiseContentNeeded pulls the stored value via the
 * base-class request and feeds it through sm_setValue. ToString reuses that pull to build a
 * one-line summary. sm_init must run before any of this, because the child box only exists after
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.AddictionAnamnesis.Controls.MainControls;
using SocialMap.Core.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    public class SM_PropertyWindowAgeTextBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader
    {
        private IContainer components;
        private SM_AgeTextBox _ageTextBox;

        public SM_PropertyWindowAgeTextBox()
        {
        }

        /// <summary>
        /// InitializeComponent runs after base.sm_init because it configures the base panels and
        /// description label. Calling sm_init a second time would build a second container and a
        /// second age box inside the same panel.
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            InitializeComponent();
        }

        /// <summary>
        /// Builds a DataSet named "SocialMap" holding one table named "agetextbox". The table's age
        /// column is written as an XML attribute, and text and fk_objectsanamnesis are written as
        /// child elements. The schema goes to "agetextbox.xsd", a relative path resolved against
        /// the current working directory.
        /// </summary>
        private void sm_createSchema()
        {
            using (var ds = new DataSet("SocialMap"))
            {
                var dt = new DataTable(sm_propName);
                dt.Columns.Add("age", typeof (int));
                dt.Columns["age"].ColumnMapping = MappingType.Attribute;
                dt.Columns.Add("text", typeof (string));
                dt.Columns.Add("fk_objectsanamnesis", typeof (string));
                ds.Tables.Add(dt);
                ds.WriteXmlSchema(sm_propName + ".xsd");
            }
        }

        /// <summary>
        /// Returns null when the model carries no schema text. Otherwise it rebuilds an empty
        /// DataSet from the stored XSD and forces the set name to "SocialMap" and the first table's
        /// name to sm_propName, so both match what sm_createSchema writes.
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
        {
            TextReader tr;
            string text;
            if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schema))
            {
                var ds = new DataSet();
                text = sm_propertyWindowData.sm_schema;
                using (tr = new StringReader(text))
                {
                    ds.ReadXmlSchema(tr);
                }
                ds.DataSetName = "SocialMap";
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = sm_propName;
                }
                return ds;
            }
            return null;
        }

        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            // _CurrentAddValue stays true only while the value is being assigned programmatically.
            _CurrentAddValue = true;
            // A null accessor or a null inner value leaves whatever the box already shows.
            if (value != null && value.sm_value != null)
            {
                _ageTextBox.sm_value = value.sm_value.ToString();
            }
            _CurrentAddValue = false;
        }

        public override void sm_raiseContentNeeded()
        {
            if (!sm_isDesigneMode)
            {
                sm_setValue(Name, sm_onContentNeeded(this, sm_propertyWindowData));
            }
        }

        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            if (sm_visualisation)
            {
                _ageTextBox.sm_toolTip = SM_ToolTip;
            }
        }

        public override string ToString()
        {
            // Refreshes the box from the stored value first, so the summary never reflects stale
            // content.
            sm_raiseContentNeeded();
            // With empty text and an age of 0 or less, the summary is an empty string.
            if (!string.IsNullOrEmpty(_ageTextBox.sm_text) || _ageTextBox.sm_age > 0)
            {
                // With label "L", age 17, watermark "W" and text "T", the result is "L : 17(W),
                // T". With age 0 and text "T" it becomes "L : ??(W), T".
                return string.Format("{2} : {1}({0}), {3}", _ageTextBox.sm_ageBox.WatermarkText, _ageTextBox.sm_age == 0 ? "??" : _ageTextBox.sm_age.ToString(), SM_LabelDescription.Text, !string.IsNullOrEmpty(_ageTextBox.sm_text) ? _ageTextBox.sm_text : "??");
            }
            return string.Empty;
        }

        private void EventHandler_ageTextBox_sm_valueChanged(object sender, EventArgs e)
        {
            // Edits are forwarded only when the field is editable and enabled, so read-only or
            // disabled fields never report changes.
            if (!sm_readOnly && Enabled)
            {
                sm_onContentChanged(sm_propertyWindowData, _ageTextBox.sm_value);
            }
        }

        /// <summary>
        /// Returns name, which doubles as the table name used in the printing and schema data sets.
        /// </summary>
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
                return "agetextbox";
            }
        }

        /// <summary>
        /// Evaluates to "propertywindow.agetextbox".
        /// </summary>
        public string licenseIdentifier
        {
            get
            {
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

        /// <summary>
        /// Disposes the container created in InitializeComponent before the base control is torn
        /// down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _ageTextBox = new SM_AgeTextBox(components);
            _PanelControlBase3.SuspendLayout();
            _PanelLabels2.SuspendLayout();
            SuspendLayout();
            //
            // _PanelControlBase3
            //
            _PanelControlBase3.Controls.Add(_ageTextBox);
            _PanelControlBase3.Size = new System.Drawing.Size(302, 20);
            //
            // SM_LabelDescription
            //
            SM_LabelDescription.Size = new System.Drawing.Size(201, 20);
            //
            // _PanelLabels2
            //
            _PanelLabels2.Size = new System.Drawing.Size(201, 20);
            //
            // _ageTextBox
            //
            _ageTextBox.AutoSize = true;
            _ageTextBox.Dock = DockStyle.Fill;
            _ageTextBox.Location = new System.Drawing.Point(0, 0);
            _ageTextBox.Name = "_checkAgeBox";
            _ageTextBox.Size = new System.Drawing.Size(302, 20);
            _ageTextBox.sm_useSystemLayoutSuspend = true;
            _ageTextBox.TabIndex = 0;
            _ageTextBox.sm_valueChanged += EventHandler_ageTextBox_sm_valueChanged;
            //
            // SM_PropertyWindowAgeTextBox
            //
            AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "SM_PropertyWindowAgeTextBox";
            Size = new System.Drawing.Size(503, 22);
            sm_showable = false;
            _PanelControlBase3.ResumeLayout(false);
            _PanelControlBase3.PerformLayout();
            _PanelLabels2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
