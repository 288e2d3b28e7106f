namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols
{
    partial class SM_ObjektOption
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this.sM_Label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._CheckBoxShowDeathDate = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.sM_Label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._CheckBoxShowBirthDate = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.sM_Label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._CheckBoxShowAge = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._CheckBoxShowEventsDimPoint = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._CheckBoxShowResultsDimPoint = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._CheckBoxShowHypothesisDimPoint = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.sM_Label6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_Label5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_Label4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._CheckBoxShowDataDimPoint = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.sM_Label7 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_GroupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this.groupBox1.SuspendLayout();
            this.sM_GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sM_Label3);
            this.groupBox1.Controls.Add(this.sM_Label2);
            this.groupBox1.Controls.Add(this.sM_Label1);
            this.groupBox1.Controls.Add(this._CheckBoxShowDeathDate);
            this.groupBox1.Controls.Add(this._CheckBoxShowBirthDate);
            this.groupBox1.Controls.Add(this._CheckBoxShowAge);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(398, 83);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "dates";
            this.groupBox1.translationKey = "dategroupbox";
            this.groupBox1.translationNameSpace = "socialmap.options.objekt";
            // 
            // sM_Label3
            // 
            this.sM_Label3.AutoEllipsis = true;
            this.sM_Label3.describableControl = this._CheckBoxShowDeathDate;
            this.sM_Label3.Location = new System.Drawing.Point(6, 19);
            this.sM_Label3.Name = "sM_Label3";
            this.sM_Label3.Size = new System.Drawing.Size(257, 20);
            this.sM_Label3.TabIndex = 13;
            this.sM_Label3.Text = "showdeathdate";
            this.sM_Label3.toolTip = this._sm_tooltip;
            this.sM_Label3.translationKey = "showdeathdate";
            this.sM_Label3.translationNameSpace = "socialmap.options.objekt";
            // 
            // _CheckBoxShowDeathDate
            // 
            // 
            // 
            // 
            this._CheckBoxShowDeathDate.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowDeathDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowDeathDate.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowDeathDate.Location = new System.Drawing.Point(269, 19);
            this._CheckBoxShowDeathDate.Name = "_CheckBoxShowDeathDate";
            this._CheckBoxShowDeathDate.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowDeathDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowDeathDate.TabIndex = 7;
            this._CheckBoxShowDeathDate.TextVisible = false;
            this._CheckBoxShowDeathDate.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // sM_Label2
            // 
            this.sM_Label2.AutoEllipsis = true;
            this.sM_Label2.describableControl = this._CheckBoxShowBirthDate;
            this.sM_Label2.Location = new System.Drawing.Point(6, 39);
            this.sM_Label2.Name = "sM_Label2";
            this.sM_Label2.Size = new System.Drawing.Size(257, 20);
            this.sM_Label2.TabIndex = 12;
            this.sM_Label2.Text = "showbirthdate";
            this.sM_Label2.toolTip = this._sm_tooltip;
            this.sM_Label2.translationKey = "showbirthdate";
            this.sM_Label2.translationNameSpace = "socialmap.options.objekt";
            // 
            // _CheckBoxShowBirthDate
            // 
            // 
            // 
            // 
            this._CheckBoxShowBirthDate.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowBirthDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowBirthDate.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowBirthDate.Location = new System.Drawing.Point(269, 39);
            this._CheckBoxShowBirthDate.Name = "_CheckBoxShowBirthDate";
            this._CheckBoxShowBirthDate.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowBirthDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowBirthDate.TabIndex = 8;
            this._CheckBoxShowBirthDate.TextVisible = false;
            this._CheckBoxShowBirthDate.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // sM_Label1
            // 
            this.sM_Label1.AutoEllipsis = true;
            this.sM_Label1.describableControl = this._CheckBoxShowAge;
            this.sM_Label1.Location = new System.Drawing.Point(6, 59);
            this.sM_Label1.Name = "sM_Label1";
            this.sM_Label1.Size = new System.Drawing.Size(257, 20);
            this.sM_Label1.TabIndex = 11;
            this.sM_Label1.Text = "showage";
            this.sM_Label1.toolTip = this._sm_tooltip;
            this.sM_Label1.translationKey = "showage";
            this.sM_Label1.translationNameSpace = "socialmap.options.objekt";
            // 
            // _CheckBoxShowAge
            // 
            // 
            // 
            // 
            this._CheckBoxShowAge.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowAge.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowAge.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowAge.Location = new System.Drawing.Point(269, 59);
            this._CheckBoxShowAge.Name = "_CheckBoxShowAge";
            this._CheckBoxShowAge.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowAge.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowAge.TabIndex = 9;
            this._CheckBoxShowAge.TextVisible = false;
            this._CheckBoxShowAge.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // _CheckBoxShowEventsDimPoint
            // 
            // 
            // 
            // 
            this._CheckBoxShowEventsDimPoint.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowEventsDimPoint.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowEventsDimPoint.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowEventsDimPoint.Location = new System.Drawing.Point(269, 59);
            this._CheckBoxShowEventsDimPoint.Name = "_CheckBoxShowEventsDimPoint";
            this._CheckBoxShowEventsDimPoint.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowEventsDimPoint.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowEventsDimPoint.TabIndex = 9;
            this._CheckBoxShowEventsDimPoint.TextVisible = false;
            this._CheckBoxShowEventsDimPoint.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // _CheckBoxShowResultsDimPoint
            // 
            // 
            // 
            // 
            this._CheckBoxShowResultsDimPoint.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowResultsDimPoint.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowResultsDimPoint.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowResultsDimPoint.Location = new System.Drawing.Point(269, 79);
            this._CheckBoxShowResultsDimPoint.Name = "_CheckBoxShowResultsDimPoint";
            this._CheckBoxShowResultsDimPoint.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowResultsDimPoint.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowResultsDimPoint.TabIndex = 8;
            this._CheckBoxShowResultsDimPoint.TextVisible = false;
            this._CheckBoxShowResultsDimPoint.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // _CheckBoxShowHypothesisDimPoint
            // 
            // 
            // 
            // 
            this._CheckBoxShowHypothesisDimPoint.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowHypothesisDimPoint.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowHypothesisDimPoint.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowHypothesisDimPoint.Location = new System.Drawing.Point(269, 39);
            this._CheckBoxShowHypothesisDimPoint.Name = "_CheckBoxShowHypothesisDimPoint";
            this._CheckBoxShowHypothesisDimPoint.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowHypothesisDimPoint.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowHypothesisDimPoint.TabIndex = 7;
            this._CheckBoxShowHypothesisDimPoint.TextVisible = false;
            this._CheckBoxShowHypothesisDimPoint.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // sM_Label6
            // 
            this.sM_Label6.AutoEllipsis = true;
            this.sM_Label6.describableControl = this._CheckBoxShowEventsDimPoint;
            this.sM_Label6.Location = new System.Drawing.Point(6, 59);
            this.sM_Label6.Name = "sM_Label6";
            this.sM_Label6.Size = new System.Drawing.Size(257, 20);
            this.sM_Label6.TabIndex = 11;
            this.sM_Label6.Text = "showeventsdimensionpoint";
            this.sM_Label6.toolTip = this._sm_tooltip;
            this.sM_Label6.translationKey = "showeventsdimensionpoint";
            this.sM_Label6.translationNameSpace = "socialmap.options.objekt";
            // 
            // sM_Label5
            // 
            this.sM_Label5.AutoEllipsis = true;
            this.sM_Label5.describableControl = this._CheckBoxShowResultsDimPoint;
            this.sM_Label5.Location = new System.Drawing.Point(6, 79);
            this.sM_Label5.Name = "sM_Label5";
            this.sM_Label5.Size = new System.Drawing.Size(257, 20);
            this.sM_Label5.TabIndex = 12;
            this.sM_Label5.Text = "showresultsdimensionpoint";
            this.sM_Label5.toolTip = this._sm_tooltip;
            this.sM_Label5.translationKey = "showresultsdimensionpoint";
            this.sM_Label5.translationNameSpace = "socialmap.options.objekt";
            // 
            // sM_Label4
            // 
            this.sM_Label4.AutoEllipsis = true;
            this.sM_Label4.describableControl = this._CheckBoxShowHypothesisDimPoint;
            this.sM_Label4.Location = new System.Drawing.Point(6, 39);
            this.sM_Label4.Name = "sM_Label4";
            this.sM_Label4.Size = new System.Drawing.Size(257, 20);
            this.sM_Label4.TabIndex = 13;
            this.sM_Label4.Text = "showhypothesisdimensionpoint";
            this.sM_Label4.toolTip = this._sm_tooltip;
            this.sM_Label4.translationKey = "showhypothesisdimensionspoint";
            this.sM_Label4.translationNameSpace = "socialmap.options.objekt";
            // 
            // _CheckBoxShowDataDimPoint
            // 
            // 
            // 
            // 
            this._CheckBoxShowDataDimPoint.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxShowDataDimPoint.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxShowDataDimPoint.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxShowDataDimPoint.Location = new System.Drawing.Point(269, 19);
            this._CheckBoxShowDataDimPoint.Name = "_CheckBoxShowDataDimPoint";
            this._CheckBoxShowDataDimPoint.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxShowDataDimPoint.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._CheckBoxShowDataDimPoint.TabIndex = 14;
            this._CheckBoxShowDataDimPoint.TextVisible = false;
            this._CheckBoxShowDataDimPoint.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // sM_Label7
            // 
            this.sM_Label7.AutoEllipsis = true;
            this.sM_Label7.describableControl = this._CheckBoxShowDataDimPoint;
            this.sM_Label7.Location = new System.Drawing.Point(6, 19);
            this.sM_Label7.Name = "sM_Label7";
            this.sM_Label7.Size = new System.Drawing.Size(257, 20);
            this.sM_Label7.TabIndex = 15;
            this.sM_Label7.Text = "showdatadimensionpoint";
            this.sM_Label7.toolTip = this._sm_tooltip;
            this.sM_Label7.translationKey = "showdatadimensionpoint";
            this.sM_Label7.translationNameSpace = "socialmap.options.objekt";
            // 
            // sM_GroupBox1
            // 
            this.sM_GroupBox1.Controls.Add(this._CheckBoxShowDataDimPoint);
            this.sM_GroupBox1.Controls.Add(this.sM_Label5);
            this.sM_GroupBox1.Controls.Add(this.sM_Label4);
            this.sM_GroupBox1.Controls.Add(this._CheckBoxShowEventsDimPoint);
            this.sM_GroupBox1.Controls.Add(this._CheckBoxShowResultsDimPoint);
            this.sM_GroupBox1.Controls.Add(this.sM_Label7);
            this.sM_GroupBox1.Controls.Add(this._CheckBoxShowHypothesisDimPoint);
            this.sM_GroupBox1.Controls.Add(this.sM_Label6);
            this.sM_GroupBox1.Location = new System.Drawing.Point(3, 92);
            this.sM_GroupBox1.Name = "sM_GroupBox1";
            this.sM_GroupBox1.Size = new System.Drawing.Size(398, 103);
            this.sM_GroupBox1.TabIndex = 5;
            this.sM_GroupBox1.TabStop = false;
            this.sM_GroupBox1.Text = "dimensionspoints";
            this.sM_GroupBox1.translationKey = "dimensionpointgroupbox";
            this.sM_GroupBox1.translationNameSpace = "socialmap.options.objekt";
            // 
            // SM_ObjektOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sM_GroupBox1);
            this.Controls.Add(this.groupBox1);
            this.Name = "SM_ObjektOption";
            this.Load += new System.EventHandler(this.EventHandler_Load);
            this.groupBox1.ResumeLayout(false);
            this.sM_GroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CALDARIX.Controls.Forms.GroupBoxCALDARIX groupBox1;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowDeathDate;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowAge;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowBirthDate;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label3;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label2;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label1;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowEventsDimPoint;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowResultsDimPoint;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowHypothesisDimPoint;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label6;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label5;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label4;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX sM_GroupBox1;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowDataDimPoint;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label7;
    }
}
