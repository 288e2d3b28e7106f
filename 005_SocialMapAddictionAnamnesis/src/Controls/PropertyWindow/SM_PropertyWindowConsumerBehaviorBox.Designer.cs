namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    partial class SM_PropertyWindowConsumerBehaviorBox
    {
        private System.ComponentModel.IContainer components;
        private SocialMap.AddictionAnamnesis.Controls.Maincontrols.SM_ControlConsumerBehavior _consumerBehaviorBox;
        private CALDARIX.Controls.Forms.LinkLabelCALDARIX _linkLabelAdd;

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
                    _addictionCoreData.Dispose();
                }

                _addictionCoreData = null;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._linkLabelAdd = new CALDARIX.Controls.Forms.LinkLabelCALDARIX(this.components);
            this._consumerBehaviorBox = new SocialMap.AddictionAnamnesis.Controls.Maincontrols.SM_ControlConsumerBehavior(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();

            this._PanelControlBase3.Controls.Add(this._consumerBehaviorBox);
            this._PanelControlBase3.Size = new System.Drawing.Size(503, 169);

            this.SM_LabelDescription.Size = new System.Drawing.Size(417, 20);

            this._PanelLabels2.Controls.Add(this._linkLabelAdd);
            this._PanelLabels2.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelLabels2.Size = new System.Drawing.Size(503, 20);
            this._PanelLabels2.Controls.SetChildIndex(this._linkLabelAdd, 0);
            this._PanelLabels2.Controls.SetChildIndex(this.SM_LabelDescription, 0);

            this._linkLabelAdd.AutoEllipsis = true;
            this._linkLabelAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this._linkLabelAdd.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this._linkLabelAdd.Location = new System.Drawing.Point(417, 0);
            this._linkLabelAdd.Name = "_linkLabelAdd";
            this._linkLabelAdd.Size = new System.Drawing.Size(86, 20);
            this._linkLabelAdd.TabIndex = 1;
            this._linkLabelAdd.TabStop = true;
            this._linkLabelAdd.Text = "newbehavior";
            this._linkLabelAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._linkLabelAdd.translationKey = "newbehavior";
            this._linkLabelAdd.UseCompatibleTextRendering = true;
            this._linkLabelAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_linkLabelAdd_LinkClicked);

            this._consumerBehaviorBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._consumerBehaviorBox.Location = new System.Drawing.Point(0, 0);
            this._consumerBehaviorBox.Name = "_consumerBehaviorBox";
            this._consumerBehaviorBox.Size = new System.Drawing.Size(503, 169);
            this._consumerBehaviorBox.sm_showAddButton = false;
            this._consumerBehaviorBox.sm_useSystemLayoutSuspend = true;
            this._consumerBehaviorBox.TabIndex = 0;
            this._consumerBehaviorBox.translationNameSpace = null;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SM_PropertyWindowConsumerBehaviorBox";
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
