/*
 * Line-end variant of the lines picture box property control. sm_init runs the base setup and then
 * InitializeComponent, which sizes the base panels and sets sm_linesPictureBoxType to End. It
 * reports "lineend" as its loader key and "propertywindowcontrol_lineend" as its plugin name. Both
 * the finalizer and explicit disposal go to the base Dispose(bool).
 */
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using System;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowLinesEndBox : SM_PropertyWindowLinesBasePictureBox, IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
    {
        #region new Ctor

        public SM_PropertyWindowLinesEndBox()
            : base()
        {
        }

        public override void sm_init()
        {
            base.sm_init();
            this.InitializeComponent();
        }

        #endregion new Ctor

        #region new Dtor

        ~SM_PropertyWindowLinesEndBox()
        {
            this.Dispose(false);
        }

        #endregion new Dtor

        #region Interfaces Member

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        Version CALDARIX.Interfaces.IPlugin.minimumCoreVersion
        {
            get { return new System.Version(2, 0, 0, 1465); }
        }

        string CALDARIX.Interfaces.IPlugin.name
        {
            get { return "propertywindowcontrol_lineend"; }
        }

        #endregion Interfaces Member

        string IPropertyWindowLoader.sm_propName
        {
            get { return "lineend"; }
        }

        private void InitializeComponent()
        {
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Size = new System.Drawing.Size(218, 33);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(144, 33);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(144, 33);
            // 
            // SM_PropertyWindowLinesEndBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowLinesEndBox";
            this.Size = new System.Drawing.Size(362, 33);
            this.sm_linesPictureBoxType = SM_PropertyWindowLinesBasePictureBox.SM_LinesPictureBoxTypes.End;
            this.sm_showable = false;
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
