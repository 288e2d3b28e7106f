/*
 * Checks for, downloads and launches program updates. sm_check queries the update web service,
 * compares the online version with the running version, and then looks in the temp folder for a
 * config file and an installer whose version and size match. It sets sm_updateState from these
 * results. sm_showDownloader opens a download dialog; its events record the expected size and
 * version, mark the state Downloading, verify the finished file against the recorded size, save
 * the config, and raise sm_downloadComplete or sm_downloadInComplete. sm_startUpdateProcess runs
 * the updater executable with the application path and installer path. sm_window must be set
 * before sm_check or sm_showDownloader is called.
 */
#region

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.WebServices.Updates;

#endregion

namespace SocialMap.Core.Helpers
{
    /// <summary>
    /// Die Update manager Klasse
    /// </summary>
    public sealed class SM_UpdateManager: IWindow
    {
        /// <summary>
        /// The installer, its manifest and the config file live in the user temp folder; the
        /// executer is looked up next to the application.
        /// </summary>
        public const string INSTALLER_NAME = "socialmal_update.exe";
        public const string INSTALLER_NAME_MANIFEST = "socialmal_update.exe.manifest";
        public const string INSTALLER_CONFIG = "socialmap_update.xml";
        public const string INSTALLER_EXECUTER = "SocialMap.Core.Updater.exe";
        

        /// <summary>
        /// Guards only sm_check, so concurrent checks run one after another; the download handlers
        /// and the start method do not take it.
        /// </summary>
        private readonly Object thislock;
        /// <summary>
        /// The single config instance is shared by both paths. sm_checkLocalConfigFile loads it
        /// from disk, the file-size handler fills it while downloading, and the complete handler
        /// saves it.
        /// </summary>
        private readonly SM_UpdateConfig _updateLocalConfig;
        private SM_DialogUpdateLoader _dialogDownloader;
        private EventHandler sm_downloadCompleteHandler;
        private EventHandler sm_downloadInCompleteHandler; 
        /// <summary>
        /// Holds the Process created by sm_startUpdateProcess until sm_cancelUpdateProcess clears
        /// it; while it is non-null no new launch happens.
        /// </summary>
        private Process _updateProcess;


/// <summary>
		/// Der Download ist erfolgreich beendet worden
		/// </summary>
		public event EventHandler sm_downloadComplete
		{
			// Lock-free subscription: the loop reads the current delegate, builds the combined
			// one, and swaps it in only if no other thread changed the field in the meantime,
			// retrying otherwise.
			add
			{
				EventHandler handler;
				EventHandler newHandler;
				do
				{
					handler = sm_downloadCompleteHandler;
					newHandler = (EventHandler)System.Delegate.Combine(handler, value);
				} while (System.Threading.Interlocked.CompareExchange(ref sm_downloadCompleteHandler, newHandler, handler) != handler);
			}
			// Uses the same compare-and-swap retry loop as add, so a concurrent subscription is
			// never lost.
			remove
			{
				EventHandler handler;
				EventHandler newHandler;
				do
				{
					handler = sm_downloadCompleteHandler;
					newHandler = (EventHandler)System.Delegate.Remove(handler, value);
				} while (System.Threading.Interlocked.CompareExchange(ref sm_downloadCompleteHandler, newHandler, handler) != handler);
			}
		}


		/// <summary>
		/// Der Download wurde abgebrochen oder ist fehlgeschlagen
		/// </summary>
		public event EventHandler sm_downloadInComplete
		{
			// Same lock-free combine loop, here for the failure event.
			add
			{
				EventHandler handler;
				EventHandler newHandler;
				do
				{
					handler = sm_downloadInCompleteHandler;
					newHandler = (EventHandler)System.Delegate.Combine(handler, value);
				} while (System.Threading.Interlocked.CompareExchange(ref sm_downloadInCompleteHandler, newHandler, handler) != handler);
			}
			remove
			{
				EventHandler handler;
				EventHandler newHandler;
				do
				{
					handler = sm_downloadInCompleteHandler;
					newHandler = (EventHandler)System.Delegate.Remove(handler, value);
				} while (System.Threading.Interlocked.CompareExchange(ref sm_downloadInCompleteHandler, newHandler, handler) != handler);
			}
		}

	


		/// <summary>
        /// Der Konstruktor
        /// </summary>
        public SM_UpdateManager()
        {
            
            thislock = new object();
            _updateLocalConfig=new SM_UpdateConfig();
        }


