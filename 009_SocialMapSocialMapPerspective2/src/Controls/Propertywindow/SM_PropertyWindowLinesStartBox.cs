/*
 * A property-window control for the line start. It reuses the base line picture-box control,
 * resizes the inherited panels to a 362 by 33 layout and marks itself as not showable. It
 * registers as a plugin under a fixed name and answers as the loader for the property key
 * "linestart". The constructor is empty, so the layout is applied only when sm_init runs.
 */
using System;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using CALDARIX.Interfaces;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    /// <summary>
    /// Steuerelement des Eigenschaftsfensters für den Linienanfang.
    /// </summary>
    public class SM_PropertyWindowLinesStartBox : SM_PropertyWindowLinesBasePictureBox, IPropertyWindowLoader, IPlugin
    {
        #region initialisierungen

        /// <summary>
        /// Komponentencontainer
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Alle Ressourcen entladen
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check is needed because InitializeComponent here creates no container, so
            // components can stay null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs whether or not disposing is set, after this class's own
            // container.
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Initialisierung<br/>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            this._PanelControlBase3.Size = new System.Drawing.Size(218, 33);
            this.SM_LabelDescription.Size = new System.Drawing.Size(144, 33);
            this._PanelLabels2.Size = new System.Drawing.Size(144, 33);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowLinesStartBox";
            this.Size = new System.Drawing.Size(362, 33);
            this.sm_showable = false;
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// konstruktor
        /// </summary>
        public SM_PropertyWindowLinesStartBox()
        { }
        /// <summary>
        /// initialisiert Komponenten
        /// </summary>
        public override void sm_init()
        {
            // Base initialization runs first because InitializeComponent resizes _PanelLabels2,
            // _PanelControlBase3 and SM_LabelDescription, which this class does not declare.
            base.sm_init();
            InitializeComponent();
        }

        #endregion

        #region IPlugin Member

        Version IPlugin.minimumCoreVersion
        {
            // The plugin asks for at least core version 2.0.0.1465.
            get { return new Version(2, 0, 0, 1465); }
        }

        string IPlugin.name
        {
            get
            {
                // Fixed plugin name under which this control is registered.
                return "propertywindowcontrol_linestart";
            }
        }

        #endregion

        #region IPropertyWindowLoader Member

        string IPropertyWindowLoader.sm_propName
        {
            // Property key for which this loader supplies the line-start control in the property
            // window.
            get { return "linestart"; }
        }

        #endregion
    }
}
