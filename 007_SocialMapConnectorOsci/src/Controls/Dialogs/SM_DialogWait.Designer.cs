namespace SocialMap.Connector.Osci.Controls.Dialogs
{
    partial class SM_DialogWait
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gibt die verwendeten Ressourcen im Threadsafe Kontext frei
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                disposeOnUiThread(delegate
                {
                    components.Dispose();
                });
            }
            disposeOnUiThread(delegate
            {
                base.Dispose(disposing);
            });
        }

        private void disposeOnUiThread(System.Windows.Forms.MethodInvoker action)
        {
            if (this.InvokeRequired)
                this.Invoke(action);
            else
                action();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._progressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this._pictureBox = new CALDARIX.Controls.Forms.PictureBoxCALDARIX(this.components);
            this._label = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 96);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(118, 96);
            this._buttonOk.translationKey = "retry";
            this._buttonOk.translationNameSpace = "connector.osci.waitdialog";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(201, 96);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "connector.osci.waitdialog";
            // 
            // _progressBar
            // 
            this._progressBar.BackgroundStyle.Class = "";
            this._progressBar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._progressBar.Location = new System.Drawing.Point(10, 82);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(265, 10);
            this._progressBar.TabIndex = 11;
            // 
            // _pictureBox
            // 
            this._pictureBox.Image = global::SocialMap.Connector.Osci.Properties.Resources.res_Animation_Download;
            this._pictureBox.Location = new System.Drawing.Point(7, -2);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(272, 60);
            this._pictureBox.TabIndex = 12;
            this._pictureBox.TabStop = false;
            // 
            // _label
            // 
            this._label.AutoEllipsis = true;
            this._label.Location = new System.Drawing.Point(7, 62);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(272, 18);
            this._label.TabIndex = 0;
            this._label.Text = "text";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label.toolTip = this._sm_toolTip;
            this._label.translationNameSpace = "connector.osci.waitdialog";
            // 
            // SM_DialogWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 124);
            this.Controls.Add(this._label);
            this.Controls.Add(this._pictureBox);
            this.Controls.Add(this._progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SM_DialogWait";
            this.sm_animateOnHide = true;
            this.sm_animateOnShow = true;
            this.sm_buttonFieldHeight = 34;
            this.sm_showOKButton = false;
            this.translationKey = "text";
            this.translationNameSpace = "connector.osci.waitdialog";
            this.Controls.SetChildIndex(this._progressBar, 0);
            this.Controls.SetChildIndex(this._pictureBox, 0);
            this.Controls.SetChildIndex(this._label, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.Controls.ProgressBarX _progressBar;
        private CALDARIX.Controls.Forms.PictureBoxCALDARIX _pictureBox;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label;
    }
}
