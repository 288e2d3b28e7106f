/*
 * Options panel that lets the user pick the report folder for the MS SQL connector and stores it
 * as the MsSqlReportDirectory setting. sm_create fills the folder picker's start directory once,
 * from the saved setting or else the all-user directory. A change in the picker sets the changed
 * flag, and sm_save writes the selected folder only when that flag is set.
 */
using System;
using System.Windows.Forms;
using SocialMap.Connector.MsSql.Functions;
using SocialMap.Core.Controls.Dialogs;
using CALDARIX.Controls.Forms;

namespace SocialMap.Connector.MsSql.Controls.Optioncontrols
{

    /// <summary>
    /// Beinhaltet die Optionen des Connectors.
    /// </summary>
    public class SM_MsSqlOption : SM_OptionsPanel
    {
        /// <summary>
        /// Set by the picker's change event; while it is false, sm_save skips writing and reports
        /// success.
        /// </summary>
        private bool _sm_isChanged;
        /// <summary>
        /// Makes sm_create prepare the picker only on its first call.
        /// </summary>
        private bool _sm_isCreated;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base class releases the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Panel panel1;
        private GroupBoxCALDARIX _groupBox1;
        private FileSelectBoxCALDARIX _fileSelectBoxCALDARIX;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_MsSqlOption));
            this.panel1 = new System.Windows.Forms.Panel();
            this._groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._fileSelectBoxCALDARIX = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX();
            this.panel1.SuspendLayout();
            this._groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(407, 374);
            this.panel1.TabIndex = 0;
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._fileSelectBoxCALDARIX);
            this._groupBox1.Location = new System.Drawing.Point(3, 3);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(398, 62);
            this._groupBox1.TabIndex = 3;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "reportgroupbox";
            this._groupBox1.translationKey = "reportgroupbox";
            this._groupBox1.translationNameSpace = "socialmap.options.mssql";
            // 
            // _fileSelectBoxCALDARIX1
            // 
            this._fileSelectBoxCALDARIX.Location = new System.Drawing.Point(6, 19);
            this._fileSelectBoxCALDARIX.Name = "_fileSelectBoxCALDARIX1";
            this._fileSelectBoxCALDARIX.Size = new System.Drawing.Size(386, 33);
            this._fileSelectBoxCALDARIX.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.SelectFolder;
            this._fileSelectBoxCALDARIX.TabIndex = 1;
            this._fileSelectBoxCALDARIX.fileLocationChanged += new System.EventHandler(this.EventHandler_fileSelectBoxCALDARIX_fileLocationChanged);
            // 
            // SM_MsSqlOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "SM_MsSqlOption";
            this.panel1.ResumeLayout(false);
            this._groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Initialisiert eine neue Instanz des SM_MsSqlOption.
        /// </summary>
        public SM_MsSqlOption(ToolTip t)
        {
            _sm_tooltip = t;

            // The language file is loaded before InitializeComponent, which gives the group box
            // its translation key and namespace.
            CALDARIX.Helpers.Language.LoadFile("SocialMap.Connector.MsSql.Optioncontrols.MsSqlOption.lang.xml", false);

            InitializeComponent();
        }
        /// <summary>
        /// Speichert die Eingaben.
        /// </summary>
        /// <returns></returns>
        public override bool sm_save()
        {
            if (!_sm_isChanged)
            {
                return true;
            }
            // The setting name is the enum member's name, "MsSqlReportDirectory", and it is paired
            // with the selected folder path.
            return sm_save(new string[] { SM_MsSqlSettings.MsSqlReportDirectory.ToString() }, new object[] { _fileSelectBoxCALDARIX.selectedFileName }, true);
        }
        /// <summary>
        /// Weiß, ob Änderungen gemacht wurden.
        /// </summary>
        public override bool sm_isChanged
        {
            get { return _sm_isChanged; }
        }
        /// <summary>
        /// Erstellt den Contenten.
        /// </summary>
        /// <returns></returns>
        public override bool sm_create()
        {
            if (!_sm_isCreated)
            {
                string value;
                // With no stored path, the picker starts in the all-user directory.
                if (sm_getSettingAsPath(SM_MsSqlSettings.MsSqlReportDirectory.ToString(), out value))
                {
                    this._fileSelectBoxCALDARIX.initialDirectory = value;
                }
                else
                {
                    this._fileSelectBoxCALDARIX.initialDirectory = SocialMap.Core.Functions.SM_Enviroment.getAllUserDirectory();
                }
            }
            _sm_isCreated = true;
            return true;
        }
        /// <summary>
        /// Wird aufgerufen, wenn sich der Pfad geändert hat.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_fileSelectBoxCALDARIX_fileLocationChanged(object sender, EventArgs e)
        {
            _sm_isChanged = true;
        }
    }
}
