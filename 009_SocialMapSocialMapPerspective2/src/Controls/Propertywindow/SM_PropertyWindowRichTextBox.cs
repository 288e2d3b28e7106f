/*
 * Turns the inherited text box editor of SM_PropertyWindowTextBox into a multiline, vertically
 * scrolling field, registered under the property name "richtextbox". sm_init runs the base setup
 * before resizing the inherited controls. Both the finalizer and the explicit IDisposable
 * implementation route to Dispose(bool).
 */
namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    using System;
    using CALDARIX.Interfaces;
    using SocialMap.SocialMapPerspective2.Interfaces;

    /// <summary>Basiselemente für die Propertywindows</summary>
    public class SM_PropertyWindowRichTextBox : SM_PropertyWindowTextBox, IPropertyWindowLoader, IPlugin, IDisposable
    {
        #region IPropertyWindowLoader Members

        /// <summary>
        /// The plugin name on the next lines is built from this key.
        /// </summary>
        string IPropertyWindowLoader.sm_propName { get { return "richtextbox"; } }

        #endregion

        #region Plugin Members

        /// <summary>Gibt die benötigte Minimumversion an</summary>
        public override System.Version minimumCoreVersion
        {
            get
            {
                return new Version(2, 2, 0, 1465);
            }
        }

        public override string name { get { return "propertywindowcontrol_+" + ((IPropertyWindowLoader)this).sm_propName; } }

        #endregion

        #region Initialisierung

        public SM_PropertyWindowRichTextBox()
        {
        }

        public override void sm_init()
        {
            base.sm_init();
            // InitializeComponent changes the inherited _textBox and panels, so it runs after
            // base.sm_init.
            this.InitializeComponent();
        }
        #endregion

        #region Destructor/Dispose

        ~SM_PropertyWindowRichTextBox()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            // Cleanup has already run, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Layout stays suspended while the sizes change and resumes without forcing a relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();

            // 
            // _textBox
            // 
            this._textBox.Border.Class = @"TextBoxBorder";
            this._textBox.Margin = new System.Windows.Forms.Padding(0);
            this._textBox.Multiline = true;
            this._textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBox.Size = new System.Drawing.Size(298, 79);
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Size = new System.Drawing.Size(298, 79);
            // 
            // LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(198, 79);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(198, 79);
            // 
            // SM_PropertyWindowRichTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowRichTextBox";
            this.Size = new System.Drawing.Size(496, 81);
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
