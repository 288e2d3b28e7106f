/*
 * Shows a check box and a text box as one property-window value and stores the pair as a small XML
 * string. Loading a value parses it with SM_CheckedTextBoxValue and fills both controls while
 * _CurrentAddValue is raised, so the change handlers stay silent. A user edit in either control
 * calls sm_onContentChanged with freshly built XML. The text box follows the check box's enabled
 * state. Text typed by the user is pushed to the window's string collection when the text box
 * loses focus; the text box is linked to that collection on load and unlinked on dispose.
 */
using System;
using System.Text;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using System.Data;
using CALDARIX.Functions;
using CALDARIX.Controls.DotNetBar;


namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	public class SM_PropertyWindowCheckedTextBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
	{
		/// <summary>
		/// Set only by user edits in TextChanged and cleared once LostFocus has added the text to
		/// the string collection, so text is not added again when nothing was typed.
		/// </summary>
		private bool _isTextChanged;
		/// <summary>
		/// Created lazily by the sm_value getter, which refreshes it from the controls on every
		/// read; the setter replaces it with a parsed instance.
		/// </summary>
		SM_CheckedTextBoxValue _checkedTextBoxValue;

        #region SM_PropertyWindowControlBase Members

        public override void sm_init()
        {
            base.sm_init();

            this.InitializeComponent();

  

            // LostFocus is wired here in code, while CheckedChanged and TextChanged are wired in
            // InitializeComponent.
            this._textBox.LostFocus += new EventHandler(EventHandler_textBox_LostFocus);
            
        }



		/// <summary>
		/// Writes an XSD to a file named after sm_propName ("checkedtextbox.xsd"), a relative path
		/// resolved against the current directory. The table is named after sm_propName inside a
		/// DataSet named "WelleVan", the same names sm_getPrintingDataSet applies.
		/// </summary>
		private void sm_createSchema()
		{
			using (DataSet ds = new DataSet("WelleVan"))
			{
				DataTable dt = new DataTable(this.sm_propName);
				dt.Columns.Add("checked", typeof(bool));
				// Maps "checked" to an XML attribute, which matches the checked attribute that
				// sm_getXmlText writes on the value element.
				dt.Columns["checked"].ColumnMapping = MappingType.Attribute;

				dt.Columns.Add("value", typeof(string));
				dt.Columns.Add("fk_objectsanamnesis", typeof(string));
				ds.Tables.Add(dt);
				ds.WriteXmlSchema(this.sm_propName+".xsd");
			}
		}

        /// <summary>
        /// Returns an empty DataSet built from the stored schema string, or null when no schema is
        /// stored. The set and its first table are renamed so they carry the names used by
        /// sm_createSchema.
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
		{
            if (!String.IsNullOrEmpty(sm_propertyWindowData.sm_schema))
            {
                DataSet ds = new DataSet();

                using (System.IO.StringReader sr = new System.IO.StringReader(sm_propertyWindowData.sm_schema))
                {
                    ds.ReadXmlSchema(sr);
                }

                ds.DataSetName = "WelleVan";
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = this.sm_propName;
                }
                return ds;
            }
            return null;
		}

		#region Eventhandler


		private void EventHandler_textBox_LostFocus(object sender, EventArgs e)
		{
			if (sm_window != null)
			{
				if (this._isTextChanged)
				{
					sm_window.sm_stringCollection.Add(this._textBox.Text);
					this._isTextChanged = false;

				}

			}
		}

		/// <summary>
		/// Enabling the text box happens even during programmatic loads; only the content-changed
		/// notification is suppressed by _CurrentAddValue.
		/// </summary>
		private void EventHandler_checkBox_CheckedChanged(object sender, EventArgs e)
		{
			this._textBox.Enabled = this._checkBox.Checked;
			if (_CurrentAddValue) return;
			this.sm_onContentChanged(this.sm_propertyWindowData, this.sm_value);
		}

		#region Properties

		public override object sm_value
		{
			get 
            {
                // Reading sm_value rebuilds the XML from the current control state. For example, a
                // checked box with text " abc " yields a checkedtextbox element holding <value
                // checked="True">abc</value>.
                if (_checkedTextBoxValue == null)
                {
                    _checkedTextBoxValue = new SM_CheckedTextBoxValue();
                }

                _checkedTextBoxValue.sm_checked=this._checkBox.Checked;
                _checkedTextBoxValue.sm_text = this._textBox.Text;

                return _checkedTextBoxValue.sm_getXmlText();
			}

			set 
            {
                // An incoming null or DBNull leaves the new object at its defaults, so the
                // controls become unchecked with empty text.
                _checkedTextBoxValue = new SM_CheckedTextBoxValue(value);


                this._CurrentAddValue = true;

                // Text is assigned before Checked. Setting Checked fires CheckedChanged, which
                // enables or disables the text box. Both handlers see _CurrentAddValue as true and
                // do not report changes.
                this._textBox.Text =_checkedTextBoxValue.sm_text;
                this._checkBox.Checked = _checkedTextBoxValue.sm_checked;
                
                this._CurrentAddValue = false;
          


			}
		}

		#endregion

		
		/// <summary>
		/// A null access object or a null inner value leaves the controls as they are.
		/// </summary>
		protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
		{
			this._CurrentAddValue = true;
			if (value != null)
            {
                if (value.sm_value != null)
                {
                    this.sm_value = value.sm_value;
                }
			}
				this._CurrentAddValue = false;
			
		}

        #endregion

		/// <summary>
		/// Each keystroke reports the full serialized value, not just the new text.
		/// </summary>
		private void EventHandler_textBox_TextChanged(object sender, EventArgs e)
		{
      if (!_CurrentAddValue)
      {
        _isTextChanged = true;
        this.sm_onContentChanged(this.sm_propertyWindowData, this.sm_value);
      }
		}


		#endregion

        #region SM_PropertyWindowControlBase Members

        /// <summary>
        /// Runs after base loading, and only when a window is present.
        /// </summary>
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            if (sm_window != null)
            {
                sm_window.sm_addStringCollectionToTextBox(this._textBox);
            }
        }

        #endregion

        #region IPropertyWindowLoader Members

        /// <summary>
        /// Constant name, used both as the schema table name and as the XSD file name.
        /// </summary>
        public string sm_propName
		{
			get { return "checkedtextbox"; }
		}

		#endregion

		#region IPlugin Members

        public Version minimumCoreVersion
		{
			get { return new Version(2, 0, 0, 1465); }
		}

		public string name
		{
			get { return "propertywindowcontrol_checkedtextbox"; }
		}

        #endregion
        
        #region IDisposable Members

        /// <summary>
        /// The finalizer passes false, so the string collection is not touched and components are
        /// not disposed; only the base cleanup runs.
        /// </summary>
        ~SM_PropertyWindowCheckedTextBox()
        {
            // Do not re-create Dispose clean-up code here.

            Dispose(false);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The text box is unlinked from the window's collection only on an explicit dispose and
        /// only when the designer container exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                if (sm_window != null)
                {
                    sm_window.sm_removeStringCollectionFromTextBox(_textBox);
                }
                
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Vom Windows Form Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._checkBox = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._textBox = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._textBox);
            this._PanelControlBase3.Controls.Add(this._checkBox);
            this._PanelControlBase3.Size = new System.Drawing.Size(298, 20);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(198, 20);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(198, 20);
            // 
            // _checkBox
            // 
            this._checkBox.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBox.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBox.Dock = System.Windows.Forms.DockStyle.Left;
            this._checkBox.Location = new System.Drawing.Point(0, 0);
            this._checkBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(20, 20);
            this._checkBox.TabIndex = 1;
            this._checkBox.TextVisible = false;
            this._checkBox.CheckedChanged += new System.EventHandler(this.EventHandler_checkBox_CheckedChanged);
            // 
            // _textBox
            // 
            this._textBox.Border.Class = "TextBoxBorder";
            this._textBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Enabled = false;
            this._textBox.Location = new System.Drawing.Point(20, 0);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(278, 20);
            this._textBox.TabIndex = 2;
            this._textBox.TextChanged += new System.EventHandler(this.EventHandler_textBox_TextChanged);
            // 
            // SM_PropertyWindowCheckedTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowCheckedTextBox";
            this.Size = new System.Drawing.Size(496, 22);
            this.sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private CheckBoxCALDARIX _checkBox;
        private System.ComponentModel.IContainer components;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBox;

        #endregion
    }

    /// <summary>
    /// Value object behind the control. It parses either XML or plain text into a checked flag and
    /// a text, and writes them back as XML.
    /// </summary>
    public class SM_CheckedTextBoxValue{

        private bool _sm_checked;
        private string _sm_text=string.Empty;


        public SM_CheckedTextBoxValue(object value)
        {
            this.sm_load(value);
        }

        public SM_CheckedTextBoxValue()
        {
        }

        public bool sm_checked {
            get { return _sm_checked; }
            set { _sm_checked = value; }
        }

        /// <summary>
        /// dont use space in string
        /// </summary>
        public string sm_text
        {
            // The getter trims while the setter stores the raw text, so surrounding spaces never
            // reach callers or the saved XML.
            get { return _sm_text.Trim(); }
            set { _sm_text = value; }
        }


        /// <summary>
        /// Accepts two layouts: a root element that carries the checked attribute itself, or a root
        /// whose first child carries it. Input that fails the XmlFunctions check changes nothing.
        /// </summary>
        private void sm_xmlParse(string xmlString)
        {
            if (XmlFunctions.isValidXhtml(xmlString))
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // Clearing the resolver stops LoadXml from fetching external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);

                System.Xml.XmlNode node = null;
                // old
                if (xmlDoc.DocumentElement.Attributes["checked"] != null)
                {
                    node = xmlDoc.DocumentElement;
                }
                else
                {
                    node = xmlDoc.DocumentElement.FirstChild;
                }

                // prüfen ob checked true oder false
                if (node != null)
                {
                    if (node.Attributes["checked"] != null)
                    {
                        System.Xml.XmlAttribute attr = node.Attributes["checked"];

                        if (!string.IsNullOrEmpty(attr.InnerXml))
                        {
                            // If TryParse fails, it writes false through the out parameter. For
                            // example, "True" or "true" gives checked, while "yes" gives
                            // unchecked.
                            Boolean.TryParse(attr.InnerXml,out _sm_checked);
                        }
                        else
                        {
                            _sm_checked = false;
                        }

                    }
                    else
                    {
                        _sm_checked = false;
                    }

                    // checken ob value leer ist?

                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        this.sm_text = node.InnerText;
                    }
                    else
                    {
                        this.sm_text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Plain non-empty text counts as checked with that text. Empty text keeps the defaults:
        /// unchecked with empty text.
        /// </summary>
        private void sm_textParse(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                sm_checked = true;
                sm_text = text;
            }

        }

        public void sm_load(object value){
            // Null or DBNull leaves the defaults. Otherwise a trimmed string wrapped in angle
            // brackets is parsed as XML, and anything else as plain text. For example, "hello"
            // becomes checked with text "hello".
            if (value == null || value==DBNull.Value) return;

            string stringvalue = value.ToString().Trim();

            if (stringvalue.StartsWith("<") && stringvalue.EndsWith(">"))
            {
                this.sm_xmlParse(stringvalue);
            }
            else
            {
                this.sm_textParse(stringvalue);
            }

        }

        public string sm_getXmlText()
        {
             // create xml for save string
            System.Text.StringBuilder sb = new StringBuilder();
            System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(sb);
            xml.WriteStartElement("checkedtextbox");
            xml.WriteStartElement("value");
            xml.WriteAttributeString("checked", this.sm_checked.ToString());
            // WriteValue escapes characters such as & and <, so the text cannot break the XML
            // structure.
            xml.WriteValue(this.sm_text.Trim());
            xml.WriteEndElement();
            xml.WriteEndElement();
            xml.Flush();
            xml.Close();
            
            return sb.ToString();
        }

    }
}
