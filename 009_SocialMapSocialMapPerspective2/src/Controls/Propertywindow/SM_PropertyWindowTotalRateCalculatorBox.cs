/*
 * Splits a total into a part and that part's percentage. The user enters the total and either the
 * part count or the percent, and the control fills in the other value plus the remaining amount
 * and remaining percent. Leaving a field, pressing Return or switching the radio buttons runs
 * sm_calculate3, which picks the direction and calls sm_calculate, which in turn calls
 * sm_calculate2. The whole state is saved and loaded as one XML element through Text, and sm_value
 * and sm_setValue use that element. The _CurrentAddValue flag stops change notifications while a
 * value is being loaded.
 */
#region Using
using System;
using System.Text;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using CALDARIX.Helpers;
using System.Xml;
using SocialMap.SocialMapPerspective2.Models;
#endregion
namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowTotalRateCalculatorBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, IPlugin, IDisposable
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private DoubleInputCALDARIX _textBoxTotal;
        private DoubleInputCALDARIX _textBoxRateDifference;
        private DoubleInputCALDARIX _textBoxRatePercent;
        private DoubleInputCALDARIX _textBoxRateCount;
        private LabelCALDARIX label1;
        private LabelCALDARIX sM_Label1;
        private DoubleInputCALDARIX _textBoxRatePercentDifference;
        private LabelCALDARIX sM_Label2;
        private LabelCALDARIX sM_Label3;
        private TableLayoutPanel tableLayoutPanel1;
        private RadioButtonCALDARIX _radioButtonRate;
        private RadioButtonCALDARIX _radioButtonPercent;
        #endregion
        #region Constructor
        public SM_PropertyWindowTotalRateCalculatorBox()
        {
        }
        #endregion
        #region Override
        /// <summary>
        /// The child controls are built here, not in the constructor, so none of the inputs exist
        /// until sm_init has run.
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();
            sm_addLanguageFile("SocialMap.Main.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Subcontrols.SM_PropertyWindowTotalRateCalculatorBox.lang.xml");
            SM_LabelDescription.Font = new System.Drawing.Font(SM_LabelDescription.Font, System.Drawing.FontStyle.Regular);
            InitializeComponent();
        }
        #endregion
        #region Enum
        /// <summary>
        /// Chooses which input drives the calculation: Count computes the percent from the part
        /// count, and Percent computes the part count from the percent.
        /// </summary>
        private enum SM_LastTextBox : byte { Count = 0, Percent = 1 }
        #endregion
        #region Properties
        /// <summary>
        /// True after either calculation path ran; false when Count was chosen but the total was
        /// zero, so nothing could be derived.
        /// </summary>
        public Boolean sm_isCalculated { get; private set; }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Calls Dispose(false), so the components container is left alone and only base cleanup
        /// runs.
        /// </summary>
        ~SM_PropertyWindowTotalRateCalculatorBox()
        {
            Dispose(false);
        }
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Designer
        /// <summary>
        /// The grid has three rows and five columns. Row 0 holds the total, row 1 the count, a
        /// radio button and the remaining count, and row 2 the percent, a radio button and the
        /// remaining percent. Both remaining-value boxes are disabled because they are outputs
        /// only, and the Rate radio button starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._textBoxTotal = new DoubleInputCALDARIX(this.components);
            this._textBoxRateCount = new DoubleInputCALDARIX(this.components);
            this._textBoxRatePercent = new DoubleInputCALDARIX(this.components);
            this._textBoxRateDifference = new DoubleInputCALDARIX(this.components);
            this.label1 = new LabelCALDARIX(this.components);
            this._textBoxRatePercentDifference = new DoubleInputCALDARIX(this.components);
            this.sM_Label1 = new LabelCALDARIX(this.components);
            this.sM_Label2 = new LabelCALDARIX(this.components);
            this.sM_Label3 = new LabelCALDARIX(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._radioButtonRate = new RadioButtonCALDARIX(this.components);
            this._radioButtonPercent = new RadioButtonCALDARIX(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            this._PanelControlBase3.Controls.Add(this.tableLayoutPanel1);
            this._PanelControlBase3.Size = new System.Drawing.Size(168, 70);

            this.SM_LabelDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SM_LabelDescription.BackColor = System.Drawing.SystemColors.Control;
            this.SM_LabelDescription.Dock = DockStyle.None;
            this.SM_LabelDescription.Size = new System.Drawing.Size(112, 20);
            this.SM_LabelDescription.describableControl = this._textBoxTotal;
            this.SM_LabelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._PanelLabels2.Controls.Add(this.sM_Label2);
            this._PanelLabels2.Controls.Add(this.sM_Label3);
            this._PanelLabels2.Size = new System.Drawing.Size(112, 70);
            this._PanelLabels2.Controls.SetChildIndex(this.sM_Label3, 0);
            this._PanelLabels2.Controls.SetChildIndex(this.sM_Label2, 0);
            this._PanelLabels2.Controls.SetChildIndex(this.SM_LabelDescription, 0);

            this.tableLayoutPanel1.SetColumnSpan(this._textBoxTotal, 2);
            this._textBoxTotal.Dock = DockStyle.Fill;
            this._textBoxTotal.Location = new System.Drawing.Point(0, 0);
            this._textBoxTotal.Margin = new Padding(0);
            this._textBoxTotal.Name = "_textBoxTotal";
            this._textBoxTotal.Size = new System.Drawing.Size(74, 20);
            this._textBoxTotal.MinValue = 0d;
            this._textBoxTotal.TabIndex = 1;
            this._textBoxTotal.TextChanged += new EventHandler(this.EventHandler_textBox_TextChanged);
            this._textBoxTotal.KeyDown += new KeyEventHandler(this.EventHandler_textBox_KeyDown);
            this._textBoxTotal.Leave += new EventHandler(this.EventHandler_textBox_Leave);

            this.tableLayoutPanel1.SetColumnSpan(this._textBoxRateCount, 2);
            this._textBoxRateCount.Dock = DockStyle.Fill;
            this._textBoxRateCount.Location = new System.Drawing.Point(0, 24);
            this._textBoxRateCount.Margin = new Padding(0);
            this._textBoxRateCount.Name = "_textBoxRateCount";
            this._textBoxRateCount.Size = new System.Drawing.Size(74, 20);
            this._textBoxRateCount.MinValue = 0d;
            this._textBoxRateCount.TabIndex = 2;
            this._textBoxRateCount.TextChanged += new EventHandler(this.EventHandler_textBox_TextChanged);
            this._textBoxRateCount.KeyDown += new KeyEventHandler(this.EventHandler_textBox_KeyDown);
            this._textBoxRateCount.Leave += new EventHandler(this.EventHandler_textBox_Leave);

            this._textBoxRatePercent.Location = new System.Drawing.Point(0, 48);
            this._textBoxRatePercent.Margin = new Padding(0);
            this._textBoxRatePercent.Name = "_textBoxRatePercent";
            this._textBoxRatePercent.Size = new System.Drawing.Size(54, 20);
            this._textBoxRatePercent.MinValue = 0d;
            this._textBoxRatePercent.TabIndex = 4;
            this._textBoxRatePercent.TextChanged += new EventHandler(this.EventHandler_textBox_TextChanged);
            this._textBoxRatePercent.KeyDown += new KeyEventHandler(this.EventHandler_textBox_KeyDown);
            this._textBoxRatePercent.Leave += new EventHandler(this.EventHandler_textBox_Leave);

            this.tableLayoutPanel1.SetColumnSpan(this._textBoxRateDifference, 2);
            this._textBoxRateDifference.Dock = DockStyle.Fill;
            this._textBoxRateDifference.Location = new System.Drawing.Point(94, 24);
            this._textBoxRateDifference.Margin = new Padding(0);
            this._textBoxRateDifference.Name = "_textBoxRateDifference";
            this._textBoxRateDifference.Enabled = false;
            this._textBoxRateDifference.Size = new System.Drawing.Size(74, 20);
            this._textBoxRateDifference.MinValue = 0d;
            this._textBoxRateDifference.TabIndex = 3;

            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(54, 48);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 21);
            this.label1.describableControl = this._textBoxRatePercent;
            this.label1.translationKey = "percentchar";
            this.label1.translationNameSpace = "words";
            this.label1.TabIndex = 5;
            this.label1.Text = "%";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._textBoxRatePercentDifference.Location = new System.Drawing.Point(94, 48);
            this._textBoxRatePercentDifference.Margin = new Padding(0);
            this._textBoxRatePercentDifference.Name = "_textBoxRatePercentDifference";
            this._textBoxRatePercentDifference.Enabled = false;
            this._textBoxRatePercentDifference.Size = new System.Drawing.Size(50, 20);
            this._textBoxRatePercentDifference.MinValue = 0d;
            this._textBoxRatePercentDifference.TabIndex = 6;

            this.sM_Label1.Dock = DockStyle.Fill;
            this.sM_Label1.Location = new System.Drawing.Point(148, 48);
            this.sM_Label1.Margin = new Padding(0);
            this.sM_Label1.Name = "sM_Label1";
            this.sM_Label1.Size = new System.Drawing.Size(20, 21);
            this.sM_Label1.describableControl = this._textBoxRatePercentDifference;
            this.sM_Label1.translationKey = "percentchar";
            this.sM_Label1.translationNameSpace = "words";
            this.sM_Label1.TabIndex = 7;
            this.sM_Label1.Text = "%";
            this.sM_Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.sM_Label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sM_Label2.BackColor = System.Drawing.SystemColors.Control;
            this.sM_Label2.Location = new System.Drawing.Point(0, 24);
            this.sM_Label2.Name = "sM_Label2";
            this.sM_Label2.Size = new System.Drawing.Size(112, 20);
            this.sM_Label2.describableControl = this._textBoxRateCount;
            this.sM_Label2.translationKey = "countrate";
            this.sM_Label2.TabIndex = 6;
            this.sM_Label2.Text = "countrate";
            this.sM_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.sM_Label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sM_Label3.BackColor = System.Drawing.SystemColors.Control;
            this.sM_Label3.Location = new System.Drawing.Point(0, 48);
            this.sM_Label3.Name = "sM_Label3";
            this.sM_Label3.Size = new System.Drawing.Size(112, 20);
            this.sM_Label3.describableControl = this._textBoxRatePercent;
            this.sM_Label3.translationKey = "ratepercent";
            this.sM_Label3.TabIndex = 7;
            this.sM_Label3.Text = "ratepercent";
            this.sM_Label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 54F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 54F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._textBoxTotal, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._textBoxRateDifference, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.sM_Label1, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this._textBoxRateCount, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._textBoxRatePercent, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._textBoxRatePercentDifference, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this._radioButtonRate, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._radioButtonPercent, 2, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(0, 0, 0, 1);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(168, 70);
            this.tableLayoutPanel1.TabIndex = 8;

            this._radioButtonRate.Checked = true;
            this._radioButtonRate.Dock = DockStyle.Fill;
            this._radioButtonRate.Location = new System.Drawing.Point(77, 27);
            this._radioButtonRate.Name = "_radioButtonRate";
            this._radioButtonRate.Size = new System.Drawing.Size(14, 18);
            this._radioButtonRate.translationKey = "calcpercent";
            this._radioButtonRate.translationNameSpace = "socialmap.propertywindowtotalratecalculatorbox";
            this._radioButtonRate.TabIndex = 8;
            this._radioButtonRate.TabStop = true;
            this._radioButtonRate.UseVisualStyleBackColor = true;
            this._radioButtonRate.CheckedChanged += new EventHandler(this.EventHandler_radioButton_CheckedChanged);

            this._radioButtonPercent.Dock = DockStyle.Fill;
            this._radioButtonPercent.Location = new System.Drawing.Point(77, 51);
            this._radioButtonPercent.Name = "_radioButtonPercent";
            this._radioButtonPercent.Size = new System.Drawing.Size(14, 15);
            this._radioButtonPercent.translationKey = "calcquantity";
            this._radioButtonPercent.translationNameSpace = "socialmap.propertywindowtotalratecalculatorbox";
            this._radioButtonPercent.TabIndex = 9;
            this._radioButtonPercent.UseVisualStyleBackColor = true;
            this._radioButtonPercent.CheckedChanged += new EventHandler(this.EventHandler_radioButton_CheckedChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SM_PropertyWindowTotalRateCalculatorBox";
            this.Size = new System.Drawing.Size(280, 72);
            this.sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Count path example: total 200 and count 50 give a percent of 50/200*100 = 25, a
        /// remaining count of 150 and a remaining percent of 75. Percent path example: total 80 and
        /// 12.5 percent give a count of 10, a remaining count of 70 and a remaining percent of
        /// 87.5. Values are computed as float, so only about seven significant digits survive.
        /// </summary>
        private void sm_calculate(SM_LastTextBox lasttextbox)
        {
            double value = this._textBoxTotal.Value;
            float gesamtmenge = ((float)this._textBoxTotal.Value);

            // The zero check guards the division below. A zero total with Count selected falls
            // through to the else branch.
            if (SM_LastTextBox.Count == lasttextbox && gesamtmenge != 0f)
            {
                double r = this._textBoxRateCount.Value;

                float anteil = ((float)r);
                float prozentanteil = (anteil / gesamtmenge) * 100.0f;

                // Rounds to two decimals, with ties going to the even digit. The remaining percent
                // is then based on this rounded value.
                prozentanteil = (float)Math.Round((double)prozentanteil, 2, MidpointRounding.ToEven);
                this._textBoxRatePercent.Value = prozentanteil;

                sm_calculate2(gesamtmenge, prozentanteil, anteil);

                this.sm_isCalculated = true;
            }
            else if (lasttextbox == SM_LastTextBox.Percent)
            {
                double p = this._textBoxRatePercent.Value;
                
                float prozentanteil = ((float)p);
                // The Percent path needs no zero check, because a zero total just gives a count of
                // 0.
                float anteil = gesamtmenge * prozentanteil / 100.0f;


                anteil = (float)Math.Round((double)anteil, 2, MidpointRounding.ToEven);
                this._textBoxRateCount.Value = anteil;

                sm_calculate2(gesamtmenge, prozentanteil, anteil);

                this.sm_isCalculated = true;
            }
            else
            {
                // Chained assignment clears both remaining-value boxes at once.
                this._textBoxRateDifference.Text = this._textBoxRatePercentDifference.Text = "";
                this.sm_isCalculated = false;
            }
        }
        public override ToolTip SM_ToolTip
        {
            get
            {
                return base.SM_ToolTip;
            }
            set
            {
                // The chained assignment gives the two row labels, both radio buttons and the base
                // the same ToolTip instance.
                sM_Label3.toolTip = sM_Label2.toolTip = _radioButtonRate.toolTip = _radioButtonPercent.toolTip = base.SM_ToolTip = value;
            }
        }
        /// <summary>
        /// Builds a readable summary: "description = total", then "count label = count (percent%)".
        /// An empty total prints "?", an empty count is left out, and the percent is taken from the
        /// raw text. If all three inputs are empty, a localized "no values" text is returned
        /// instead.
        /// </summary>
        public override string ToString()
        {
            this.sm_loadComponents();
            StringBuilder builder = new StringBuilder();
            if (((!string.IsNullOrEmpty(this._textBoxTotal.Text) || !string.IsNullOrEmpty(this._textBoxRateCount.Text)) || !string.IsNullOrEmpty(this._textBoxRatePercent.Text)))
            {
                builder.Append(this.SM_LabelDescription.Text);
                builder.Append(" = ");
                if (!string.IsNullOrEmpty(this._textBoxTotal.Text))
                    builder.Append(this._textBoxTotal.Value.ToString());
                else 
                    builder.Append("?");
                builder.Append(Environment.NewLine);
                builder.Append(this.sM_Label2.Text);
                builder.Append(" = ");
                if (!string.IsNullOrEmpty(this._textBoxRateCount.Text))
                    builder.Append(this._textBoxRateCount.Value.ToString());
                if (!string.IsNullOrEmpty(this._textBoxRatePercent.Text))
                {
                    builder.Append(" (");
                    builder.Append(this._textBoxRatePercent.Text);
                    builder.Append("%)");
                }
                builder.Append(Environment.NewLine);
            }
            else
                builder.Append(sm_language.sm_getTooltipText2("socialmap.propertywindowtotalratecalculatorbox.novalues"));
            return builder.ToString();
        }
        /// <summary>
        /// If neither radio button is checked, nothing is recalculated and sm_isCalculated keeps
        /// its previous value.
        /// </summary>
        private void sm_calculate3()
        {
            if (this._radioButtonRate.Checked)
                sm_calculate(SM_LastTextBox.Count);
            else if (this._radioButtonPercent.Checked)
                sm_calculate(SM_LastTextBox.Percent);
        }
        /// <summary>
        /// The remaining percent is measured against 100, and the remaining count against the
        /// total.
        /// </summary>
        private void sm_calculate2(float gesamtmenge, float prozentanteil, float anteil)
        { 
            this._textBoxRatePercentDifference.Value = (100.0f - prozentanteil);
            this._textBoxRateDifference.Value = (gesamtmenge - anteil);
        }
        #endregion
        #region EventHandler
        /// <summary>
        /// Recalculation happens only on Leave, Return or a radio switch; typing alone only raises
        /// a content change.
        /// </summary>
        private void EventHandler_textBox_Leave(object sender, EventArgs e)
        {
            this.sm_calculate3();
        }
        private void EventHandler_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.sm_calculate3();

            // No notification is sent while sm_setValue is loading a value.
            if (!this._CurrentAddValue)
                this.sm_onContentChanged(this.sm_propertyWindowData, this.Text);

            // Only the driving input stays editable: with Rate checked, the percent box is
            // disabled because it is computed, and the reverse holds for Percent.
            this._textBoxRatePercent.Enabled = !this._radioButtonRate.Checked;
            this._textBoxRateCount.Enabled = !this._radioButtonPercent.Checked;

            // Copies the total box's background so both inputs look the same whether or not they
            // are enabled.
            this._textBoxRatePercent.BackColor = this._textBoxRateCount.BackColor = this._textBoxTotal.BackColor;
        }
        private void EventHandler_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.sm_calculate3();
        }
        private void EventHandler_textBox_TextChanged(object sender, EventArgs e)
        {
            if (!this._CurrentAddValue)
                this.sm_onContentChanged(this.sm_propertyWindowData, this.Text);
        }
        #endregion
        #region Value
        public override object sm_value
        {
            get
            {
                return this.Text;
            }
            // Non-string values are ignored. Unlike sm_setValue, this setter does not set
            // _CurrentAddValue.
            set
            {
                if (value != null && value is string)
                    this.Text = value.ToString();
            }
        }
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            if (value != null && value.sm_value is string)
            {
                // The flag stays set for the whole Text assignment, so TextChanged and
                // CheckedChanged raised while loading do not call sm_onContentChanged.
                this._CurrentAddValue = true;
                this.Text = value.sm_value.ToString(); 
                this._CurrentAddValue = false;
            }
        }
        #endregion
        #region TextInterface
        public override string Text
        {
            get
            {
                // Example output: <totalratecalculator total="200" rate="50" percent="25"
                // calculateforrate="True" calculateforpercent="False"/>. The doubles are formatted
                // with the current culture, which matches double.Parse in the setter.
                return string.Format("<{0} total=\"{1}\" rate=\"{2}\" percent=\"{3}\" calculateforrate=\"{4}\" calculateforpercent=\"{5}\"/>", sm_propName, this._textBoxTotal.Value, this._textBoxRateCount.Value, this._textBoxRatePercent.Value, this._radioButtonRate.Checked, this._radioButtonPercent.Checked);
            }
            set
            {
                try
                {
                    // Skips empty input and input equal to the current serialization, which avoids
                    // needless recalculation and events.
                    if (!string.IsNullOrEmpty(value) && value != Text)
                    {
                        XmlDocument xml = new XmlDocument();
                        // With no resolver, external DTDs and entities are not fetched while
                        // parsing.
                        xml.XmlResolver = null;
                        xml.LoadXml(value);

                        // Attributes are read from the document's first child, so the element must
                        // come first in the string. Any missing attribute leaves its field
                        // unchanged.
                        XmlNode node = xml.FirstChild.Attributes.GetNamedItem("rate");
                        if (node != null)
                            this._textBoxRateCount.Value = double.Parse(node.Value);

                        node = xml.FirstChild.Attributes.GetNamedItem("total");
                        if (node != null)
                            this._textBoxTotal.Value = double.Parse(node.Value);

                        node = xml.FirstChild.Attributes.GetNamedItem("percent");
                        if (node != null)
                            this._textBoxRatePercent.Value = double.Parse(node.Value);

                        node = xml.FirstChild.Attributes.GetNamedItem("calculateforrate");
                        if (node != null)
                            this._radioButtonRate.Checked = (string.Compare(node.Value, Boolean.TrueString, true) == 0);

                        node = xml.FirstChild.Attributes.GetNamedItem("calculateforpercent");
                        if (node != null)
                            this._radioButtonPercent.Checked = (string.Compare(node.Value, Boolean.TrueString, true) == 0);

                        // Recalculates once every attribute is loaded, so the remaining-value
                        // boxes match the loaded inputs.
                        this.sm_calculate3();

                        node = null;
                        xml = null;
                    }
                }
                catch (Exception ex)
                {
                    // Malformed input is silently ignored in normal runs and rethrown only when a
                    // debugger is attached or logging is on. Fields set before the failure keep
                    // their new values.
                    if (System.Diagnostics.Debugger.IsAttached || DebugLogbook.useLog)
                        throw ex;
                }
            }
        }
        #endregion
        #region IPlugin Members

        /// <summary>
        /// Serves as the XML element name and forms part of the plugin name, giving
        /// "propertywindowcontrol_totalratecalculator".
        /// </summary>
        public string sm_propName
        {
            get { return "totalratecalculator"; }
        }

        public Version minimumCoreVersion
        {
            get { return new Version(2, 2); }
        }

        public string name
        {
            get { return "propertywindowcontrol_" + this.sm_propName; }
        }

        #endregion
    }
}
