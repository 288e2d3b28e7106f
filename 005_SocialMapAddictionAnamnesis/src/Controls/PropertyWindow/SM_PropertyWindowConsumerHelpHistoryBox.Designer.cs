namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    partial class SM_PropertyWindowConsumerHelpHistoryBox
    {
        private System.ComponentModel.IContainer components;
        private SocialMap.AddictionAnamnesis.Controls.Maincontrols.SM_ControlConsumerHelpHistory _consumerBehaviorHistoryBox;
        private CALDARIX.Controls.Forms.LinkLabelCALDARIX _linkLabelAdd;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._linkLabelAdd = new CALDARIX.Controls.Forms.LinkLabelCALDARIX(this.components);
            this._consumerBehaviorHistoryBox = new SocialMap.AddictionAnamnesis.Controls.Maincontrols.SM_ControlConsumerHelpHistory(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();

            this._PanelControlBase3.Controls.Add(this._consumerBehaviorHistoryBox);
            this._PanelControlBase3.Size = new System.Drawing.Size(503, 169);

            this.SM_LabelDescription.Size = new System.Drawing.Size(390, 20);

            this._PanelLabels2.Controls.Add(this._linkLabelAdd);
            this._PanelLabels2.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelLabels2.Size = new System.Drawing.Size(503, 20);
            this._PanelLabels2.Controls.SetChildIndex(this._linkLabelAdd, 0);
            this._PanelLabels2.Controls.SetChildIndex(this.SM_LabelDescription, 0);

            this._linkLabelAdd.AutoEllipsis = true;
            this._linkLabelAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this._linkLabelAdd.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this._linkLabelAdd.Location = new System.Drawing.Point(390, 0);
            this._linkLabelAdd.Name = "_linkLabelAdd";
            this._linkLabelAdd.Size = new System.Drawing.Size(113, 20);
            this._linkLabelAdd.TabIndex = 1;
            this._linkLabelAdd.TabStop = true;
            this._linkLabelAdd.Text = "newbehavior";
            this._linkLabelAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._linkLabelAdd.translationKey = "newbehavior";
            this._linkLabelAdd.UseCompatibleTextRendering = true;
            this._linkLabelAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_linkLabelAdd_LinkClicked);

            this._consumerBehaviorHistoryBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._consumerBehaviorHistoryBox.Location = new System.Drawing.Point(0, 0);
            this._consumerBehaviorHistoryBox.Name = "_consumerBehaviorHistoryBox";
            this._consumerBehaviorHistoryBox.Size = new System.Drawing.Size(503, 169);
            this._consumerBehaviorHistoryBox.sm_showAddButton = false;
            this._consumerBehaviorHistoryBox.sm_useSystemLayoutSuspend = true;
            this._consumerBehaviorHistoryBox.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SM_PropertyWindowConsumerHelpHistoryBox";
            this.Size = new System.Drawing.Size(503, 191);
            this.sm_orientation = System.Windows.Forms.Orientation.Vertical;
            this.sm_showable = false;
            this.sm_showBorder = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