        /// <summary>
        /// Die derzeitige Update Status.
        /// </summary>
        public SM_UpdateStates sm_updateState { get;  private set; }

        /// <summary>
        /// Die Update Daten des Servers
        /// </summary>
        public Update sm_updateOnlineData { get; private set; }

        /// <summary>
        /// Die Heruntergeladene updatedatei
        /// </summary>
        public string sm_downloadedFile { get;  private set; }

        /// <summary>
        /// Das benutzte Fenster
        /// </summary>
        public SM_Window sm_window { get; set; }


        

        

       
        /// <summary>
        /// Prüft die Online updates
        /// </summary>
        /// <returns>true wenn ein neures update verfügbar ist, sonst false</returns>
        private bool sm_checkOnline()
        {
            // Exceptions from the web call or from parsing the version are not caught here. The
            // finally only writes the end log, and the caller sees the exception.
            try
            {
                DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information);
                using (Updates webservice = new Updates())
                {
                    // Timeout is in milliseconds, so an unreachable service fails after about two
                    // seconds.
                    webservice.Timeout = 2000;

                    // Dereferences sm_window and its license, so calling this before sm_window is
                    // assigned throws.
                    sm_updateOnlineData = webservice.getUpdateFor(SM_Application.Name,"2.0",
                        sm_window.sm_license.SM_RegistrationObject.SM_ProductVersionName, SM_Application.ReleaseName);
                    // A null answer from the service is treated like "no newer version".
                    if (sm_updateOnlineData != null)
                    {
                        
                        //Nur wenn was neues da ist zurückgeben
                        if (new Version(sm_updateOnlineData.version) > SM_Application.version)
                        {
                            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information,"ReturnValue = True");
                            return true;
                        }
                        
                    }
                }
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "ReturnValue = False");
                return false;

                

            }
            finally
            {
                DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information);
            }
        }

        /// <summary>
        /// Führt die Updateprüfung durch und aktualisiert die Eigenschaften
        /// </summary>
        /// <returns>der Updatestatus</returns>
        public SM_UpdateStates sm_check()
        {
            // The lock is held for the whole check including the web call, so a second caller
            // waits up to the service timeout.
            lock(thislock)
                try
                {
                    DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "UpdateState before = {0}", sm_updateState);
                    // If sm_checkOnline throws, the state keeps its previous value and the
                    // exception leaves this method after the end log.
                    if (sm_checkOnline())
                    {
                        DebugLogbook.write(LogbookActions.MethodContent,LogbookStates.Information,"Update available");
                        //Es ist ein update da, aber nicht installiert
                        sm_updateState = SM_UpdateStates.NewVersionAvailable;
                        
                        //Checken ob das Update schon runter geladen wurde
                        if (sm_checkLocalConfigFile())
                        {
                            // Die ist die Gleiche Version wie online, dann noch checken ob die Datei da ist
                            if (_updateLocalConfig.sm_version == new Version(sm_updateOnlineData.version))
                            {
                                string file = sm_getLocalInstallerFileLocation();
                                FileInfo info= new FileInfo(file);
                                if (info.Exists)
                                {
                                    if (info.Length == _updateLocalConfig.sm_size)
                                    {
                                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Update file allreday downloaded");
                                        sm_updateState = SM_UpdateStates.ReadyToInstall;
                                        sm_downloadedFile = info.FullName;
                                    }
                                    else
                                    {
                                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information,"Allready dowloaded update file size {0} dosen't match with the size from the configfile{1}. Abborted download?", info.Length, _updateLocalConfig.sm_size);
                                    }
                                }
                                else
                                {
                                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information,"Allready dowload file dosen't exists, but the config file exists. whats happen?");
                                }

                            }
                            else
                            {
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Allready downloaded file({0}) is older than the version ({1}) in the internet", _updateLocalConfig.sm_version, sm_updateOnlineData.version);
                            }
                        }
                        else
                        {
                            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "No (complete) downloaded update file found");
                            
                        }
                    }
                    else
                    {
                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "No update available");
                        //Keine updates verfügbar
                        sm_updateState = SM_UpdateStates.AllreadyUpToDate;

                    }
                    // The returned value is also kept in sm_updateState for the start method and
                    // the download handlers.
                    return sm_updateState;
                }
                finally
                {
                    DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information, "UpdateState = {0}", sm_updateState);
                }


            


        }

        /// <summary>
        /// Prüft ob die update configdatei existiert
        /// </summary>
        private bool sm_checkLocalConfigFile()
        {
            // A missing config file simply yields false without touching _updateLocalConfig.
            string filename = sm_getLocalConfigFileLocation();
            if (File.Exists(filename))
            {
                try
                {
                    // A failed load without an exception also ends in the final false.
                    if (_updateLocalConfig.sm_loadFile(filename))
                    {
                        //Nur wenn die Version der XML größer ist als die in der datei, ist ein downloadvorgang notwendig
                        return (_updateLocalConfig.sm_version > SM_Application.version);


                    }
                }
                catch (Exception ex)
                {
                    // Load errors are logged and shown to the user, then treated as "no usable
                    // download".
                    DebugLogbook.write(ex);
                    SM_MessageBoxFunctions.showMessageBox(ex, true);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Die Position des Update Ausführers in der lokalen Version
        /// </summary>
        private string sm_getLocalInstallExecuterLocation()
        {
            return Path.Combine(SM_Application.StartupPath, INSTALLER_EXECUTER);
        }

        /// <summary>
        /// Die Position der Update Installationsdatei in der lokalen Version
        /// </summary>
        private string sm_getLocalInstallerFileLocation()
        {
            // The installer is always saved under the same fixed name in the temp folder, so a new
            // download replaces an older one.
            return Path.Combine(Path.GetTempPath(), INSTALLER_NAME);
        }
        /// <summary>
        /// Die Position der Manifestdatei der Update Installationsdatei in der lokalen Version
        /// </summary>
        private string sm_getLocalInstallerManifestFileLocation()
        {
            return Path.Combine(Path.GetTempPath(), INSTALLER_NAME_MANIFEST);
        }

        /// <summary>
        /// Die Position der Update ConfigDatei in der lokalen Version
        /// </summary>
        private string sm_getLocalConfigFileLocation()
        {
            return Path.Combine(Path.GetTempPath(),INSTALLER_CONFIG);
        }
        /// <summary>
        /// Writes the constant manifest XML to the manifest path beside the installer in the temp
        /// folder.
        /// </summary>
        private void sm_writeManifestFile()
        {
            const string MANIFEST =
                "<trustInfo xmlns=\"urn:0073chemas-microsoft-com:asm.v3\">\n" +
                "<security><requestedPrivileges>\n" +
                "<requestedExecutionLevel level=\"highestAvailable\" UIAccess=\"true\" />\n" +
                "</requestedPrivileges>\n" +
                "</security>\n" +
                "</trustInfo> ";
            FileFunctions.writeFile(MANIFEST, sm_getLocalInstallerManifestFileLocation());

        }
        /// <summary>
        /// Raises sm_downloadComplete with this manager as sender, if anyone subscribed.
        /// </summary>
        private void onDownloadComplete()
        {
            if (sm_downloadCompleteHandler != null) sm_downloadCompleteHandler(this, EventArgs.Empty);
            
        }
        /// <summary>
        /// Raises sm_downloadInComplete with this manager as sender, if anyone subscribed.
        /// </summary>
        private void onDownloadInComplete()
        {
            if (sm_downloadInCompleteHandler != null) sm_downloadInCompleteHandler(this, EventArgs.Empty);
        }

        #region Right Checker

        /// <summary>
        /// Checkt ob der angemeldete Nutzer SM Admin ist 
        /// </summary>
        public bool sm_isSocialMapAdministrator
        {
            get
            {
                // Without a window there is no user context, so the answer is false.
                if (sm_window==null) return false;
                // Checks whether the current user holds the right identified by this fixed GUID.
                return sm_window.sm_data.sm_userData.sm_currentUser.sm_existsRight("611ae161-06c0-4efe-bd40-785522aa9e7d");
            }
        }

        /// <summary>
        /// Checkt ob der angemeldete Windows Benutzer Administrator rechte hat
        /// </summary>
        public bool sm_isWindowsAdministrator
        {
            get
            {
                return UserFunctions.isAdministrator();
            }
            
        }

        #endregion
        #region Updater

        /// <summary>
        /// Zeigt den Downlaoder an
        /// </summary>
        /// <param name="AsDialog">Der updater soll als dialog angezeigt werden (sperrt alle anderen dialog)</param>
        public void sm_showDownloader(bool AsDialog = false)
        {
            // Only one downloader exists at a time. Further calls do nothing until the FormClosed
            // handler sets the field back to null.
            if (_dialogDownloader == null)
            {
                // The proxy is created here only so that the dialog receives its Credentials; the
                // proxy is disposed when this block ends.
                using (Updates webservice = new Updates())
                {

                    DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information);
                    _dialogDownloader = new SM_DialogUpdateLoader();
                    _dialogDownloader.sm_window = sm_window;
                    // Uses the data from the last successful sm_check; the file-size handler later
                    // reads its version, so sm_check must have found an update first.
                    _dialogDownloader.sm_updateData = sm_updateOnlineData;
                    _dialogDownloader.sm_downloadLocalFile = sm_getLocalInstallerFileLocation();
                    // As a modal dialog the window gets no taskbar button and no minimize box.
                    _dialogDownloader.ShowInTaskbar = !AsDialog;
                    _dialogDownloader.sm_credentials = webservice.Credentials;
                    _dialogDownloader.MinimizeBox = !AsDialog;
                    _dialogDownloader.sm_downloadFileSizeRecieved += EventHandler_DialogUpdateLoader_downloadFileSizeRecieved;
                    _dialogDownloader.sm_downloadProgressChanged += EventHandler_DialogUpdateLoader_DownloadProgressChanged;
                    _dialogDownloader.sm_downloadComplete += EventHandler_DialogUpdateLoader_DownloadComplete;
                    _dialogDownloader.FormClosed += EventHandler_DialogUpdateLoader_FormClosed;
                    // The actual Show or ShowDialog call goes through sm_window.execute, so how
                    // and when it runs depends on that method.
                    sm_window.execute(
                        delegate()
                        {
                            if (AsDialog)
                            {
                                _dialogDownloader.ShowDialog();
                            }
                            else
                            {
                                _dialogDownloader.Show();
                            }
                        });
                }
                DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information);

            }
        }

        /// <summary>
        /// Beendet den Updateprozess von anderen Prozessen
        /// </summary>
        public bool sm_cancelUpdateProcess()
        {
            // Returns true only when a Process object was held.
            if (_updateProcess != null)
            {
                DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information);
                // Process.Close frees the component's resources but does not end the running
                // process.
                _updateProcess.Close();
                _updateProcess.Dispose();
                // Clearing the field lets sm_startUpdateProcess launch again.
                _updateProcess = null;
                DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Startet das Update
        /// </summary>
        /// <returns>true wenn das Update installiert werden kann, sonst false</returns>
        public bool sm_startUpdateProcess()
        {
                // Returns true whenever the state is ReadyToInstall, even if no process was
                // started because one is still held or the start failed.
                if (sm_updateState == SM_UpdateStates.ReadyToInstall)
                {
                    if (_updateProcess == null)
                    {
                        try
                        {
                            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information);
                                
                            // The using block disposes the Process right after Start, but the
                            // field keeps the reference. Later calls therefore skip the launch
                            // until sm_cancelUpdateProcess clears it.
                            using (_updateProcess = new Process())
                            {
                                _updateProcess.StartInfo.FileName = sm_getLocalInstallExecuterLocation();
                                // Both paths are wrapped in double quotes so that spaces inside
                                // them survive as single arguments.
                                _updateProcess.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\"",
                                                                                    SM_Application.ExecutablePath,
                                                                                    sm_getLocalInstallerFileLocation());
                                // Without the shell, FileName must name the executable itself.
                                // ErrorDialog false keeps Windows from showing its own dialog when
                                // the start fails.
                                _updateProcess.StartInfo.UseShellExecute = false;
                                _updateProcess.StartInfo.ErrorDialog = false;
                                _updateProcess.Start();
                            }
                            DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information);
                            
                        }
                        catch (Exception ex)
                        {
                            // Start errors are logged and shown, and are not passed on to the
                            // caller.
                            DebugLogbook.write(ex);
                            SM_MessageBoxFunctions.showMessageBox(ex, true);
                        }
                    }
                    return true;
                }
                return false;
            
        }

        #endregion
        #region EventHanlder
        /// <summary>
        /// Runs when the downloader closes, for any reason.
        /// </summary>
        private void EventHandler_DialogUpdateLoader_FormClosed(object sender, FormClosedEventArgs e)
        {
            DebugLogbook.write(LogbookActions.EventHandlerStart,LogbookStates.Information);
            _dialogDownloader.sm_downloadFileSizeRecieved -= EventHandler_DialogUpdateLoader_downloadFileSizeRecieved;
            _dialogDownloader.FormClosed -= EventHandler_DialogUpdateLoader_FormClosed;

            _dialogDownloader.sm_downloadProgressChanged -= EventHandler_DialogUpdateLoader_DownloadProgressChanged;

            // sm_downloadComplete is raised here, only after the window has closed and only if the
            // complete handler had verified the file.
            if (sm_updateState == SM_UpdateStates.ReadyToInstall)
            {
                onDownloadComplete();
            }
            _dialogDownloader.Dispose();
            // Resetting the field lets sm_showDownloader open a fresh dialog.
            _dialogDownloader = null;
            DebugLogbook.write(LogbookActions.EventHandlerEnd, LogbookStates.Information);
           

        }
        /// <summary>
        /// Verifies the finished download against the size recorded by the file-size handler.
        /// </summary>
        void EventHandler_DialogUpdateLoader_DownloadComplete(object sender, EventArgs e)
        {
            DebugLogbook.write(LogbookActions.EventHandlerStart, LogbookStates.Information);
            //Die Datei und die Größe überprüfen
            FileInfo info= new FileInfo(sm_getLocalInstallerFileLocation());
            if (info.Exists)
            {
                // A length differing from the announced size (for example a cut-off transfer)
                // leaves the state as it was and raises sm_downloadInComplete.
                if (info.Length == _updateLocalConfig.sm_size)
                {
                    sm_downloadedFile = info.FullName;
                    sm_updateState = SM_UpdateStates.ReadyToInstall;
                    _updateLocalConfig.sm_downloadEnd = DateTime.Now;
                    // Saving the config lets sm_check on a later run find this installer and
                    // report ReadyToInstall without downloading again.
                    _updateLocalConfig.sm_saveFile(sm_getLocalConfigFileLocation());
                }
                else
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "Size  \"{1}\" of UpdateFile \"{0}\" didn't match with config size \"{2}\"", sm_getLocalInstallerFileLocation(), info.Length, _updateLocalConfig.sm_size);
                    onDownloadInComplete();
                }
            }
            else
            {
                onDownloadInComplete();
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "UpdateFile \"{0}\" didn't exists", sm_getLocalInstallerFileLocation());
                
            }
            
            DebugLogbook.write(LogbookActions.EventHandlerEnd, LogbookStates.Information);
        }

        
        void EventHandler_DialogUpdateLoader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Any progress report sets Downloading. No handler here sets a different state on
            // failure, so a failed download stays in this state.
            sm_updateState = SM_UpdateStates.Downloading;
        }

        /// <summary>
        /// Fires before the file arrives and records the expected size, version and start time; the
        /// DownloadComplete check and the saved config rely on these values.
        /// </summary>
        void EventHandler_DialogUpdateLoader_downloadFileSizeRecieved(object sender, EventArgs e)
        {
            DebugLogbook.write(LogbookActions.EventHandlerStart, LogbookStates.Information, "Update Size = {0}, Version = {1}", _dialogDownloader.sm_downloadSize, sm_updateOnlineData.version);
            _updateLocalConfig.sm_downloadStart = DateTime.Now;
            _updateLocalConfig.sm_size = _dialogDownloader.sm_downloadSize;
            // Needs sm_updateOnlineData from sm_check; if it is null this throws.
            _updateLocalConfig.sm_version=new Version(sm_updateOnlineData.version);
            
            DebugLogbook.write(LogbookActions.EventHandlerEnd, LogbookStates.Information);
        }


        #endregion

        /// <summary>
        /// Löscht die ConfigFile
        /// </summary>
        public bool sm_deleteConfigFile()
        {
            // Returns true when the file is gone afterwards, including when it never existed.
            // File.Delete throws if the file is locked, and that exception reaches the caller.
            string filename = sm_getLocalConfigFileLocation();
            if (File.Exists(filename))
            {
                File.Delete(filename);

            }
            return (File.Exists(filename) == false);
        }
        /// <summary>
        /// Löscht den heruntergeladenen Installer
        /// </summary>
        public bool sm_deleteInstaller()
        {
            // Same contract as sm_deleteConfigFile: true means no installer is left in the temp
            // folder.
            string filename = sm_getLocalInstallerFileLocation();
            if (File.Exists(filename))
            {
                File.Delete(filename);

            }
            return (File.Exists(filename) == false);
        }
    }
}
