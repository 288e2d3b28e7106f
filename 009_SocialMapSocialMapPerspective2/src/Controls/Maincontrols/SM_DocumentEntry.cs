/*
 * Shows one attached document as a row with a file icon, a clickable name and a delete button, and
 * reads every file detail from a data row that its SM_DocumentView looks up by the control's Name.
 * Clicking the name decodes the stored Base64 content into a temp file and opens it through the
 * shell. When that program exits, a changed file can be read back into the row, after which the
 * change event is raised. The delete button removes the row and this control from the view's top
 * layout panel, then raises the delete event. While a program is open, _Process is non-null and
 * the row's "control" column points to this entry.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// A simple widget that represents some kind of information about a single
    /// attachedfile.
    /// </summary>
    public partial class SM_DocumentEntry : UserControl, IDisposable
    {
        #region Classmembers

        /// <summary>
        /// Set only while a launched program is open; SM_IsFileOpen, the delete button and both
        /// Dispose paths test it.
        /// </summary>
        private Process _Process = null;
        /// <summary>
        /// Must be assigned before any row-backed property, the Load handler or the tooltip is
        /// used, because all of them dereference it.
        /// </summary>
        private SM_DocumentView _DocumentView = null;

        /// <summary>
        /// Rebuilds the tooltip from the current row and open state; any exception while building
        /// or setting it is ignored, leaving the previous tip in place.
        /// </summary>
        public void sm_refreshToolTip()
        {
            try
            {
                _ToolTip.SetToolTip(_linkLabelDateiname, _ToolTipText);
            }
            catch (Exception)
            {
            }
        }

        public ToolTip sm_toolTip
        {
            get { return _ToolTip; }
            set { _ToolTip = value; }
        }

        /// <summary>
        /// Full path of the temp file currently opened, or empty when none is open.
        /// </summary>
        private String _ProcessFile = String.Empty;
        /// <summary>
        /// Path of the program associated with the extension, filled by
        /// SM_IsOtherProgrammInstanceOpen; empty when there is no association.
        /// </summary>
        private String _ExecutionProgramm = String.Empty;
        /// <summary>
        /// Last write time of the temp file taken right after launch; the Exited handler compares
        /// against it to detect edits.
        /// </summary>
        private DateTime _CurrentFileCreationTime = new DateTime();
        #endregion Classmembers

        /// <inheritdoc />
        public SM_DocumentEntry(String DocumentGuid)
        {
            CALDARIX.Helpers.Language.Instance().sm_loadFile("SocialMap.Main.lang.xml");
            InitializeComponent();
            // The document guid becomes Name, which is the key SM_DatenZeile uses to find the row
            // and the id carried by both events.
            this.Name = DocumentGuid;
        }

        #region Event Declarations

        public event SM_DocumentEntryFileChanged SM_DocumentEntryFileChangedEventHandler;

        /// <summary>
        /// Eventhandler FireEvent
        /// Das Objekt  wurde geändert
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileChangedEventHandler(EventArgsDocumentViewChanged e)
        {
            // Raised with Modified only after an edited file has been read back in the Exited
            // handler.
            if (SM_DocumentEntryFileChangedEventHandler != null)
                SM_DocumentEntryFileChangedEventHandler(this, e);
        }

        public event SM_DocumentEntryFileDeleted SM_DocumentEntryFileDeletedEventHandler;

        /// <summary>
        /// Eventhandler FireEvent
        /// Das Objekt  wurde gelöscht
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileDeletedEventHandler(EventArgsDocumentViewChanged e)
        {
            // Raised with Deleted after the row and this control have been removed from the view.
            if (SM_DocumentEntryFileDeletedEventHandler != null)
                SM_DocumentEntryFileDeletedEventHandler(this, e);
        }
        #endregion Event Declarations

        #region Properties

        public DataRow SM_DatenZeile
        {
            get
            {
                // Looked up anew on every access, so each property below reads and writes the
                // current row rather than a cached copy.
                return _DocumentView.sm_perspectiveData.sm_attachedDocuments.SM_GetDocumentRow(this.Name);
            }
        }

        public String SM_FileName
        {
            get { return SM_DatenZeile["filename"].ToString(); }
        }

        public String SM_FileGUID
        {
            get { return SM_DatenZeile["guid"].ToString(); }
        }

        public String SM_FileExtension
        {
            get { return SM_DatenZeile["extension"].ToString(); }
        }

        public String SM_FilePath
        {
            get { return SM_DatenZeile["directory"].ToString(); }
        }

        /// <summary>
        /// Holds the whole file as a Base64 string; SM_WriteTempFile decodes it, and the Exited
        /// handler re-encodes the edited file into it.
        /// </summary>
        public String SM_FileContent
        {
            get { return SM_DatenZeile["content"].ToString(); }
            set { SM_DatenZeile["content"] = value; }
        }

        public DateTime SM_FileCreationTime
        {
            get { return (DateTime)SM_DatenZeile["creationdate"]; }
        }

        public DateTime SM_FileLastWriteTime
        {
            get { return (DateTime)SM_DatenZeile["lastchangedate"]; }
            set { SM_DatenZeile["lastchangedate"] = value; }
        }

        /// <summary>
        /// Compared with the temp file's length on exit, so a size change alone marks the file as
        /// edited.
        /// </summary>
        public Int64 SM_FileSize
        {
            get { return (long)SM_DatenZeile["filesize"]; }
            set { SM_DatenZeile["filesize"] = value; }
        }

        public String SM_FileDescription
        {
            get { return SM_DatenZeile["description"].ToString(); }
            set { SM_DatenZeile["description"] = value; }
        }

        public SM_DocumentView SM_DocumentView
        {
            get { return _DocumentView; }
            set { _DocumentView = value; }
        }

        private String _ToolTipText
        {
            get
            {
                // The last tooltip line shows the localized words.true or words.false depending on
                // whether a program is open.
                String isOpenDescription = (SM_IsFileOpen) ?
                    this.SM_DocumentView.sm_language.SM_GetText("words.true") :
                    this.SM_DocumentView.sm_language.SM_GetText("words.false");

                // {0} is the line break ending each of the six lines; with filename "report" and
                // extension "pdf" the first line reads as the filename label, a colon, then
                // "report.pdf". Sizes pass through convertFileSizeToString and both dates through
                // SM_DateTimeToString.
                return String.Format("{1}: {2}.{3} {0}" +
                                     "{4}: {5} {0}{6}: {7} {0}{8}: {9} {0}" +
                                      "{10}: {11} {0}{12}: {13} {0}",
                                      Environment.NewLine,
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.dateiname"), SM_FileName, SM_FileExtension,
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.ursprungspfad"), SM_FilePath,
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.groesse"), FileFunctions.convertFileSizeToString(SM_FileSize),
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.erstellungsdatum"), SM_Functions.SM_DateTimeToString(SM_FileCreationTime, true),
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.letztebearbeitung"), SM_Functions.SM_DateTimeToString(SM_FileLastWriteTime, true),
                                    this.SM_DocumentView.sm_language.SM_GetText("datei.geoeffnet"), isOpenDescription);
            }
        }

        private String SM_WriteTempFile()
        {

            // Name, guid and extension are joined, e.g. "report", "abc" and "pdf" give
            // "reportabc.pdf" in the temp directory, so two attachments with the same file name
            // get different temp files.
            String tempFile = Path.Combine(SM_Enviroment.getTempDirectory(),
                                String.Format("{0}{1}.{2}", SM_FileName, SM_FileGUID, SM_FileExtension));

            // An empty return signals that decoding or writing failed; the click handler then
            // starts nothing.
            if (CryptFunctions.convertBase64StringToFile(SM_FileContent, tempFile))
            {
                return tempFile;
            }
            
            return String.Empty;
        }

        public Boolean SM_IsFileOpen
        {
            // True from a successful launch until the Exited handler or the delete button clears
            // _Process.
            get { return !(_Process == null); }
        }
        #endregion Properties

        private Boolean SM_SetIconToPictureBox(Icon icon)
        {
            if (icon != null)
            {
                // Icons with zero width or height are treated like a missing icon, so the caller
                // collapses the icon column.
                if (icon.Height > 0 && icon.Width > 0)
                {
                    SM_FileIconPictureBox.BackgroundImage = icon.ToBitmap();
                    SM_FileIconPictureBox.BackgroundImageLayout = ImageLayout.Zoom;
                    return true;
                }
            }

            return false;
        }

        public void SM_Icon()
        {
            // Builds the path from the stored original directory, name and extension and asks the
            // system for that file's icon.
            string file = Path.Combine(SM_FilePath, SM_FileName + "." + SM_FileExtension);

            if (!SM_SetIconToPictureBox(SystemFunctions.getFileIconFor(
                              file,
                              true)))
            {
                // Collapses the 24-pixel icon column so the name label takes over its width.
                tableLayoutPanel1.ColumnStyles[0].Width = 0;
            }

        }

        private Boolean SM_IsOtherProgrammInstanceOpen()
        {
            // The lookup takes the extension with a leading dot, e.g. "pdf" becomes ".pdf".
            _ExecutionProgramm = SystemFunctions.getMainProgramFor("." + SM_FileExtension);

            // An empty result means no associated program, so the user is not warned.
            if (_ExecutionProgramm != String.Empty && SystemFunctions.isApplicationStillRunning(_ExecutionProgramm))
            {
                return true;
            }
            return false;
        }

        #region Events

        /// <summary>
        /// False when nothing was launched, when the process has exited, or when HasExited throws;
        /// the exception is only logged.
        /// </summary>
        private Boolean SM_IsProcessAlive()
        {
            try
            {
                if (_Process == null) return false;

                if (_Process.HasExited) return false;

                if (_Process != null && !_Process.HasExited) return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
            }
            return false;
        }

        private void EventHandler_linkLabelDateiname_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The wait cursor is switched off again on each way out of this handler.
            UseWaitCursor = true;

            // Only left clicks open the file; other buttons just reset the cursor.
            if (e.Button != MouseButtons.Left)
            {
                UseWaitCursor = false;
                return;
            }

            // An already open file is not written again; its window is only brought to the front.
            if (SM_IsProcessAlive())
            {
                SystemFunctions.bringApplicationToFront(_Process.MainWindowHandle);
                UseWaitCursor = false;
                return;
            }
            _ProcessFile = SM_WriteTempFile();
             

            if (_ProcessFile != String.Empty)
            {
                Boolean proceedFurther = false;
                // If another instance of the associated program is running, the user must confirm
                // with Yes to MESSAGE_49 before anything is started.
                if (SM_IsOtherProgrammInstanceOpen())
                {
                    proceedFurther = (MessageBoxFunctions.showMessageBox(SM_Constants.MESSAGE_49, MessageBoxenTypes.QuestionYesNo) ==
                               DialogResult.Yes);
                }
                else
                {
                    proceedFurther = true;
                }

                if (proceedFurther)
                {
                    try
                    {
                        _Process = new Process();
                        _Process.StartInfo.FileName = _ProcessFile;
                        // EnableRaisingEvents is required for Exited to fire, and
                        // SynchronizingObject marshals that handler onto this control's UI thread,
                        // where it shows message boxes and updates the row.
                        _Process.EnableRaisingEvents = true;
                        _Process.SynchronizingObject = this;
                        // Shell execute opens the data file with the program associated with its
                        // extension instead of running it directly.
                        _Process.StartInfo.UseShellExecute = true;
                        _Process.Exited += new EventHandler(EventHandler_Process_Exited);
                        _Process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                        if (!_Process.Start())
                        {
                            MessageBoxFunctions.showMessageBox(SM_Constants.MESSAGE_43);
                        }
                        else
                        {
                            _CurrentFileCreationTime = File.GetLastWriteTime(_ProcessFile);
                            // While the file is open the row's "control" column refers to this
                            // entry; the Exited handler and the delete button set it back to null.
                            SM_DatenZeile["control"] = this;
                            _linkLabelDateiname.LinkVisited = true;
                            sm_refreshToolTip();

                        }
                    }
                    catch (Exception ex)
                    {
                        // the file is not open when its program could not be started
                        _Process = null;
                        // Clearing _Process here keeps SM_IsFileOpen false after a failed start.
                        SM_MessageBoxFunctions.showMessageBox(ex);
                        DebugLogbook.write(ex);
                    }
                }
            }
            UseWaitCursor = false;
        }

        private void EventHandler_Process_Exited(object sender, System.EventArgs e)
        {
            FileInfo fIn = new FileInfo(_ProcessFile);

            // The file counts as changed when it is missing, newer than at launch, or its length
            // differs, e.g. 1000 stored bytes against 1200 on disk prompts even if the timestamp
            // is unchanged.
            if (!fIn.Exists || fIn.LastWriteTime > _CurrentFileCreationTime || fIn.Length != SM_FileSize)
            {
                if (MessageBox.Show(this.SM_DocumentView.sm_language.SM_GetText("Message44"),
                   this.SM_DocumentView.sm_language.SM_GetToolTipText("Message44"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                   MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // A missing temp file cannot be read back, so MESSAGE_50 is shown and the row
                    // is left untouched.
                    if (fIn.Exists)
                    {
                        // Content, write time and size are stored before the temp file is deleted;
                        // a failed delete is only logged.
                        SM_FileContent = CryptFunctions.convertFileToBase64String(_ProcessFile);
                        SM_FileLastWriteTime = fIn.LastWriteTime;
                        SM_FileSize = fIn.Length;

                        try
                        {
                            fIn.Delete();
                        }
                        catch (Exception ex)
                        {
                            DebugLogbook.write(ex);
                        }

                        // Listeners hear about the change only on this accepted path.
                        OnFileChangedEventHandler(new EventArgsDocumentViewChanged(Name, System.Data.DataRowState.Modified));
                    }
                    else
                    {
                        MessageBoxFunctions.showMessageBox(SM_Constants.MESSAGE_50);
                    }
                }
            }
            // This cleanup runs whether or not a change was kept, ending the open state.
            SM_DatenZeile["control"] = null;
            _ProcessFile = String.Empty;
            _Process.Dispose();
            _Process = null;
            try
            {
                sm_refreshToolTip();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
            }
            fIn = null;
        }


        #endregion Events
        protected override void Dispose(bool disposing)
        {
            // While a file is open, nothing is disposed, so the control and its components stay
            // alive until _Process is cleared.
            if (SM_IsFileOpen) return;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EventHandler_DocumentEntry_Load(object sender, System.EventArgs e)
        {
            // The label shows name and extension separated by a space, e.g. "report pdf".
            _linkLabelDateiname.Text = String.Format("{0} {1}", SM_FileName, SM_FileExtension);
        }

        private void EventHandler_ButtonDelete_Click(object sender, EventArgs e)
        {
            String messageLangKey = String.Empty;

            // The prompt text differs depending on whether a program is currently open for this
            // file.
            if(_Process!= null){
                messageLangKey = this.SM_DocumentView.sm_language.SM_GetText("Message45");
            } else {
                messageLangKey = this.SM_DocumentView.sm_language.SM_GetText("Message46");
            }

            // Button2 is the default, so pressing Enter answers No.
            if (MessageBox.Show(messageLangKey, this.SM_DocumentView.sm_language.SM_GetToolTipText("Message45"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                 MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                if (_Process != null)
                {
                    try
                    {
                        // Exited is unhooked before the kill, so the save prompt and cleanup of
                        // the exit handler never run for a document being deleted.
                        _Process.Exited -= new EventHandler(EventHandler_Process_Exited);
                        if (!_Process.HasExited) _Process.Kill();
                        if (_Process != null) _Process.Dispose();
                        _Process = null;
                    }
                    catch (Exception ex)
                    {
                        SM_MessageBoxFunctions.showMessageBox(ex);
                        DebugLogbook.write(ex);
                    }
                }

                if (SM_DatenZeile != null)
                {
                    SM_DatenZeile["control"] = null;
                }

                // The row is removed from the attached documents by this control's Name.
                this.SM_DocumentView.sm_perspectiveData.sm_attachedDocuments.SM_DeleteDocumentRow(this.Name);

                // GetRow returns -1 when the control is not in the panel; then the layout is left
                // alone.
                int rowIndex = this.SM_DocumentView._TableLayoutPanelTop.GetRow(this);

                if (rowIndex >= 0)
                {
                    // The loop then moves each control found in column 0 from the freed row
                    // downward up one row, e.g. removing row 2 moves the entries at rows 3 and 4
                    // to rows 2 and 3.
                    this.SM_DocumentView._TableLayoutPanelTop.Controls.Remove(this);

                    /* Attachments ordnen */
                    for (int i = rowIndex; i < this.SM_DocumentView._TableLayoutPanelTop.RowStyles.Count; i++)
                    {
                        if (this.SM_DocumentView._TableLayoutPanelTop.GetControlFromPosition(0, i) != null)
                        {
                            this.SM_DocumentView._TableLayoutPanelTop.SetRow(this.SM_DocumentView._TableLayoutPanelTop.GetControlFromPosition(0, i), i - 1);
                        }
                    }
                }

                EventArgsDocumentViewChanged eventArgsFileDeleted =
                            new EventArgsDocumentViewChanged(this.Name, System.Data.DataRowState.Deleted);

                // Raised before Dispose so handlers still see this control and its Name.
                OnFileDeletedEventHandler(eventArgsFileDeleted);

                // _Process was cleared above, so the Dispose override does not return early here.
                Dispose(true);
            }
            else
            {
                /* wir bringen die geööffnete Applikation nach Vorne.*/
                if (_Process != null) SystemFunctions.bringApplicationToFront(_Process.MainWindowHandle);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// This explicit re-implementation is reached through an IDisposable reference; the public
        /// Dispose inherited from Component goes through the Dispose(bool) override instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_Process != null)
            {
                try
                {
                    // Asks the program to close its main window, waits up to 1000 ms, kills it if
                    // it is still running, and disposes it only once it has exited.
                    _Process.CloseMainWindow();
                    if (!_Process.HasExited) _Process.WaitForExit(1000);
                    if (!_Process.HasExited) _Process.Kill();
                    if (_Process.HasExited) _Process.Dispose();
                }
                catch (Exception ex)
                {
                    SM_MessageBoxFunctions.showMessageBox(ex);
                    DebugLogbook.write(ex);
                }
            }
            // Calls the inherited Dispose(bool) directly, so the open-file check of the override
            // is not applied on this path.
            base.Dispose(true);
        }
        #endregion
    }
}
