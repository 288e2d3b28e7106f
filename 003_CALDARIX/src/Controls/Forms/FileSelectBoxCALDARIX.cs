/*
 * Text box with a button that opens a save-file, open-file or folder dialog, chosen by
 * fileSelectType, and writes the picked path back into the text. Every change of the text, whether
 * typed or set by a dialog, raises fileLocationChanged through the TextChanged handler wired in
 * InitializeComponent. selectedFileName reads the text back but filters it by type: save mode
 * needs an existing parent folder, and open mode needs an existing file. The extensions list
 * supplies the dialog filter, and selectedExtension tracks which entry the user picked, mapped
 * through 1-based filter indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms
{
    [DefaultEvent("fileLocationChanged")]
    public class FileSelectBoxCALDARIX : TextBoxCALDARIX
    {

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the inherited custom input button visible and hooks up its click and the text
        /// change. It is called once from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FileSelectBoxCALDARIX
            //
            this.ButtonCustom.Visible = true;

            this.ButtonCustomClick += new EventHandler(this.EventHandler_ButtonOpen_Click);
            this.TextChanged += new EventHandler(this.EventHandler_TextBox_TextChanged);
            this.ResumeLayout(false);
        }

        [Category("CALDARIX")]
        public event EventHandler fileLocationChanged;

        private string _initialDirectory = string.Empty;


        /// <summary>
        /// The implicit base constructor runs first and builds the context menu and border. Then
        /// the button and handlers are set up, and extensions starts as an empty list, so
        /// showFileDialog can use it until a caller assigns something else.
        /// </summary>
        public FileSelectBoxCALDARIX(IContainer container)
        {
            InitializeComponent();
            extensions = new List<CALDARIX.Helpers.FileExtensionData>();
            if (container != null)
            {
                container.Add(this);
            }
        }
        public FileSelectBoxCALDARIX() : this(null) { }


        #region events



        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot turn the call into a null invocation.
        /// </summary>
        protected void onFileLocationChanged()
        {
            EventHandler handler = this.fileLocationChanged;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }
        #endregion

        #region properties

        /// <summary>
        /// Read-only and hidden from the property grid and from designer serialization, so
        /// generated form code cannot reset the visibility that InitializeComponent gives the
        /// button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DevComponents.Editors.InputButtonSettings ButtonCustom
        {
            get { return base.ButtonCustom; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DevComponents.Editors.InputButtonSettings ButtonCustom2
        {
            get { return base.ButtonCustom2; }
        }

        /// <summary>
        /// Der Dateityp, welcher benutzt wird, (Speichern oder öffnen)
        /// </summary>
        [Category("CALDARIX")]
        [DefaultValue(FileSelectType.SaveFile)]
        [Browsable(true)]
        public FileSelectType fileSelectType { get; set; }

        /// <summary>
        /// Der gewählte Dateiname
        /// </summary>
        [Category("CALDARIX")]
        [DefaultValue("")]
        [Browsable(true)]
        public string selectedFileName
        {
            get
            {
                // Text that is empty or only whitespace yields an empty result. The checks below
                // then use the untrimmed text.
                string input = this.Text.Trim();
                if (input == string.Empty)
                {
                    return string.Empty;
                }
                // Example: "C:\data\out.csv" is returned as typed when C:\data exists, even if the
                // file itself does not; otherwise the result is empty.
                if (this.fileSelectType == FileSelectType.SaveFile)
                {
                    try
                    {
                        string directoryName = Path.GetDirectoryName(this.Text);
                        if (Directory.Exists(directoryName))
                        {
                            return this.Text;
                        }
                        return string.Empty;
                    }
                    catch (Exception)
                    {                                              
                        // Rethrows unchanged, so an exception from Path.GetDirectoryName or
                        // Directory.Exists reaches the caller.
                        throw;
                    }

                }
                if (this.fileSelectType == FileSelectType.OpenFile)
                {
                    if (File.Exists(this.Text))
                    {
                        return this.Text;
                    }
                    return string.Empty;
                }
                // Any other type, such as SelectFolder, returns the text without checking the
                // disk.
                return this.Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Die gewählte Extension
        /// </summary>
        [Category("CALDARIX")]
        [DefaultValue(null)]
        [Browsable(true)]
        public FileExtensionData selectedExtension { get; set; }

        /// <summary>
        /// Der Ordner, in welchem der Explorer geöffnet wird
        /// </summary>
        [Category("CALDARIX")]
        [DefaultValue("")]
        [Browsable(true)]
        public string initialDirectory
        {
            get
            {
                return _initialDirectory;
            }
            set
            {
                _initialDirectory = value;
            }
        }
        [Category("CALDARIX")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool readOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
        /// <summary>
        /// alle möglichen endungen
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FileExtensionData> extensions { get; set; }


        #endregion

        void EventHandler_ButtonOpen_Click(object sender, EventArgs e)
        {
            // Dispatches on fileSelectType; a value with no matching dialog throws
            // NotImplementedException.
            if (this.fileSelectType == FileSelectType.SaveFile || this.fileSelectType == FileSelectType.OpenFile)
            {
                this.showFileDialog();
                return;
            }
            if (this.fileSelectType == FileSelectType.SelectFolder)
            {
                this.showFolderDialog();
                return;
            }
            throw new NotImplementedException();
        }
        private void showFolderDialog()
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                // For SelectFolder, selectedFileName is the raw text, so the dialog starts at
                // whatever the box holds and falls back to initialDirectory when the box is empty.
                if (!string.IsNullOrEmpty(this.selectedFileName))
                {
                    folderBrowserDialog.SelectedPath = this.selectedFileName;
                }
                else
                {
                    folderBrowserDialog.SelectedPath = this.initialDirectory;
                }
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // A folder has no extension, so selectedExtension is cleared. Setting Text
                    // then raises fileLocationChanged.
                    this.Text = folderBrowserDialog.SelectedPath;
                    this.selectedExtension = null;
                }
            }
        }

        private void showFileDialog()
        {
            FileDialog fileDialog = null;
            if (this.fileSelectType == FileSelectType.SaveFile)
            {
                fileDialog = new SaveFileDialog();
            }
            else if (this.fileSelectType == FileSelectType.OpenFile)
            {
                fileDialog = new OpenFileDialog();
            }
            // Guard for any type other than save or open: no dialog is shown.
            if (fileDialog == null)
            {
                return;
            }
            fileDialog.Filter = CALDARIX.Helpers.FileExtensionData.getExtensionFilter(this.extensions);
            fileDialog.FileName = this.selectedFileName;
            fileDialog.AddExtension = true;
            // The start location is the validated current path when there is one. An empty result,
            // such as a missing file in open mode, falls back to initialDirectory.
            if (!string.IsNullOrEmpty(this.selectedFileName))
            {
                fileDialog.InitialDirectory = this.selectedFileName;
            }
            else
            {
                fileDialog.InitialDirectory = this.initialDirectory;
            }
            if (this.selectedExtension != null)
            {
                // FilterIndex counts from 1, so list position 0 becomes index 1. An extension not
                // in the list gives IndexOf -1, which becomes 0.
                fileDialog.FilterIndex = this.extensions.IndexOf(this.selectedExtension) + 1;
            }
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                if (this.extensions != null && this.extensions.Count > 0)
                {
                    // Maps the chosen 1-based filter back to its list entry; for example,
                    // FilterIndex 2 picks extensions[1].
                    this.selectedExtension = this.extensions[fileDialog.FilterIndex - 1];
                }
                else
                {
                    // With no configured extensions, the selection is built from the chosen file
                    // itself. For example, "report.csv" gives ".csv" with an empty first argument.
                    this.selectedExtension = new CALDARIX.Helpers.FileExtensionData("", new string[]
					{
						Path.GetExtension(fileDialog.FileName)
					});
                }
                // Text is assigned after selectedExtension, so fileLocationChanged handlers
                // already see the new extension.
                this.Text = fileDialog.FileName;
            }
            fileDialog.Dispose();
        }

        void EventHandler_TextBox_TextChanged(object sender, EventArgs e)
        {
            // Forwards every text change, including those from the dialogs and from the
            // selectedFileName setter.
            this.onFileLocationChanged();
        }
    }
}
