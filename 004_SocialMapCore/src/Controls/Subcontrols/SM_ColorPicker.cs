/*
 * Colour chooser made of a small swatch panel and a link label. Clicking the label opens a full
 * colour dialog. Confirming with OK stores the picked colour through sm_color, which also paints
 * the swatch. The starting colour comes from the dialog's designer-set colour.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CALDARIX.Controls.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    public class SM_ColorPicker : UserControl
    {
        private Panel panel1;
        private Color _sm_color;
        private LinkLabelCALDARIX linkLabel1;
        private ColorDialog colorDialog1;
        private IContainer components;

        public SM_ColorPicker()
        {
            InitializeComponent();
            sm_color = colorDialog1.Color;
            // The dialog is not placed in components, so it is disposed here when the control is
            // disposed.
            Disposed += SM_ColorPicker_Disposed;


        }

        void SM_ColorPicker_Disposed(object sender, EventArgs e)
        {
            colorDialog1.Dispose();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Cancel leaves the current colour unchanged.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                sm_color = colorDialog1.Color;
            }
        }

        public Color sm_color 
        { 
            get { return _sm_color; }
            set
            {
                // Color.Empty is stored as Color.Transparent, so the getter never returns Empty,
                // and the swatch gets a transparent back colour instead.
                if (value == Color.Empty)
                {
                    value = Color.Transparent;
                }
                _sm_color = value;
                panel1.BackColor = value;
            }
        }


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
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new CALDARIX.Controls.Forms.LinkLabelCALDARIX();
            this.SuspendLayout();
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.Color = System.Drawing.Color.Red;
            this.colorDialog1.FullOpen = true;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(26, 20);
            this.panel1.TabIndex = 1;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabel1.Location = new System.Drawing.Point(26, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(72, 20);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.translationKey = "colorpicker";
            this.linkLabel1.translationNameSpace = "words";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // SM_ColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Name = "SM_ColorPicker";
            this.Size = new System.Drawing.Size(98, 20);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
