namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    partial class SM_DocumentEntry
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DocumentEntry));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._linkLabelDateiname = new System.Windows.Forms.LinkLabel();
            this._ButtonDelete = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this.SM_FileIconPictureBox = new System.Windows.Forms.PictureBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SM_FileIconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this._linkLabelDateiname, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._ButtonDelete, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.SM_FileIconPictureBox, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(172, 30);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _linkLabelDateiname
            // 
            this._linkLabelDateiname.AutoEllipsis = true;
            this._linkLabelDateiname.AutoSize = true;
            this._linkLabelDateiname.Dock = System.Windows.Forms.DockStyle.Fill;
            this._linkLabelDateiname.Location = new System.Drawing.Point(32, 8);
            this._linkLabelDateiname.Margin = new System.Windows.Forms.Padding(2, 5, 2, 4);
            this._linkLabelDateiname.Name = "_linkLabelDateiname";
            this._linkLabelDateiname.Size = new System.Drawing.Size(95, 15);
            this._linkLabelDateiname.TabIndex = 5;
            this._linkLabelDateiname.TabStop = true;
            this._linkLabelDateiname.Text = "linkLabel1";
            this._linkLabelDateiname.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_linkLabelDateiname_LinkClicked);
            // 
            // _ButtonDelete
            // 
            this._ButtonDelete.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ButtonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_ButtonDelete.BackgroundImage")));
            this._ButtonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._ButtonDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._ButtonDelete.FlatAppearance.BorderSize = 0;
            this._ButtonDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._ButtonDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._ButtonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButtonDelete.Location = new System.Drawing.Point(149, 6);
            this._ButtonDelete.Margin = new System.Windows.Forms.Padding(0);
            this._ButtonDelete.Name = "_ButtonDelete";
            this._ButtonDelete.Size = new System.Drawing.Size(20, 18);
            this._ButtonDelete.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Delete;
            this._ButtonDelete.TabIndex = 4;
            this._ButtonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ButtonDelete.UseVisualStyleBackColor = false;
            this._ButtonDelete.Click += new System.EventHandler(this.EventHandler_ButtonDelete_Click);
            // 
            // SM_FileIconPictureBox
            // 
            this.SM_FileIconPictureBox.Location = new System.Drawing.Point(6, 6);
            this.SM_FileIconPictureBox.Name = "SM_FileIconPictureBox";
            this.SM_FileIconPictureBox.Size = new System.Drawing.Size(18, 18);
            this.SM_FileIconPictureBox.TabIndex = 6;
            this.SM_FileIconPictureBox.TabStop = false;
            this.SM_FileIconPictureBox.WaitOnLoad = true;
            // 
            // _ToolTip
            // 
            this._ToolTip.IsBalloon = true;
            // 
            // SM_DocumentEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(70, 30);
            this.Name = "SM_DocumentEntry";
            this.Size = new System.Drawing.Size(172, 30);
            this.Load += new System.EventHandler(this.EventHandler_DocumentEntry_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SM_FileIconPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip _ToolTip;
        private CALDARIX.Controls.Forms.RoundButtonCALDARIX _ButtonDelete;
        private System.Windows.Forms.LinkLabel _linkLabelDateiname;
        private System.Windows.Forms.PictureBox SM_FileIconPictureBox;
    }
}
