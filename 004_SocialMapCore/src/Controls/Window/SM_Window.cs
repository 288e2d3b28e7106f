/*
 * Main application form: it runs the startup flow, hosts exchangeable perspective plugins in a
 * central panel and handles closing. The constructor shows either only the start-arguments dialog
 * or the logon dialog, and the logon dialog's data object becomes sm_data. The Load handler then
 * loads the data, restores window settings and status bar texts, shows the current perspective,
 * checks registration and queues the online-update and license-update checks on a thread-pool
 * thread. Switching perspectives rebuilds the main menu and toolbar from the plugin's items around
 * the fixed Info menu and the perspective dropdown. Code running off the UI thread reaches
 * controls through execute, which invokes synchronously. Closing goes through sm_close, which
 * needs every perspective's consent, saves user settings, logs out, disposes the data and exits;
 * Dispose only acts once that consent has set _sm_allowClose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;

using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using CALDARIX.Functions;

using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Data;
using SocialMap.Core.Data.Tables.Managers;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.Registration;
using System.Threading;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Helpers;
using SocialMap.Core.Controls.Dialogs.Forms;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Properties;

namespace SocialMap.Core.Controls.Window
{
    /// <summary>
    /// Mainwindow as base for the Singletonarchitecture
    /// </summary>
    public sealed class SM_Window : Form
    {
        #region SM_BASE_VARIABLES_AND CONSTANTS

        /// <summary>
        /// contains all used files for language loading
        /// </summary>
        private StringCollection _languageFiles = new StringCollection();

        /// <summary>
        /// Maximumlength for text on window
        /// </summary>
        private const Int32 MAXLENGTH_WINDOWTEXT = 50;

        /// <summary>
        /// When true, sm_waitOnLayout and sm_waitOnLayoutForPutInPanel also call
        /// SystemFunctions.suspendLayout and resumeLayout, on the window or on the perspective
        /// panel, besides the form's own SuspendLayout and ResumeLayout. It is read and written
        /// through sm_useSystemLayoutSuspend.
        /// </summary>
        protected Boolean _sm_useSystemLayoutSuspend = true;

        #endregion SM_BASE_VARIABLES_AND CONSTANTS

        #region SM_VARIABLES

        /// <summary>
        /// contains all textboxes it was added to. Needed for cleaning.
        /// </summary>
        private List<System.Windows.Forms.TextBox> listadded = new List<System.Windows.Forms.TextBox>();

        /// <summary>
        /// Variable for text base
        /// </summary>
        private String _Text = String.Empty;

        /// <summary>
        /// Created on the first debug save and then kept, so each later save starts in the folder
        /// of the file chosen last time (see sm_debugSaveCoreFile).
        /// </summary>
        private SaveFileDialog _debugFileSaveDialog;
        /// <summary>
        /// Debug window over the element data. It is reused while alive, and recreated when it is
        /// null, disposed or disposing, or after a failed Show reset it to null.
        /// </summary>
        private SM_CoreDataSetWindow _coreDataSetWindow;
        /// <summary>
        /// Toolbar button shown for trial and demo licenses. It is created once by
        /// sm_checkTrialDemoNoticeOnToolStrip, and sm_showPerspective adds it back after each
        /// toolbar rebuild for as long as it stays enabled.
        /// </summary>
        private MenuButtonItemCALDARIX _toolStripButton_trialDemoNotice;
        /// <summary>
        /// Backing field of sm_updateManager, filled on first access. The download event handlers
        /// are attached to this same instance.
        /// </summary>
        private SM_UpdateManager _sm_updateManager;
        /// <summary>
        /// Result of the logon dialog in the constructor; readonly, so only the constructor sets
        /// it. It stays false in the info-only start and after a failed logon, and
        /// EventHandler_Load then hides the form, disposes any data and closes.
        /// </summary>
        private readonly Boolean _startWindow;
        /// <summary>
        /// Nullable so that the first assignment always counts as a change: null != false is true,
        /// so the first sm_waitOnLayout = false still runs ResumeLayout and resets the cursor.
        /// </summary>
        private Boolean? _sm_waitOnLayout;
        /// <summary>
        /// Same three-state rule as _sm_waitOnLayout, used for the perspective panel while
        /// sm_showPerspective swaps plugin content.
        /// </summary>
        private Boolean? _sm_waitOnLayoutForPutInPanel;
        /// <summary>
        /// Backing field of sm_commandManager, created on first access.
        /// </summary>
        private SM_CommandManager _sm_commandManager;
        /// <summary>
        /// Backing field of sm_stringCollection; one instance shared by every text box registered
        /// through sm_addStringCollectionToTextBox.
        /// </summary>
        private AutoCompleteStringCollection _sm_stringCollection;
        /// <summary>
        /// Stays null until sm_loadPerspectivities runs. sm_showPerspectivities tests for null so
        /// plugins are loaded only once, and sm_close skips the consent loop while it is null.
        /// </summary>
        private List<IPerspectivePlugin> _sm_perspectivePlugins;
        /// <summary>
        /// Set to true in sm_close, and kept true only when every perspective's sm_close agrees.
        /// Dispose does nothing while this is false, so the form and its components survive any
        /// earlier dispose call.
        /// </summary>
        public Boolean _sm_allowClose;
        /// <summary>
        /// When true, EventHandler_Load skips restoring size, position and window state and skips
        /// filling the status bar labels.
        /// </summary>
        private Boolean _LoadFromDLL;
        /// <summary>
        /// When set, the Info menu's about entry calls this listener instead of showing the
        /// built-in about box.
        /// </summary>
        private IAboutBoxOpenListener _sm_aboutBoxListener;
        /// <summary>
        /// Set only in sm_showLoginWindow from the logon dialog's data. While it is null,
        /// sm_language returns null and sm_isAlive is false, so handlers that check sm_isAlive do
        /// nothing.
        /// </summary>
        private SM_Data _DatenBasis;
        /// <summary>
        /// Re-entry guard of sm_close. It is set at the start of a close, reset to false when a
        /// perspective refuses, and read by sm_isDisposed.
        /// </summary>
        private Boolean _sm_isDisposed;
        /// <summary>
        /// Backing field of sm_progressBar; the handler wraps _progressbarStatusBar and is created
        /// on first access.
        /// </summary>
        private ProgressbarHandler _sm_progressBar;

        #endregion SM_VARIABLES

        #region SM_DESIGNER

        /// <summary>
        /// Container that owns the StyleManager; Dispose releases it only when closing is allowed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_OnlineUpdate;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_Registration;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_Manuels;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_Website;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_BuyIt;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info_Info;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Debug;
        private MenuButtonItemCALDARIX _ToolStripMenuItem_Info;
        /// <summary>
        /// Main menu bar. sm_showPerspective clears it on every switch, inserts the plugin's items
        /// and then appends _ToolStripMenuItem_Info, so the Info menu always ends up last.
        /// </summary>
        private Bar _menuStrip;
        /// <summary>
        /// Toolbar that sm_showPerspective clears and refills in a fixed order: perspective
        /// dropdown, then plugin items, then the trial or demo notice.
        /// </summary>
        private Bar _toolStrip;
        /// <summary>
        /// Fill-docked panel between the top bars and the status bar where perspective plugins
        /// place their controls. It is exposed through sm_perspectivePutInControl,
        /// sm_clientRectangle, sm_paintBackGround and sm_setBackGroundImage.
        /// </summary>
        private System.Windows.Forms.Panel _panelPerspectivePutIn;
        private Bar _statusBar;
        private ItemContainer _itemContainer1;
        private LabelItem _labelStatusBarUser;
        private LabelItem _labelStatusBarStation;
        private LabelItem _labelStatusBarLoginTime;
        private LabelItem _labelStatusBarPosition;
        private LabelItem _labelStatusBarInfo;
        private ProgressBarItem _progressbarStatusBar;
        /// <summary>
        /// Drives the look of every bar styled StyleManagerControlled; the debug Styles menu
        /// changes its ManagerStyle at run time.
        /// </summary>
        private StyleManager _styleManager;

        /// <summary>
        /// releases the resources only if closing is allowed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Both the component cleanup and base.Dispose are skipped while _sm_allowClose is
            // false. It turns true only inside sm_close after all perspectives agreed, so a
            // dispose call before that leaves the form usable.
            if (_sm_allowClose)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Designer-built layout of the form. Menu items carry a translation key and namespace for
        /// the language files. OnlineUpdate and Manuels start disabled and Debug starts hidden; the
        /// constructor, sm_showPerspective and the Info dropdown handler change that later.
        /// FormClosing is routed to EventHandler_FormClosing, so every user close goes through
        /// sm_close.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_Window));
            this._menuStrip = new DevComponents.DotNetBar.Bar();
            this._ToolStripMenuItem_Info = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_OnlineUpdate = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_Registration = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_BuyIt = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_Manuels = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_Website = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Info_Info = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._ToolStripMenuItem_Debug = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();
            this._toolStrip = new DevComponents.DotNetBar.Bar();
            this._panelPerspectivePutIn = new System.Windows.Forms.Panel();
            this._statusBar = new DevComponents.DotNetBar.Bar();
            this._itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this._labelStatusBarUser = new DevComponents.DotNetBar.LabelItem();
            this._labelStatusBarStation = new DevComponents.DotNetBar.LabelItem();
            this._labelStatusBarLoginTime = new DevComponents.DotNetBar.LabelItem();
            this._labelStatusBarPosition = new DevComponents.DotNetBar.LabelItem();
            this._labelStatusBarInfo = new DevComponents.DotNetBar.LabelItem();
            this._progressbarStatusBar = new DevComponents.DotNetBar.ProgressBarItem();
            this._styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._menuStrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toolStrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._statusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // _menuStrip
            // 
            this._menuStrip.AccessibleDescription = "DotNetBar Bar (_menuStrip)";
            this._menuStrip.AccessibleName = "DotNetBar Bar";
            this._menuStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this._menuStrip.CanAutoHide = false;
            this._menuStrip.CanCustomize = false;
            this._menuStrip.CanDockBottom = false;
            this._menuStrip.CanDockLeft = false;
            this._menuStrip.CanDockRight = false;
            this._menuStrip.CanDockTab = false;
            this._menuStrip.CanDockTop = false;
            this._menuStrip.CanReorderTabs = false;
            this._menuStrip.CanUndock = false;
            this._menuStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._menuStrip.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._ToolStripMenuItem_Info});
            this._menuStrip.ItemSpacing = 8;
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.MenuBar = true;
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.RoundCorners = false;
            this._menuStrip.Size = new System.Drawing.Size(792, 24);
            this._menuStrip.Stretch = true;
            this._menuStrip.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._menuStrip.TabIndex = 0;
            this._menuStrip.TabStop = false;
            this._menuStrip.Text = "Menu";
            // 
            // _ToolStripMenuItem_Info
            // 
            this._ToolStripMenuItem_Info.Name = "_ToolStripMenuItem_Info";
            this._ToolStripMenuItem_Info.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._ToolStripMenuItem_Info_OnlineUpdate,
            this._ToolStripMenuItem_Info_Registration,
            this._ToolStripMenuItem_Info_BuyIt,
            this._ToolStripMenuItem_Info_Manuels,
            this._ToolStripMenuItem_Info_Website,
            this._ToolStripMenuItem_Info_Info,
            this._ToolStripMenuItem_Debug});
            this._ToolStripMenuItem_Info.Text = "info";
            this._ToolStripMenuItem_Info.toolTipText = "";
            this._ToolStripMenuItem_Info.translationKey = "info";
            this._ToolStripMenuItem_Info.translationNameSpace = "mainmenu";
            this._ToolStripMenuItem_Info.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.EventHandler_ToolStripMenuItem_Info_DropDownOpening);
            // 
            // _ToolStripMenuItem_Info_OnlineUpdate
            // 
            this._ToolStripMenuItem_Info_OnlineUpdate.Enabled = false;
            this._ToolStripMenuItem_Info_OnlineUpdate.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_SearchWeb16x16;
            this._ToolStripMenuItem_Info_OnlineUpdate.Name = "_ToolStripMenuItem_Info_OnlineUpdate";
            this._ToolStripMenuItem_Info_OnlineUpdate.Text = "onlineupdate";
            this._ToolStripMenuItem_Info_OnlineUpdate.toolTipText = "";
            this._ToolStripMenuItem_Info_OnlineUpdate.translationKey = "onlineupdate";
            this._ToolStripMenuItem_Info_OnlineUpdate.translationNameSpace = "mainmenu.info";
            this._ToolStripMenuItem_Info_OnlineUpdate.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_OnlineUpdate_Click);
            // 
            // _ToolStripMenuItem_Info_Registration
            // 
            this._ToolStripMenuItem_Info_Registration.BeginGroup = true;
            this._ToolStripMenuItem_Info_Registration.Name = "_ToolStripMenuItem_Info_Registration";
            this._ToolStripMenuItem_Info_Registration.Text = "registration";
            this._ToolStripMenuItem_Info_Registration.toolTipText = "";
            this._ToolStripMenuItem_Info_Registration.translationKey = "registration";
            this._ToolStripMenuItem_Info_Registration.translationNameSpace = "mainmenu.info";
            this._ToolStripMenuItem_Info_Registration.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Registration_Click);
            // 
            // _ToolStripMenuItem_Info_BuyIt
            // 
            this._ToolStripMenuItem_Info_BuyIt.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this._ToolStripMenuItem_Info_BuyIt.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripMenuItem_Info_BuyIt.Image")));
            this._ToolStripMenuItem_Info_BuyIt.Name = "_ToolStripMenuItem_Info_BuyIt";
            this._ToolStripMenuItem_Info_BuyIt.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
            this._ToolStripMenuItem_Info_BuyIt.Text = "buy";
            this._ToolStripMenuItem_Info_BuyIt.toolTipText = "";
            this._ToolStripMenuItem_Info_BuyIt.translationKey = "buy";
            this._ToolStripMenuItem_Info_BuyIt.translationNameSpace = "mainmenu.info";
            this._ToolStripMenuItem_Info_BuyIt.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Info_BuyIt_Click);
            // 
            // _ToolStripMenuItem_Info_Manuels
            // 
            this._ToolStripMenuItem_Info_Manuels.BeginGroup = true;
            this._ToolStripMenuItem_Info_Manuels.Enabled = false;
            this._ToolStripMenuItem_Info_Manuels.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_BookOpen16x16;
            this._ToolStripMenuItem_Info_Manuels.Name = "_ToolStripMenuItem_Info_Manuels";
            this._ToolStripMenuItem_Info_Manuels.Text = "Manuels";
            this._ToolStripMenuItem_Info_Manuels.toolTipText = "";
            this._ToolStripMenuItem_Info_Manuels.translationKey = "manuels";
            this._ToolStripMenuItem_Info_Manuels.translationNameSpace = "mainmenu.info";
            // 
            // _ToolStripMenuItem_Info_Website
            // 
            this._ToolStripMenuItem_Info_Website.BeginGroup = true;
            this._ToolStripMenuItem_Info_Website.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Web16x16;
            this._ToolStripMenuItem_Info_Website.Name = "_ToolStripMenuItem_Info_Website";
            this._ToolStripMenuItem_Info_Website.Text = "website";
            this._ToolStripMenuItem_Info_Website.toolTipText = "";
            this._ToolStripMenuItem_Info_Website.translationKey = "website";
            this._ToolStripMenuItem_Info_Website.translationNameSpace = "mainmenu.info";
            this._ToolStripMenuItem_Info_Website.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Website_Click);
            // 
            // _ToolStripMenuItem_Info_Info
            // 
            this._ToolStripMenuItem_Info_Info.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_HelpBlue16x16;
            this._ToolStripMenuItem_Info_Info.Name = "_ToolStripMenuItem_Info_Info";
            this._ToolStripMenuItem_Info_Info.Text = "info";
            this._ToolStripMenuItem_Info_Info.toolTipText = "";
            this._ToolStripMenuItem_Info_Info.translationKey = "info";
            this._ToolStripMenuItem_Info_Info.translationNameSpace = "mainmenu.info";
            this._ToolStripMenuItem_Info_Info.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_InfoBox_Click);
            // 
            // _ToolStripMenuItem_Debug
            // 
            this._ToolStripMenuItem_Debug.BeginGroup = true;
            this._ToolStripMenuItem_Debug.Enabled = false;
            this._ToolStripMenuItem_Debug.Name = "_ToolStripMenuItem_Debug";
            this._ToolStripMenuItem_Debug.Text = "Debug";
            this._ToolStripMenuItem_Debug.toolTipText = "";
            this._ToolStripMenuItem_Debug.Visible = false;
            // 
            // _toolStrip
            // 
            this._toolStrip.AccessibleDescription = "Toolbar (_toolStrip)";
            this._toolStrip.AccessibleName = "Toolbar";
            this._toolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this._toolStrip.AutoCreateCaptionMenu = false;
            this._toolStrip.CanAutoHide = false;
            this._toolStrip.CanCustomize = false;
            this._toolStrip.CanDockBottom = false;
            this._toolStrip.CanDockLeft = false;
            this._toolStrip.CanDockRight = false;
            this._toolStrip.CanDockTab = false;
            this._toolStrip.CanDockTop = false;
            this._toolStrip.CanReorderTabs = false;
            this._toolStrip.CanUndock = false;
            this._toolStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._toolStrip.DockLine = 1;
            this._toolStrip.ItemSpacing = 8;
            this._toolStrip.Location = new System.Drawing.Point(0, 24);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.RoundCorners = false;
            this._toolStrip.SaveLayoutChanges = false;
            this._toolStrip.Size = new System.Drawing.Size(792, 25);
            this._toolStrip.Stretch = true;
            this._toolStrip.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._toolStrip.TabIndex = 1;
            this._toolStrip.TabStop = false;
            this._toolStrip.Text = "Toolbar";
            // 
            // _panelPerspectivePutIn
            // 
            this._panelPerspectivePutIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelPerspectivePutIn.Location = new System.Drawing.Point(0, 49);
            this._panelPerspectivePutIn.Name = "_panelPerspectivePutIn";
            this._panelPerspectivePutIn.Size = new System.Drawing.Size(792, 494);
            this._panelPerspectivePutIn.TabIndex = 2;
            // 
            // _statusBar
            // 
            this._statusBar.AccessibleDescription = "DotNetBar Bar (_statusBar)";
            this._statusBar.AccessibleName = "DotNetBar Bar";
            this._statusBar.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this._statusBar.AntiAlias = true;
            this._statusBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this._statusBar.CanCustomize = false;
            this._statusBar.CanDockLeft = false;
            this._statusBar.CanDockRight = false;
            this._statusBar.CanDockTab = false;
            this._statusBar.CanDockTop = false;
            this._statusBar.CanReorderTabs = false;
            this._statusBar.CanUndock = false;
            this._statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._statusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this._statusBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._itemContainer1,
            this._labelStatusBarLoginTime,
            this._labelStatusBarPosition,
            this._labelStatusBarInfo,
            this._progressbarStatusBar});
            this._statusBar.ItemSpacing = 4;
            this._statusBar.Location = new System.Drawing.Point(0, 543);
            this._statusBar.Name = "_statusBar";
            this._statusBar.RoundCorners = false;
            this._statusBar.Size = new System.Drawing.Size(792, 23);
            this._statusBar.Stretch = true;
            this._statusBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._statusBar.TabIndex = 0;
            this._statusBar.TabStop = false;
            this._statusBar.Text = "StatusBar";
            // 
            // _itemContainer1
            // 
            this._itemContainer1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._itemContainer1.BackgroundStyle.BorderBottomWidth = 1;
            this._itemContainer1.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this._itemContainer1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._itemContainer1.BackgroundStyle.BorderLeftWidth = 1;
            this._itemContainer1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._itemContainer1.BackgroundStyle.BorderRightWidth = 1;
            this._itemContainer1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._itemContainer1.BackgroundStyle.BorderTopWidth = 1;
            this._itemContainer1.BackgroundStyle.Class = "";
            this._itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._itemContainer1.ItemSpacing = 4;
            this._itemContainer1.Name = "_itemContainer1";
            this._itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._labelStatusBarUser,
            this._labelStatusBarStation});
            // 
            // _labelStatusBarUser
            // 
            this._labelStatusBarUser.BorderSide = DevComponents.DotNetBar.eBorderSide.Left;
            this._labelStatusBarUser.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this._labelStatusBarUser.CanCustomize = false;
            this._labelStatusBarUser.Height = 16;
            this._labelStatusBarUser.Name = "_labelStatusBarUser";
            this._labelStatusBarUser.ShowSubItems = false;
            this._labelStatusBarUser.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this._labelStatusBarUser.Text = "user";
            this._labelStatusBarUser.DoubleClick += new System.EventHandler(this.EventHandler_statusStripUserLabel_DoubleClick);
            // 
            // _labelStatusBarStation
            // 
            this._labelStatusBarStation.BorderSide = DevComponents.DotNetBar.eBorderSide.Left;
            this._labelStatusBarStation.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this._labelStatusBarStation.Height = 16;
            this._labelStatusBarStation.Name = "_labelStatusBarStation";
            this._labelStatusBarStation.ShowSubItems = false;
            this._labelStatusBarStation.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this._labelStatusBarStation.Text = "station";
            this._labelStatusBarStation.DoubleClick += new System.EventHandler(this.EventHandler_statusStripStationLabel_DoubleClick);
            // 
            // _labelStatusBarLoginTime
            // 
            this._labelStatusBarLoginTime.BorderSide = DevComponents.DotNetBar.eBorderSide.Left;
            this._labelStatusBarLoginTime.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this._labelStatusBarLoginTime.CanCustomize = false;
            this._labelStatusBarLoginTime.Height = 16;
            this._labelStatusBarLoginTime.Name = "_labelStatusBarLoginTime";
            this._labelStatusBarLoginTime.ShowSubItems = false;
            this._labelStatusBarLoginTime.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this._labelStatusBarLoginTime.Text = "logintime";
            // 
            // _labelStatusBarPosition
            // 
            this._labelStatusBarPosition.BorderSide = DevComponents.DotNetBar.eBorderSide.Left;
            this._labelStatusBarPosition.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this._labelStatusBarPosition.Enabled = false;
            this._labelStatusBarPosition.Height = 16;
            this._labelStatusBarPosition.Name = "_labelStatusBarPosition";
            this._labelStatusBarPosition.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this._labelStatusBarPosition.Text = "position";
            this._labelStatusBarPosition.Visible = false;
            // 
            // _labelStatusBarInfo
            // 
            this._labelStatusBarInfo.BorderSide = DevComponents.DotNetBar.eBorderSide.Left;
            this._labelStatusBarInfo.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this._labelStatusBarInfo.Height = 16;
            this._labelStatusBarInfo.Name = "_labelStatusBarInfo";
            this._labelStatusBarInfo.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this._labelStatusBarInfo.Stretch = true;
            this._labelStatusBarInfo.Text = "info";
            // 
            // _progressbarStatusBar
            // 
            this._progressbarStatusBar.BackStyle.Class = "";
            this._progressbarStatusBar.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._progressbarStatusBar.ChunkGradientAngle = 0F;
            this._progressbarStatusBar.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this._progressbarStatusBar.Description = "Test";
            this._progressbarStatusBar.Height = 16;
            this._progressbarStatusBar.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this._progressbarStatusBar.Name = "_progressbarStatusBar";
            this._progressbarStatusBar.RecentlyUsed = false;
            this._progressbarStatusBar.Visible = false;
            this._progressbarStatusBar.Width = 106;
            // 
            // SM_Window
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this._panelPerspectivePutIn);
            this.Controls.Add(this._statusBar);
            this.Controls.Add(this._toolStrip);
            this.Controls.Add(this._menuStrip);
            this.Name = "SM_Window";
            this.Text = "core";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventHandler_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this._menuStrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._toolStrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._statusBar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion SM_DESIGNER

        #region SM_CONSTRUCTORS
        /// <summary>
        /// Creates the main window. The login dialog is shown before the window is built.
        /// </summary>
        public SM_Window()
        {
            // Sets the DotNetBar style before InitializeComponent creates the bars, which all use
            // StyleManagerControlled.
            StyleManager.Style = eStyle.Office2010Blue;

            // In the designer the logon and info-only flows are skipped and the constructor goes
            // straight to building the controls, so the form can be rendered without data or
            // license.
            if (!sm_isDesigneMode)
            {
                // The icon is set before any dialog opens, because sm_showLoginWindow copies it
                // onto the logon dialog.
                SM_Icon();
                // All startup work that needs the logged-in data runs in this handler, after
                // construction has finished.
                Load += new EventHandler(EventHandler_Load);

                // Info-only start: the start-arguments dialog is shown modally and the constructor
                // returns without InitializeComponent. _startWindow keeps its default false, so
                // the Load handler closes the form afterwards.
                if (sm_startArguments.ShowOnlyInfo)
                {
                    // The language must be loaded here because this path skips
                    // sm_loadMainComponents, which loads it on the logon path.
                    CALDARIX.Helpers.Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), true);

                    SM_DialogStartArguments dlgArgs = new SM_DialogStartArguments();

                    dlgArgs.StartPosition = FormStartPosition.CenterScreen;

                    // only for showing on taskbar!
                    dlgArgs.ShowInTaskbar = true;
                    // Blocks until the user closes the dialog; nothing else of the window exists
                    // at this point.
                    dlgArgs.ShowDialog();

                    return;
                }
                else if (!(_startWindow = sm_showLoginWindow()))
                {
                    // Logon cancelled or failed: the form is kept off screen and out of the
                    // taskbar. With _startWindow false, EventHandler_Load disposes any data and
                    // closes the window.
                    WindowState = FormWindowState.Minimized;
                    Visible = false;
                    ShowInTaskbar = false;
                    _startWindow = false;
                    return;
                }
            }

            // Adds the info menu's language file to the current language before the menu items are
            // created; sm_addLanguageFile does nothing while no Language instance exists.
            sm_addLanguageFile("WelleVan.Core.Controls.Window.SM_WindowDraft.Mainmenu.info.lang.xml");

            InitializeComponent();

            // Must run after InitializeComponent, because the debug entries are added under the
            // designer's _ToolStripMenuItem_Debug.
            sm_addDebugMenuItems();

            // Image size exposed to plugins through sm_menuImageSize so their menu images match
            // the 16x16 icons used here.
            sm_menuImageSize = new Size(16, 16);

            // Online update is offered only when the license has the OnlineUpdate module;
            // sm_checkVersionUpdates checks the same module again before it contacts the web
            // service.
            _ToolStripMenuItem_Info_OnlineUpdate.Enabled = sm_license.IsModuleRegistered("OnlineUpdate");

            // The registration entry is visible and enabled only when both license flags from the
            // start arguments are false; if either is set, the entry is hidden and disabled.
            _ToolStripMenuItem_Info_Registration.Visible = _ToolStripMenuItem_Info_Registration.Enabled = (!sm_startArguments.sm_isLicenseECase && !sm_startArguments.sm_isLicenseLANREDEX14plus);
        }
        #endregion SM_CONSTRUCTORS

        #region SM_DEBUG
        /// <summary>
        /// Fills the Debug submenu, but only while logging is on or a debugger is attached. The
        /// Debug item itself is shown only when the Info menu opens with DebugLogbook.useLog true,
        /// so with a debugger alone the entries exist but stay hidden. Several handlers also return
        /// early when logging is off.
        /// </summary>
        private void sm_addDebugMenuItems()
        {
            if (!DebugLogbook.useLog && !System.Diagnostics.Debugger.IsAttached)
            {
                return;
            }

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_CoreData = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_CoreData.Name = "_MenuButtonItemCALDARIX_Debug_CoreDataWindow";
            MenuButtonItemCALDARIX_Debug_CoreData.Text = "Show CoreData";
            MenuButtonItemCALDARIX_Debug_CoreData.Click += new EventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_CoreDataWindow_Click);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_GetXMLFiles = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_GetXMLFiles.Name = "MenuButtonItemCALDARIX_Debug_GetXMLFiles";
            MenuButtonItemCALDARIX_Debug_GetXMLFiles.Text = "Get XML Files";
            // Wired to Click although the handler is named as a dropdown handler. It builds the
            // table list on the first click and returns at once on later clicks, because the
            // dropdown is then no longer empty.
            MenuButtonItemCALDARIX_Debug_GetXMLFiles.Click +=
                new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_GetXMLFiles_DropDownOpening);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_GC = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_GC.Name = "_MenuButtonItemCALDARIX_Debug_garbageCollector";
            MenuButtonItemCALDARIX_Debug_GC.Text = "Exec GarbageCollector";
            MenuButtonItemCALDARIX_Debug_GC.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_GarbageCollector_Click);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_createRoleList = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_createRoleList.Name = "_MenuButtonItemCALDARIX_Debug_createRoleList";
            MenuButtonItemCALDARIX_Debug_createRoleList.Text = "Show RoleList";
            MenuButtonItemCALDARIX_Debug_createRoleList.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_createRoleList_Click);
            MenuButtonItemCALDARIX_Debug_createRoleList.Style = eDotNetBarStyle.StyleManagerControlled;

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_RelationtypeList = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_RelationtypeList.Name = "MenuButtonItemCALDARIX_Debug_RelationtypeList";
            MenuButtonItemCALDARIX_Debug_RelationtypeList.Text = "Show RelationTypeList";
            MenuButtonItemCALDARIX_Debug_RelationtypeList.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_RelationtypeList_Click);
            MenuButtonItemCALDARIX_Debug_RelationtypeList.Style = eDotNetBarStyle.StyleManagerControlled;

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_GetRam = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_GetRam.Name = "_MenuButtonItemCALDARIX_Debug_showRam";
            MenuButtonItemCALDARIX_Debug_GetRam.Text = "Show Ram in StatusStrip";
            MenuButtonItemCALDARIX_Debug_GetRam.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_ShowRam_Click);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_ExceptionWindow = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_ExceptionWindow.Name = "_MenuButtonItemCALDARIX_Debug_ExceptionWindow";
            MenuButtonItemCALDARIX_Debug_ExceptionWindow.Text = "Show ExceptionWindow";
            MenuButtonItemCALDARIX_Debug_ExceptionWindow.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_ExceptionWindow_Click);

            MenuButtonItemCALDARIX renewLice = new MenuButtonItemCALDARIX();
            renewLice.Name = "renewLiceMenuButtonItemCALDARIX";
            renewLice.Text = "Renew License";
            renewLice.Click += new EventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_Info_ReNewLicense_Click);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_Lanredex = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_Lanredex_SaveShapesObjects = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_Lanredex_SaveShapesObjects.Name = "MenuButtonItemCALDARIX_Debug_SaveShapesObjects";
            MenuButtonItemCALDARIX_Debug_Lanredex_SaveShapesObjects.Text = "Save shapes_objects.dat";
            // Nested entry that saves an edited copy of one element table; see
            // EventHandler_MenuButtonItemCALDARIX_Debug_SaveShapesObjects_Click.
            MenuButtonItemCALDARIX_Debug_Lanredex_SaveShapesObjects.Click += new EventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_SaveShapesObjects_Click);
            MenuButtonItemCALDARIX_Debug_Lanredex.Name = "MenuButtonItemCALDARIX_Debug_Lanredex";
            MenuButtonItemCALDARIX_Debug_Lanredex.Text = "LANREDEX Specials";
            MenuButtonItemCALDARIX_Debug_Lanredex.SubItems.Add(MenuButtonItemCALDARIX_Debug_Lanredex_SaveShapesObjects);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_Commandmanager_Clear = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_Commandmanager_Clear.Name = "MenuButtonItemCALDARIX_Debug_ClearCommandManager";
            MenuButtonItemCALDARIX_Debug_Commandmanager_Clear.Text = "Clear";
            MenuButtonItemCALDARIX_Debug_Commandmanager_Clear.Click += new EventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_ClearCommandManager_Click);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_Commandmanager_History = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_Commandmanager_History.Name = "MenuButtonItemCALDARIX_Debug_ClearCommandManager";
            MenuButtonItemCALDARIX_Debug_Commandmanager_History.Text = "Show Content";

            // The history list is rebuilt each time this popup opens, so it reflects the current
            // command list of the active perspective.
            MenuButtonItemCALDARIX_Debug_Commandmanager_History.PopupOpen +=
                new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_CommandManager_History_DropDownOpening);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_Commandmanager_Base = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_Commandmanager_Base.Name = "MenuButtonItemCALDARIX_Debug_CommandManager";
            MenuButtonItemCALDARIX_Debug_Commandmanager_Base.Text = "CommandManager";
            // Groups Clear and Show Content under one CommandManager entry in the Debug menu.
            MenuButtonItemCALDARIX_Debug_Commandmanager_Base.SubItems.Add(MenuButtonItemCALDARIX_Debug_Commandmanager_Clear);
            MenuButtonItemCALDARIX_Debug_Commandmanager_Base.SubItems.Add(MenuButtonItemCALDARIX_Debug_Commandmanager_History);

            MenuButtonItemCALDARIX MenuButtonItemCALDARIX_Debug_styles = new MenuButtonItemCALDARIX();
            MenuButtonItemCALDARIX_Debug_styles.Name = "MenuButtonItemCALDARIX_Debug_Styles";
            MenuButtonItemCALDARIX_Debug_styles.Text = "Styles";
            // The style list is rebuilt on every popup, so the checked entry follows the current
            // ManagerStyle.
            MenuButtonItemCALDARIX_Debug_styles.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(EventHandler_MenuButtonItemCALDARIX_Debug_Styles_DropDownOpening);
            MenuButtonItemCALDARIX_Debug_styles.Style = eDotNetBarStyle.StyleManagerControlled;
            MenuButtonItemCALDARIX_Debug_styles.PopupAnimation = ePopupAnimation.Unfold;
            // Gives the Styles entry one sub item so it has a popup to open; the PopupOpen handler
            // clears this entry before it adds the real style names.
            MenuButtonItemCALDARIX_Debug_styles.DropDownItems.Add(new ButtonItem("t"));

            // Fixes the order of the Debug submenu; the LANREDEX and CommandManager entries carry
            // their own submenus.
            _ToolStripMenuItem_Debug.SubItems.AddRange(
                new ButtonItem[] {
                    MenuButtonItemCALDARIX_Debug_CoreData, 
                    MenuButtonItemCALDARIX_Debug_GC, 
                    MenuButtonItemCALDARIX_Debug_GetRam,
                    MenuButtonItemCALDARIX_Debug_styles,
                    MenuButtonItemCALDARIX_Debug_Commandmanager_Base,
                    MenuButtonItemCALDARIX_Debug_createRoleList, 
                    MenuButtonItemCALDARIX_Debug_RelationtypeList, 
                    renewLice,
                    MenuButtonItemCALDARIX_Debug_Lanredex,
                    MenuButtonItemCALDARIX_Debug_ExceptionWindow,
                    MenuButtonItemCALDARIX_Debug_GetXMLFiles
                });
        }

        /// <summary>
        /// Rebuilds the style list on each popup: one entry per eStyle name, checked when it equals
        /// the current ManagerStyle. A click parses the entry's text back into eStyle, so the text
        /// must stay the exact enum name; for example "Office2010Blue" parses to
        /// eStyle.Office2010Blue.
        /// </summary>
        private void EventHandler_MenuButtonItemCALDARIX_Debug_Styles_DropDownOpening(
            object sender,
            EventArgs e)
        {
            try
            {
                MenuButtonItemCALDARIX parent = sender as MenuButtonItemCALDARIX;
                parent.DropDownItems.Clear();

                foreach (String stylename in System.Enum.GetNames(typeof(eStyle)))
                {
                    MenuButtonItemCALDARIX item = new MenuButtonItemCALDARIX(stylename);
                    // Entries are tinted with the style manager's current color tint.
                    item.ForeColor = _styleManager.ManagerColorTint;
                    item.Checked = _styleManager.ManagerStyle.ToString() == stylename;

                    item.Click += (sender2, e2) =>
                    {
                        _styleManager.ManagerStyle = (eStyle)Enum.Parse(typeof(eStyle), (sender2 as MenuButtonItemCALDARIX).Text);
                        // Repaints the form so the new style becomes visible at once.
                        Refresh();
                    };
                    parent.DropDownItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Errors while building the list are logged and shown, and the menu keeps whatever
                // entries were added so far.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_MenuButtonItemCALDARIX_Debug_Info_ReNewLicense_Click(
            object sender,
            EventArgs e)
        {
            try
            {
                // Calls renewLicense and shows its Boolean result as text in a plain message box.
                MessageBox.Show(sm_data.sm_license.renewLicense().ToString(), "Lizenz erneuert");
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Lists the active perspective's commands in order. Each entry reads "index). " followed
        /// by "is null", "is disposed" or the command text, and carries the command's type name as
        /// tooltip. The current command is drawn blue when it can be undone, orange when it can
        /// only be redone, and plain otherwise. For example, commands [A, null] give "0). A" and
        /// "1). is null".
        /// </summary>
        private void EventHandler_MenuButtonItemCALDARIX_Debug_CommandManager_History_DropDownOpening(
            object sender,
            EventArgs e)
        {
            MenuButtonItemCALDARIX parent = sender as MenuButtonItemCALDARIX;
            parent.SubItems.Clear();

            CommandManagerCALDARIX cm = sm_currentPerspective.sm_commandManager;
            if (cm == null)
            {
                // No command manager on the perspective gives one placeholder entry instead of a
                // list.
                parent.DropDownItems.Add(new MenuButtonItemCALDARIX("Not in use!"));
                return;
            }

            if (cm.commands.Count == 0)
            {
                parent.DropDownItems.Add(new MenuButtonItemCALDARIX("No entries!"));
                return;
            }

            MenuButtonItemCALDARIX item = null;
            for (Int32 i = 0; i < cm.commands.Count; i++)
            {
                item = new MenuButtonItemCALDARIX(i + "). ");
                if (cm.commands[i] == null)
                {
                    item.Text += "is null";
                }
                else
                {
                    if (cm.commands[i].isDisposed)
                    {
                        item.Text += "is disposed";
                    }
                    else
                    {
                        item.Text += cm.commands[i].text;
                    }
                    // The tooltip holds the runtime type name so entries with the same text can be
                    // told apart.
                    item.toolTipText = cm.commands[i].GetType().ToString();

                    // Only the entry that is the manager's current command gets a color; every
                    // other entry keeps the default look.
                    if (cm.currentCommand == cm.commands[i])
                    {
                        if (cm.currentCommand.canUndo)
                        {
                            item.ColorTable = eButtonColor.BlueWithBackground;
                        }
                        else if (cm.currentCommand.canRedo)
                        {
                            item.ColorTable = eButtonColor.OrangeWithBackground;
                        }
                        else
                        {
                            item.ColorTable = eButtonColor.Default;
                        }
                    }
                }
                parent.DropDownItems.Add(item);
            }
            item = null;
        }

        private void EventHandler_MenuButtonItemCALDARIX_Debug_ClearCommandManager_Click(
            object sender,
            EventArgs e)
        {
            // Clears the entry that the window's SM_CommandManager holds for the current
            // perspective, looked up through sm_get.
            sm_commandManager.sm_get(sm_currentPerspective).clear();
        }

        private void EventHandler_MenuButtonItemCALDARIX_Debug_SaveShapesObjects_Click(
            object sender,
            EventArgs e)
        {
            // Works on a Copy of the table, so changing the matched row never touches the loaded
            // element data. The first row found by the filter gets a new fk_shapes value, and the
            // copy is saved as an unencrypted .dat file.
            using (DataTable table = sm_data.SM_GetElementDaten().Tables[SM_DataTables.shapes_object.ToString()].Copy())
            {
                table.Select("fk_objects='9fb2a1b7-5ba5-4851-98fb-dc2e52ba698b'")[0]["fk_shapes"] = "092e7652-873a-4670-8b9b-0d2ae99a33bd";
                sm_debugSaveCoreFile(table, ".dat", false);
            }
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_GetXMLFiles_DropDownOpening(
            object sender,
            EventArgs e)
        {
            if (!(sender is MenuButtonItemCALDARIX))
            {
                return;
            }

            if ((sender as MenuButtonItemCALDARIX).DropDownItems.Count>0)
            {
                return;
            }

            // The first two entries, Aspects and Objects, read fresh tables through the login
            // connector (sm_saveXMLData) rather than from the loaded element data.
            MenuButtonItemCALDARIX item = new MenuButtonItemCALDARIX("Aspects");
            MenuButtonItemCALDARIX subitem = new MenuButtonItemCALDARIX("Save as .xml");
            subitem.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_AspectsItem_Click);
            item.DropDownItems.Add(subitem);
            (sender as MenuButtonItemCALDARIX).DropDownItems.Add(item);

            item = new MenuButtonItemCALDARIX("Objects");
            subitem = new MenuButtonItemCALDARIX("Save as .xml");
            subitem.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_ObjectsItem_Click);
            item.DropDownItems.Add(subitem);
            (sender as MenuButtonItemCALDARIX).DropDownItems.Add(item);

            MenuButtonItemCALDARIX subitem2 = null;
            MenuButtonItemCALDARIX subitem3 = null;
            MenuButtonItemCALDARIX subitem4 = null;
            Int32 beginSchemaItem = 0;

            // One entry per element-data table that has at least one row; empty tables are skipped
            // and get no entry.
            for (Int32 i = 0; i < sm_data.SM_GetElementDaten().Tables.Count; i++)
            {
                if (sm_data.SM_GetElementDaten().Tables[i].Rows.Count == 0)
                {
                    continue;
                }

                // Counts only the non-empty tables, so just the first listed table starts a group.
                // With tables of 0, 5 and 3 rows, the 5-row table is counted first and gets the
                // separator.
                beginSchemaItem++;

                item = new MenuButtonItemCALDARIX(sm_data.SM_GetElementDaten().Tables[i].TableName);
                subitem = new MenuButtonItemCALDARIX("Save as .xml");
                subitem2 = new MenuButtonItemCALDARIX("Save as .dat");
                subitem3 = new MenuButtonItemCALDARIX("Save as crypted .xml");
                subitem4 = new MenuButtonItemCALDARIX("Save as crypted .dat");

                item.BeginGroup = (beginSchemaItem == 1);
                // Puts a separator between the two plain and the two encrypted save options.
                subitem3.BeginGroup = true;

                // All four handlers read the table name from the clicked entry's OwnerItem, the
                // table entry created above.
                subitem.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsXML_Click);
                subitem2.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsDat_Click);
                subitem3.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsCryptedXML_Click);
                subitem4.Click += new EventHandler(EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsCryptedDat_Click);
                item.DropDownItems.Add(subitem);
                item.DropDownItems.Add(subitem2);
                                
                item.DropDownItems.Add(subitem3);
                item.DropDownItems.Add(subitem4);
                (sender as MenuButtonItemCALDARIX).DropDownItems.Add(item);
            }
            item=null;
            subitem2=null;
            subitem4=null;
            subitem3=null;
            subitem=null;
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_AspectsItem_Click(
            object sender,
            EventArgs e)
        {
            // Saves the table read with LoadAspect from the login connector as XML.
            sm_saveXMLData(SM_ReadCommands.LoadAspect);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_ObjectsItem_Click(
            object sender,
            EventArgs e)
        {
            // Saves the table read with LoadObjects from the login connector as XML.
            sm_saveXMLData(SM_ReadCommands.LoadObjects);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsCryptedDat_Click(
            object sender,
            EventArgs e)
        {
            // The clicked entry's OwnerItem is the table entry, whose text is the table name; the
            // string overload of sm_debugSaveCoreFile looks the table up in the element data by
            // that name.
            sm_debugSaveCoreFile((sender as MenuButtonItemCALDARIX).OwnerItem.Text, ".dat", true);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsCryptedXML_Click(
            object sender,
            EventArgs e)
        {
            // Encrypted variant with .xml as the proposed extension; the encryption path is the
            // same as for .dat.
            sm_debugSaveCoreFile((sender as MenuButtonItemCALDARIX).OwnerItem.Text, ".xml", true);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsDat_Click(
            object sender,
            EventArgs e)
        {
            // Unencrypted saves always write XML with schema; the extension only changes the
            // proposed file name, so this .dat file holds the same XML as the .xml variant.
            sm_debugSaveCoreFile((sender as MenuButtonItemCALDARIX).OwnerItem.Text, ".dat", false);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_SaveAsXML_Click(
            object sender,
            EventArgs e)
        {
            // Same lookup by table name as the other three save handlers, written as plain XML
            // with schema.
            sm_debugSaveCoreFile((sender as MenuButtonItemCALDARIX).OwnerItem.Text, ".xml", false);
        }

        private void sm_saveXMLData(SM_ReadCommands readcase)
        {
            try
            {
                // Opens the login connector for the read; the finally block closes it again even
                // when the read or the save throws.
                sm_data.sm_connectorData.sm_loginConnector.sm_open();

                // The table read for the given command is disposed as soon as it has been saved.
                using (DataTable dt = sm_data.sm_connectorData.sm_loginConnector.sm_read(readcase, null))
                {
                    sm_debugSaveCoreFile(dt, ".xml", false);
                }
            }
            finally
            {
                sm_data.sm_connectorData.sm_loginConnector.sm_close();
            }
        }
       
        /// <summary>
        /// generic savefunction for database table as base64xml file
        /// </summary>
        /// <param name="table"></param>
        /// <param name="extension"></param>
        /// <param name="crypted"></param>
        private void sm_debugSaveCoreFile(DataTable table, String extension, Boolean crypted)
        {
            // The first save starts in the application's startup folder; later saves start in the
            // folder of the last chosen file. For example, after saving to D:\exports\persons.xml,
            // the next dialog opens in D:\exports.
            if (_debugFileSaveDialog == null)
            {
                _debugFileSaveDialog = new SaveFileDialog();
                _debugFileSaveDialog.InitialDirectory = Application.StartupPath;
            }
            else
            {
                // The folder of the last chosen file is the start folder, so the next save lands
                // near the previous one.
                _debugFileSaveDialog.InitialDirectory = Path.GetDirectoryName(_debugFileSaveDialog.FileName);
            }

            // Proposes the table name plus extension as the file name; a table named persons with
            // ".dat" gives persons.dat.
            _debugFileSaveDialog.FileName = table.TableName + extension;

            // Nothing is written unless the user confirms with OK.
            if (_debugFileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (!crypted)
                    {
                        // WriteSchema stores the table structure with the rows, so the file can be
                        // read back into a DataTable with its columns and types.
                        table.WriteXml(_debugFileSaveDialog.FileName, XmlWriteMode.WriteSchema);
                    }
                    else
                    {
                        // Key und IV für de-/ciphertext
                        String strKey = "KEY_PLACEHOLDER_0000000000000000";
                        // The crypter is bound to the chosen file name and disposed by the using
                        // block, even when encrypt throws.
                        using (AES256Crypter crypter = new AES256Crypter(_debugFileSaveDialog.FileName, strKey))
                        {
                            crypter.encrypt(table, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Write errors are shown to the user but not logged, and the dialog object is
                    // kept for the next save.
                    SM_MessageBoxFunctions.showMessageBox(ex);
                }
            }
        }

        /// <summary>
        /// generic savefunction for database table as base64xml file
        /// </summary>
        /// <param name="table"></param>
        /// <param name="extension"></param>
        /// <param name="crypted"></param>
        private void sm_debugSaveCoreFile(String table, String extension, Boolean crypted)
        {
            // Looks the table up by name in the element data and passes it to the DataTable
            // overload with the same extension and encryption choice.
            sm_debugSaveCoreFile(sm_data.SM_GetElementDaten().Tables[table], extension, crypted);
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_GarbageCollector_Click(object sender, EventArgs e)
        {
            // Does nothing unless logging is on, even though the menu entry also exists when only
            // a debugger is attached.
            if (!DebugLogbook.useLog)
            {
                return;
            }
            try
            {
                // Memory is shown in MiB: bytes divided by 1048576 (1024 × 1024), so 52428800
                // bytes become 50. The second reading passes true and waits for the collection, so
                // the figures show what GC.Collect freed.
                Single vorher = GC.GetTotalMemory(false) / 1048576.0f;
                GC.Collect();
                Single nachher = GC.GetTotalMemory(true) / 1048576.0f;
                sm_statusTripInfoText = vorher + " MB -> " + nachher + " MB";
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
            }
        }

        private void EventHandler_MenuButtonItemCALDARIX_Debug_CoreDataWindow_Click(object sender, EventArgs e)
        {
            if (!DebugLogbook.useLog)
            {
                return;
            }
            // Reuses a live window; a new one is created only when there is none or the old one is
            // disposed or being disposed.
            if (_coreDataSetWindow == null || _coreDataSetWindow.IsDisposed || _coreDataSetWindow.Disposing)
            {
                _coreDataSetWindow = new SM_CoreDataSetWindow();
                _coreDataSetWindow.Text = "Überlick - Daten - WelleVan";
                // The grid is bound to the loaded element data, so it shows the in-memory tables
                // rather than copies.
                _coreDataSetWindow.sm_datagridSource = sm_data.sm_elementData;
                _coreDataSetWindow.Icon = Icon;
                _coreDataSetWindow.ShowInTaskbar = true;
            }
            try
            {
                _coreDataSetWindow.Show();
                _coreDataSetWindow.BringToFront();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
                // After a failed Show the window is disposed and the field is cleared, so the next
                // click builds a fresh one.
                _coreDataSetWindow.Dispose();
                _coreDataSetWindow = null;
            }
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_ExceptionWindow_Click(
            object sender,
            EventArgs e)
        {
            if (MessageBox.Show("Handled?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    (sender as SM_DialogAboutBox).AcceptButton = AcceptButton;
                }
                catch (Exception ex)
                {
                    SM_MessageBoxFunctions.showMessageBox(ex);
                }
            }
            else
            {
                (sender as SM_DialogAboutBox).AcceptButton = AcceptButton;
            }
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_RelationtypeList_Click(object sender, EventArgs e)
        {
            if (!DebugLogbook.useLog)
            {
                return;
            }
            try
            {
                // Throwaway modal form that the using block disposes once the dialog closes.
                using (Form form = new Form())
                {
                    form.Text = "Relationtypes & RelationIds";
                    form.Size = new Size(400, 400);
                    RichTextBox txt = new RichTextBox();
                    txt.Dock = DockStyle.Fill;
                    txt.Multiline = true;
                    txt.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
                    // Header line with left-aligned columns: the first padded to 50 characters,
                    // the second and third to 20.
                    txt.AppendText(String.Format("{0, -50}:{1,-20}{2, -20}{3}", "Beziehungsart", "ID", "Intern", Environment.NewLine));
                    form.Controls.Add(txt);
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_createRoleList_Click(object sender, EventArgs e)
        {
            if (!DebugLogbook.useLog)
            {
                return;
            }
        }

        private void EventHandler_DEBUG_MenuButtonItemCALDARIX_ShowRam_Click(object sender, EventArgs e)
        {
            if (!DebugLogbook.useLog)
            {
                return;
            }
            try
            {
                // Reads current managed memory without forcing a collection and shows it in MiB in
                // the status bar.
                Single vorher = GC.GetTotalMemory(false) / 1048576.0f;
                sm_statusTripInfoText = vorher + " MB";
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        #endregion SM_DEBUG

        #region SM_HELPERS

        /// <summary>
        /// rectangle of clientspace for paint environment
        /// </summary>
        public Rectangle sm_clientRectangle
        {
            // Client area of the perspective panel, which fills the space between toolbar and
            // status bar, rather than of the whole form.
            get { return _panelPerspectivePutIn.ClientRectangle; }
        }
        #endregion SM_HELPERS
        #region SM_FUNCTIONS

        /// <summary>
        /// check if there is a licensetypechanged event and add it
        /// </summary>
        private void sm_checkLicense()
        {
            if (sm_license == null)
            {
                return;
            }
            // Detaching before attaching keeps exactly one subscription, although this runs on
            // every perspective switch; removing a handler that is not attached is a no-op for
            // delegates.
            sm_license.licenseTypeChanged -= new LicenseTypeChanged(EventHandler_licenseTypeChanged);
            sm_license.licenseTypeChanged += new LicenseTypeChanged(EventHandler_licenseTypeChanged);

            // Adds or hides the trial or demo notice for the current license type.
            sm_checkTrialDemoNoticeOnToolStrip();
        }

        /// <summary>
        /// shows a trial notice if there is one
        /// </summary>
        private void sm_checkTrialDemoNoticeOnToolStrip()
        {
            // Trial and Demo create the notice button once and add it to the toolbar. Valid hides
            // and disables an existing button. Any other license type changes nothing.
            if (sm_license == null)
            {
                return;
            }
            if (sm_license.licenseType == LicenseTypes.Trial ||
                sm_license.licenseType == LicenseTypes.Demo)
            {
                if (_toolStripButton_trialDemoNotice == null)
                {
                    _toolStripButton_trialDemoNotice = new MenuButtonItemCALDARIX();
                    _toolStripButton_trialDemoNotice.BeginGroup = true;
                    _toolStripButton_trialDemoNotice.useTranslation = false;
                    if (sm_license.licenseType == LicenseTypes.Trial)
                    {
                        // Trial shows the product version name as text; its tooltip text gets the
                        // number of remaining starts and the application name.
                        _toolStripButton_trialDemoNotice.Text = sm_license.SM_RegistrationObject.SM_ProductVersionName;
                        _toolStripButton_trialDemoNotice.toolTipText = sm_language.sm_getTooltipText2(
                            "dialogregistration.trail.notice",
                            new string[] { sm_license.availableStarts.ToString(), SM_Application.Name});

                    }
                    else
                    {
                        // Demo uses a fixed language text, and its tooltip gets the application
                        // name.
                        _toolStripButton_trialDemoNotice.Text = sm_language.sm_getText2("dialogregistration.demo.notice");
                        _toolStripButton_trialDemoNotice.toolTipText = sm_language.sm_getTooltipText2("dialogregistration.demo.notice", new string[]{SM_Application.Name});
                    }
                    // Far alignment places the notice at the right end of the toolbar.
                    _toolStripButton_trialDemoNotice.ItemAlignment = eItemAlignment.Far;
                    // A click on the notice opens the same registration flow as the Info menu's
                    // registration entry.
                    _toolStripButton_trialDemoNotice.Click += new EventHandler(EventHandler_ToolStripMenuItem_Registration_Click);
                    if (sm_license.licenseType == LicenseTypes.Trial)
                    {
                        // Druckeffekt bis zum Erreichen der 5ten Startanzahl
                        if (sm_license.availableStarts <= 5 && sm_license.availableStarts != null)
                        {
                            _toolStripButton_trialDemoNotice.Checked = true;
                        }
                    }
                }
                _toolStrip.Items.Add(_toolStripButton_trialDemoNotice);
            }
            else if (sm_license.licenseType == LicenseTypes.Valid && _toolStripButton_trialDemoNotice != null)
            {
                // Hiding and disabling it also keeps sm_showPerspective from adding it again,
                // since that method checks Enabled.
                _toolStripButton_trialDemoNotice.Visible = _toolStripButton_trialDemoNotice.Enabled = false;
            }
        }

        /// <summary>
        /// event handler whenever the license changed
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="newType"></param>
        private void EventHandler_licenseTypeChanged(LicenseHandler handler, LicenseTypes newType)
        {
            // Updates the notice for the new type, then assigns an empty title so the Text setter
            // rebuilds it from sm_textBase, which reads the current registration data.
            sm_checkTrialDemoNoticeOnToolStrip();
            Text = String.Empty;
        }

        /// <summary>
        /// The current active perspective.
        /// </summary>
        public IPerspectivePlugin sm_currentPerspective
        {
            // Set by sm_loadPerspectivities and the perspective dropdown's click handler; it stays
            // null when no perspective plugin was loaded.
            get;
            private set;
        }

        /// <summary>
        /// The dropdown for perspectives. Weird type to place it in maintoolstrip
        /// </summary>
        public MenuButtonItemCALDARIX sm_dropDownPerspective
        {
            // Created once by sm_addPerspectiveToolStrips, and only when more than one perspective
            // is loaded; otherwise it stays null.
            get;
            private set;
        }

        /// <summary>
        /// load all perspectivities
        /// </summary>
        private void sm_loadPerspectivities()
        {
            // Starts a fresh list from the plugins that PluginLoader returns for
            // IPerspectivePlugin. A plugin with the preferred fixed name becomes current; with
            // several matches, the last one wins because every match overwrites the previous.
            // Without a match the first plugin becomes current. For example, [A, B(preferred)]
            // selects B and [A, C] selects A.
            _sm_perspectivePlugins = new List<IPerspectivePlugin>();
            List<IPlugin> pluginList = PluginLoader.instance().getInitializedClasses(typeof(IPerspectivePlugin));
            IPerspectivePlugin perspective = null;

            int i;
            for (i = 0; i < pluginList.Count; i++)
            {
                // The loader returns IPlugin, so every entry is tested before it is used as a
                // perspective.
                if (pluginList[i] is IPerspectivePlugin)
                {
                    perspective = (pluginList[i] as IPerspectivePlugin);

                    if (perspective.name == "socialmapperspective")
                    {
                        sm_currentPerspective = perspective;
                    }

                    _sm_perspectivePlugins.Add(perspective);
                }
            }

            // Falls back to the first plugin only when one was loaded; with none,
            // sm_currentPerspective stays null and sm_showPerspective returns without doing
            // anything.
            if (sm_currentPerspective == null && _sm_perspectivePlugins.Count>0)
            {
                sm_currentPerspective = _sm_perspectivePlugins[0];
            }
            perspective = null;
            pluginList = null;
        }

        /// <summary>
        /// perspectivechanged event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_ToolStripMenuItemPerspective_onClick(Object sender, EventArgs e)
        {
            try
            {
                // The MethodEnd entry in the finally block is written even when switching throws;
                // exceptions are not caught here and go on to the caller.
                DebugLogbook.write(LogbookActions.MethodStart);

                if (sender != null && sender is MenuButtonItemCALDARIX)
                {
                    MenuButtonItemCALDARIX item = sender as MenuButtonItemCALDARIX;
                    // Each dropdown entry carries its plugin in Tag, set in
                    // sm_addPerspectiveToolStrips.
                    IPerspectivePlugin perspective = (item.Tag as IPerspectivePlugin);

                    // Clicking the already active perspective does nothing. Otherwise the old one
                    // is deactivated before the new one is shown.
                    if (sm_currentPerspective != perspective)
                    {
                        if (sm_currentPerspective != null)
                        {
                            sm_currentPerspective.sm_deActivated();
                        }
                        sm_currentPerspective = perspective;
                        sm_showPerspective(perspective);
                    }
                    perspective = null;
                    item = null;
                }
            }
            finally
            {
                DebugLogbook.write(LogbookActions.MethodEnd);
            }
        }

        /// <summary>
        /// shows a new perspectivity
        /// </summary>
        /// <param name="plugin"></param>
        private void sm_showPerspective(IPerspectivePlugin plugin)
        {
            // A null plugin returns before the panel layout is suspended, so nothing has to be
            // released.
            if (plugin == null)
            {
                return;
            }

            // Suspends layout and shows the wait cursor while menus, toolbar and panel content are
            // swapped. The reset at the end runs after the catch, so it is reached even when the
            // rebuild fails.
            sm_waitOnLayoutForPutInPanel = true;

            try
            {
                // The plugin gets the window and data before it creates its controls, and
                // sm_createControl runs only once per plugin, as long as sm_created stays false.
                plugin.sm_window = this;
                plugin.sm_data = sm_data;
                if (!plugin.sm_created)
                {
                    plugin.sm_createControl();
                }

                // The plugin's items go in front and Info is appended last; plugin items [File,
                // Edit] give File, Edit, Info.
                _menuStrip.Items.Clear();
                if (plugin.sm_menuItems != null)
                {
                    sm_addMainMenuItems(plugin.sm_menuItems);
                }
                _menuStrip.Items.Add(_ToolStripMenuItem_Info);
                _menuStrip.Refresh();

                // The manuals submenu holds only the active plugin's document items and is enabled
                // only when there is at least one.
                _ToolStripMenuItem_Info_Manuels.SubItems.Clear();

                if (plugin.sm_menuDocumentItems != null)
                {
                    _ToolStripMenuItem_Info_Manuels.SubItems.AddRange(plugin.sm_menuDocumentItems);
                }

                _ToolStripMenuItem_Info_Manuels.Enabled = _ToolStripMenuItem_Info_Manuels.SubItems.Count > 0;

                // Clears the toolbar, then inserts the perspective dropdown at the front, followed
                // by the plugin's items and the enabled trial notice.
                _toolStrip.Items.Clear();
                sm_addPerspectiveToolStrips();

                if (sm_dropDownPerspective != null)
                {
                    // The dropdown button shows the active perspective's image and name.
                    sm_dropDownPerspective.Image = plugin.sm_toolStripImage;
                    sm_dropDownPerspective.Text = plugin.sm_perspectiveName;
                }

                if (plugin.sm_toolStripItems != null)
                {
                    _toolStrip.Items.AddRange(plugin.sm_toolStripItems);
                }

                if (_toolStripButton_trialDemoNotice != null && _toolStripButton_trialDemoNotice.Enabled)
                {
                    _toolStrip.Items.Add(_toolStripButton_trialDemoNotice);
                }

                _toolStrip.Refresh();

                // Re-attaches the license event and refreshes the trial or demo notice after the
                // toolbar rebuild.
                sm_checkLicense();
                // Activation comes last, after the plugin's menus and toolbar are in place.
                plugin.sm_activated();
            }
            catch (Exception ex)
            {
                // Errors are logged and shown but not rethrown, so the layout is resumed below.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }

            sm_waitOnLayoutForPutInPanel = false;
        }

        public IPerspectivePlugin sm_getPerspective(Type type)
        {
            // Matches by exact runtime type: a plugin of a subclass of the given type does not
            // match. Returns null when no plugin matches.
            return _sm_perspectivePlugins.Find(
                delegate(IPerspectivePlugin perspective)
                {
                    return perspective != null && perspective.GetType() == type;
                });
        }

        /// <summary>
        /// Toolstrip changes with perspective
        /// </summary>
        private void sm_addPerspectiveToolStrips()
        {
            // With a single perspective there is nothing to switch, so no dropdown is created or
            // inserted.
            if (_sm_perspectivePlugins.Count > 1)
            {
                if (sm_dropDownPerspective == null)
                {
                    sm_dropDownPerspective = new MenuButtonItemCALDARIX();
                    sm_dropDownPerspective.useTranslation = false;
                    sm_dropDownPerspective.ButtonStyle = eButtonStyle.ImageAndText;
                    sm_dropDownPerspective.BeginGroup = true;
                    IPerspectivePlugin perspective = null;
                    MenuButtonItemCALDARIX item = null;
                    for (int i = 0; i < _sm_perspectivePlugins.Count; i++)
                    {
                        perspective = _sm_perspectivePlugins[i];

                        // Only non-null plugins marked as showable get an entry; the entry's Tag
                        // holds the plugin for the click handler.
                        if (perspective != null && _sm_perspectivePlugins[i].sm_showable)
                        {
                            item = new MenuButtonItemCALDARIX(perspective.sm_perspectiveName, perspective.sm_toolStripImage);
                            item.useTranslation = false;

                            item.Click += new EventHandler(EventHandler_ToolStripMenuItemPerspective_onClick);
                            item.Tag = perspective;
                            sm_dropDownPerspective.SubItems.Add(item);
                        }
                    }
                    perspective = null;
                    item = null;
                    // Visible and enabled only with at least two showable entries; three plugins
                    // of which one is showable give a hidden dropdown.
                    sm_dropDownPerspective.Visible = sm_dropDownPerspective.Enabled = (sm_dropDownPerspective.SubItems.Count > 1);
                }

                // Inserted at the front on every call, because sm_showPerspective has just cleared
                // the toolbar; execute moves the insert onto the UI thread when needed.
                execute(
                    delegate()
                    {
                        _toolStrip.Items.Insert(0, sm_dropDownPerspective);
                        _toolStrip.Refresh();
                    });
            }
        }
        #endregion

        #region SM_EVENT_HANDLERS

        private void sm_checkLicenseUpdateState()
        {
            Int32 value;

            // Runs on the thread-pool thread of sm_checkUpdatesAsync. It proceeds only when the
            // current user holds the right with the given ID, the license is registered and
            // editable, and the NeedLicenseUpdate user value reads as the integer 1.
            if (sm_data.sm_userData.sm_currentUser.sm_existsRight("20B48278-3195-41CB-BAB8-B3C35E7EDC15") && 
                sm_license.isRegistered() && 
                sm_license.sm_licenseEditable &&
                SM_Registry.getUserValueAsInt("NeedLicenseUpdate", out value) &&
                value == 1)
            {
                Boolean update=false;

                execute(
                delegate()
                {
                    // execute uses Invoke, which waits until the UI thread has run the delegate,
                    // so update already holds the answer when it is tested below.
                    update = MessageBoxFunctions.showMessageBox("dialogregistration.messages.licenseupdate.need", MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes;
                });

                if (update)
                {
                    execute(
                    delegate()
                    {
                        // Five steps on success: one here and four after renewing, reloading,
                        // resetting the flag and refreshing the title. A failed renewal takes one
                        // step before end.
                        sm_progressBar.start(5, "licenseupdate");
                        sm_progressBar.step("licenseupdate");
                    });

                    // After a successful renewal the license is reloaded, the flag is reset, the
                    // title is rebuilt and the user is told it worked.
                    if (sm_license.renewLicense())
                    {
                        execute(
                        delegate()
                        {
                            sm_progressBar.step("licenseupdate");
                        });

                        sm_license.loadLicense(); 
                        
                        execute(
                        delegate()
                        {
                            sm_progressBar.step("licenseupdate");
                        });

                        // Resetting the flag to 0 stops the question at the next start.
                        SM_Registry.setUserValue("NeedLicenseUpdate", 0);
                        
                        execute(
                        delegate()
                        {
                            sm_progressBar.step("licenseupdate");
                        });
                        
                        execute(
                        delegate()
                        {
                            // Rebuilds the window title so it shows the renewed registration data.
                            sm_refreshText();
                            MessageBoxFunctions.showMessageBox("dialogregistration.messages.licenseupdate.ok", MessageBoxenTypes.OK);
                        });
                        
                        execute(
                        delegate()
                        {
                            sm_progressBar.step("licenseupdate");
                        });
                    }
                    else
                    {
                        execute(
                        delegate()
                        {
                            MessageBoxFunctions.showMessageBox("dialogregistration.messages.licenseupdate.failed", MessageBoxenTypes.OK);
                        });
                    }
                    // Ends the progress on both the success and the failure branch.
                    sm_progressBar.end("licenseupdate");
                }
                else
                {
                    // When the update is declined, a second yes/no question follows. The flag is
                    // cleared only when that answer is not Yes; a Yes leaves it at 1, so the
                    // question comes back at the next start.
                    Boolean dontaskagain=true;
                    execute(
                    delegate()
                    {
                        dontaskagain = MessageBoxFunctions.showMessageBox("dialogregistration.messages.licenseupdate.dontaskagain", MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes;
                    });
                    if (!dontaskagain)
                    {
                        SM_Registry.setUserValue("NeedLicenseUpdate", 0);
                    }
                }
            }
        }

        private void sm_checkUpdatesAsync()
        {
            // The checks run on a thread-pool thread so EventHandler_Load is not blocked by web
            // requests; dialogs and status updates reach the UI through execute. The progress bar
            // has three steps.
            ThreadPool.QueueUserWorkItem(delegate(Object stateinfo)
            {
                try
                {
                    #region lang
                    // Loads the updater's language texts before any updater message can be shown.
                    CALDARIX.Helpers.Language.LoadFile("WelleVan.Core.Updater.lang.xml", false);
                    #endregion
                    #region progressbar

                    sm_progressBar.start(3, "updater.progress.all");

                    #endregion progressbar

                    // Reads whether the user wants an online update check at program start.
                    Boolean start =
                        sm_data.sm_userData.sm_getAsBool(SM_CoreSettings.ApplicationUpdateCheckOnStart.ToString(), null, true);

                    #region progressbar

                    sm_progressBar.step("updater.progress.all");

                    #endregion progressbar

                    // start is reused for the result: when the check is enabled and
                    // sm_checkVersionUpdates started a download, the license-update check is
                    // skipped. A disabled check or any false result runs the license-update check.
                    if (!start || !(start = sm_checkVersionUpdates(false)))
                    {
                        #region progressbar

                        sm_progressBar.step("updater.progress.all");

                        #endregion progressbar

                        sm_checkLicenseUpdateState();
                        #region progressbar

                        sm_progressBar.step("updater.progress.all");

                        #endregion progressbar

                    }
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                    // Errors are logged and shown; the finally block still ends the progress bar.
                    SM_MessageBoxFunctions.showMessageBox(ex, true);
                }
                finally
                { 
                    sm_progressBar.end("updater.progress.all");
                }
            });
        }

        /// <summary>
        /// returns the update manager, created on first use
        /// </summary>
        public SM_UpdateManager sm_updateManager
        {
            get
            {
                // Loads the updater's language texts before the manager exists, then gives the
                // manager a back reference to this window.
                if (_sm_updateManager == null)
                {
                    #region lang
                    CALDARIX.Helpers.Language.LoadFile("WelleVan.Core.Updater.lang.xml", false);
                    #endregion

                    _sm_updateManager = new SM_UpdateManager();
                    _sm_updateManager.sm_window = this;
                }
                return _sm_updateManager;
            }
        }

        /// <summary>
        /// checks online for a newer version and offers to download or install it
        /// </summary>
        /// <param name="useAsMainMethod">true if its called from the menu, otherwise false</param>
        /// <returns>true if the download of a new version was started, otherwise false</returns>
        private bool sm_checkVersionUpdates(bool useAsMainMethod)
        {
            try
            {
                // Without the OnlineUpdate module it returns false without contacting the web
                // service.
                if (!sm_license.IsModuleRegistered("OnlineUpdate"))
                {
                    return false;
                }
                #region progressbar
                // Progress is shown only for the menu-triggered check; the start-up call passes
                // false because sm_checkUpdatesAsync runs its own progress.
                if (useAsMainMethod)
                {
                    sm_progressBar.start(4, "updater.progress.all.application");
                }
                #endregion
                Boolean makeUpdate = false;
                using (SocialMap.Core.WebServices.AvailableCheck.AvailableCheck checker = new SocialMap.Core.WebServices.AvailableCheck.AvailableCheck())
                {
                    // Asks the web service whether it is reachable; the checker is disposed right
                    // after.
                    makeUpdate = checker.isAvailable();
                }
                #region progressbar

                if (useAsMainMethod)
                {
                    sm_progressBar.step("updater.progress.all.application");
                }
                #endregion progressbar
                if (makeUpdate)
                   {
                    // Lets the update manager work out the update state that the checks below
                    // read.
                    sm_updateManager.sm_check();

                    #region progressbar
                    
                    if (useAsMainMethod)
                    {
                        sm_progressBar.step("updater.progress.all.application");
                    }
                    #endregion progressbar

                    // For a new or downloaded version, the status bar text is set first. The user
                    // must be both Windows administrator and application administrator; with
                    // neither right it only logs and returns false, and with one missing a warning
                    // names the missing right.
                    if (sm_updateManager.sm_updateState == SM_UpdateStates.NewVersionAvailable ||
                        sm_updateManager.sm_updateState == SM_UpdateStates.ReadyToInstall)
                    {
                        sm_statusTripInfoText = sm_language.sm_getText2("updater.status.newversionavailable");
                        
                        // check rights
                        if (!sm_updateManager.sm_isWindowsAdministrator && !sm_updateManager.sm_isSocialMapAdministrator)
                        {
                            // Without either right, nothing is shown to the user; the case is only
                            // logged.
                            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "No rights for updating");
                            return false;
                        }

                        if (!sm_updateManager.sm_isWindowsAdministrator)
                        {
                            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "No Windows rights for updating");
                            execute(
                            delegate()
                            {
                                MessageBoxFunctions.showMessageBox("updater.messages.nowindowsright", 
                                    MessageBoxenTypes.WarningOk, 
                                    new String[] { SM_Application.Name });
                            });
                            return false;
                        }

                        if (!sm_updateManager.sm_isSocialMapAdministrator)
                        {
                            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "No WelleVan rights for updating");
                            execute(
                            delegate()
                            {
                                MessageBoxFunctions.showMessageBox("updater.messages.nowellevanrights", 
                                    MessageBoxenTypes.WarningOk, 
                                    new String[] { SM_Application.Name });
                            });
                            return false;
                        }
                    }

                    // Only a confirmed download returns true. A ready installer goes to the
                    // install prompt, and an up-to-date state shows a message only for the
                    // menu-triggered check.
                    switch (sm_updateManager.sm_updateState)
                    {
                        case SM_UpdateStates.NewVersionAvailable:
                            #region "offer to download new version"
                            #region progressbar
                            if (useAsMainMethod)
                            {
                                sm_progressBar.step("updater.progress.all.application");
                            }
                            #endregion progressbar

                            execute(
                            delegate()
                            {
                                // The user's answer reuses makeUpdate; since execute waits for the
                                // UI thread, the value is set before it is tested.
                                makeUpdate = MessageBoxFunctions.showMessageBox("updater.messages.newversionavailable", MessageBoxenTypes.QuestionYesNo, new String[] { SM_Application.Name }) == DialogResult.Yes;
                            });

                            if (makeUpdate)
                            {
                                // These handlers remove themselves through sm_removeEvents when
                                // the download finishes or fails.
                                sm_updateManager.sm_downloadComplete += new EventHandler(EventHandler_UpdateManager_DownloadComplete);
                                sm_updateManager.sm_downloadInComplete += new EventHandler(EventHandler_UpdateManager_DownloadInComplete);

                                #region progressbar
                                if (useAsMainMethod)
                                {
                                    sm_progressBar.step("updater.progress.all.application");
                                }
                                #endregion progressbar
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Download Update");
                                // Starts the downloader and returns at once; installation
                                // continues in EventHandler_UpdateManager_DownloadComplete.
                                sm_updateManager.sm_showDownloader(false);
                                // erst mit EventHandler_UpdateManager_* fortfahren
                                return true;
                            }
                            #endregion
                            break;

                        case SM_UpdateStates.ReadyToInstall:
                            #region "newest version downloaded, offer to make update"
                            #region progressbar

                            if (useAsMainMethod)
                            {
                                sm_progressBar.step("updater.progress.all.application");
                            }
                            #endregion progressbar
                            // A downloaded installer goes straight to the install prompt; the
                            // method still returns false afterwards.
                            sm_installNewUpdate();
                            #region progressbar

                            if (useAsMainMethod)
                            {
                                sm_progressBar.step("updater.progress.all.application");
                            }
                            #endregion progressbar
                            #endregion
                            break;

                        case SM_UpdateStates.AllreadyUpToDate:
                            // The no-update message is shown only for the menu-triggered check, so
                            // the start-up check stays silent when up to date.
                            if (useAsMainMethod)
                            {
                                #region "no new version available"

                                #region progressbar

                                if (useAsMainMethod)
                                {
                                    sm_progressBar.step("updater.progress.all.application");
                                }
                                #endregion progressbar
                                execute(
                                delegate()
                                {
                                    MessageBoxFunctions.showMessageBox("updater.messages.noupdateavailable", 
                                        MessageBoxenTypes.OK, 
                                        new String[] { SM_Application.Name });
                                });
                                #region progressbar

                                if (useAsMainMethod)
                                {
                                    sm_progressBar.step("updater.progress.all.application");
                                }
                                #endregion progressbar
                                #endregion
                            }
                            break;
                    }
                }
                else
                {
                    #region progressbar

                    if (useAsMainMethod)
                    {
                        sm_progressBar.step("updater.progress.all.application");
                    }
                    #endregion progressbar

                    // When the service is unreachable, the warning is shown for both the start-up
                    // and the menu-triggered check.
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "WebService not available");
                    execute(
                    delegate()
                    {
                        MessageBoxFunctions.showMessageBox("updater.messages.servicenotavailable",
                            MessageBoxenTypes.WarningOk, 
                            new String[] { SM_Application.Name });
                    });
                    #region progressbar

                    if (useAsMainMethod)
                    {
                        sm_progressBar.step("updater.progress.all.application");
                    }
                    #endregion progressbar
                }
            }
            catch (System.Net.WebException webex)
            {
                {
                    // A missing internet connection is reported only for the menu-triggered check,
                    // but it is logged in both modes.
                    if (useAsMainMethod)
                    {
                        execute(
                        delegate()
                        {
                            MessageBoxFunctions.showMessageBox("updater.messages.internetnotavailable",
                                    MessageBoxenTypes.WarningOk,
                                    new String[] { SM_Application.Name });
                        });
                    }
                }
                DebugLogbook.write(webex);
            }
            catch (Exception ex)
            {
                // Other errors are shown with the second argument true and then logged; the method
                // then returns false.
                SM_MessageBoxFunctions.showMessageBox(ex, true);
                DebugLogbook.write(ex);
            }
            finally
            {
                // The progress bar is ended only when this call started it, which happens only in
                // menu mode.
                if (useAsMainMethod)
                {
                    sm_progressBar.end("updater.progress.all.application");
                }
            }
            // Reached by every path except a confirmed download.
            return false;
        }

        private bool sm_installNewUpdate()
        {
            Boolean makeUpdate = false;
            execute(
                delegate()
                {
                    // The question runs on the UI thread; the update proceeds only when the answer
                    // is Yes and the downloaded file exists.
                    makeUpdate = MessageBoxFunctions.showMessageBox("updater.messages.installnewversion",
                    MessageBoxenTypes.QuestionYesNo,
                    new String[] { SM_Application.Name }) == DialogResult.Yes;
                });
            if (makeUpdate && File.Exists(sm_updateManager.sm_downloadedFile))
            {

                // The update process is started before the program shuts down.
                sm_updateManager.sm_startUpdateProcess();

                // unsafe operations: shutdown of current program
                execute(delegate()
                {
                    // Disposing the core with reason Update ends the program; the dispose runs
                    // through execute on the UI thread.
                    sm_data.sm_dispose(Enum_CoreExitReasons.Update);
                });

                // If the core is not disposing afterwards, the shutdown did not happen and the
                // started update process is cancelled, so the program keeps running.
                if (sm_data.sm_isDisposing)
                {
                    return true;
                }
                else
                {
                    sm_updateManager.sm_cancelUpdateProcess();
                }
            }
            return false;
        }

        private void EventHandler_UpdateManager_DownloadComplete(object sender, EventArgs e)
        {
            try
            {
                // Detaches both download handlers first, so a later download raises no stale
                // install prompt.
                sm_removeEvents();
                sm_installNewUpdate();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_UpdateManager_DownloadInComplete(object sender, EventArgs e)
        {
            try
            {
                // Detaches both handlers before warning that the download did not finish.
                sm_removeEvents();
                execute(
                delegate()
                {
                    MessageBoxFunctions.showMessageBox("updater.messages.incomplete",
                            MessageBoxenTypes.WarningOk,
                            new String[] { SM_Application.Name });
                });
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void sm_removeEvents()
        {
            try
            {
                if (sm_updateManager != null)
                {
                    // Removing a new delegate works because delegates with the same target and
                    // method compare equal.
                    sm_updateManager.sm_downloadComplete -= new EventHandler(EventHandler_UpdateManager_DownloadComplete);
                    sm_updateManager.sm_downloadInComplete -= new EventHandler(EventHandler_UpdateManager_DownloadInComplete);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_ToolStripMenuItem_OnlineUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset after the try/catch, so it also returns to normal after
                // an error.
                sm_useWaitCursor = true;

                // true marks the menu-triggered check, which shows progress and reports every
                // outcome.
                sm_checkVersionUpdates(true);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
            }
            sm_useWaitCursor = false;
        }

        private void EventHandler_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close when sm_close returns false, which means a perspective refused.
            // sm_close itself calls Close(), which raises this event again; by then _sm_isDisposed
            // is true, so sm_close returns true at once.
            e.Cancel = !sm_close();
        }

        /// <summary>
        /// event handler needed to do operations after initializecomponentphase
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_Load(object sender, EventArgs e)
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            // Info-only start or failed logon: the form stays hidden, any data is disposed with
            // StartCanceled and the window closes.
            if (!_startWindow)
            {
                Hide();
                WindowState = FormWindowState.Minimized;
                Visible = false;

                if (sm_data != null)
                {
                    sm_data.sm_dispose(Enum_CoreExitReasons.StartCanceled);
                }
                sm_close();
                return;
            }

            try
            {
                sm_useWaitCursor = true;

                // Sets the stored title part to the application name before the title is built.
                _Text = SM_Application.Name;

                // The data must be loaded before the title, the user settings and the perspectives
                // read from it.
                sm_data.sm_loadData();
                sm_refreshText();
                // When hosted from a DLL, window settings and status texts are not restored here.
                if (!SM_LoadFromDLL)
                {
                    sm_loadUserSettings();
                    sm_loadStatusStripText();
                }

                // Perspectives are skipped when the window is already closing or disposed, for
                // example after sm_close ran while the data was loading.
                if (!sm_isDisposed)
                {
                    sm_showPerspectivities();
                }

                // The registration check may show its dialog on the UI thread; the update checks
                // then continue in the background.
                sm_licenseCheckOnStart();
                sm_checkUpdatesAsync();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
                // Any start error ends the core with StartCanceled.
                sm_data.sm_dispose(Enum_CoreExitReasons.StartCanceled);
            }
            sm_useWaitCursor = false;
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        private void EventHandler_ToolStripMenuItem_Info_DropDownOpening(
                        object sender,
            EventArgs e)
        {
            // Evaluated each time the Info menu opens, so the Debug menu follows the current
            // logging setting.
            _ToolStripMenuItem_Debug.Visible = DebugLogbook.useLog;
            _ToolStripMenuItem_Debug.Enabled = DebugLogbook.useLog;

            // The buy entry is visible and enabled for every license type except Valid.
            _ToolStripMenuItem_Info_BuyIt.Visible =
                _ToolStripMenuItem_Info_BuyIt.Enabled =
                    (sm_license.licenseType != LicenseTypes.Valid);
        }

        private void EventHandler_ToolStripMenuItem_Info_BuyIt_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start hands the fixed web address to the system's default handler;
                // errors such as a missing handler are logged and shown.
                System.Diagnostics.Process.Start("http://www.vendor.example/buy.php");
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_ToolStripMenuItem_Website_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the fixed web address the same way as the buy entry.
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_ToolStripMenuItem_InfoBox_Click(object sender, EventArgs e)
        {
            try
            {
                if (sm_aboutBoxListener != null)
                {
                    // IsSubclassOf is strict: only a listener of a type derived from
                    // SM_DialogDraft gets the window; an object of exactly that type does not.
                    if (sm_aboutBoxListener.GetType().IsSubclassOf(typeof(SM_DialogDraft)))
                    {
                        (sm_aboutBoxListener as SM_DialogDraft).sm_window = this;
                    }
                    sm_aboutBoxListener.sm_openAboutBox();
                }
                else
                {
                    // Without a listener, the built-in about box opens modally with this window as
                    // owner and is disposed afterwards.
                    using (SM_DialogAboutBox box = new SM_DialogAboutBox())
                    {
                        box.sm_window = this;
                        box.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
        }

        private void EventHandler_LocationChanged(
            object sender,
            EventArgs e)
        {
            try
            {
                // Runs only after the form has a handle and while data exists; sm_loadUserSettings
                // attaches this handler only after restoring, so the restored values are not
                // written back.
                if (Created && sm_isAlive)
                {
                    // Left and Top are saved only in Normal state, so a maximized or minimized
                    // position never overwrites the restore position. The window state is saved in
                    // every state.
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_Left.ToString(), Left);
                        sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_Top.ToString(), Top);
                    }

                    sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_WindowState.ToString(), WindowState);
                }
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
        }

        private void EventHandler_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (Created && sm_isAlive)
                {
                    // Width and Height follow the same Normal-only rule as the position, so a
                    // maximized size is never stored as the normal size.
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_Width.ToString(), Width);
                        sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_Height.ToString(), Height);
                    }

                    sm_data.sm_userData.SM_Set(SM_SystemVars.SocialMap_WindowState.ToString(), WindowState); 
                }
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
        }

        private void EventHandler_ToolStripMenuItem_Registration_Click(
            object sender,
            EventArgs e)
        {
            try
            {
                // Does nothing once the window is disposed or has no data.
                if (sm_isAlive)
                {
                    // Unregistered: the registration dialog opens, a successful registration
                    // repaints the window, and any other result shows the trial or demo notice
                    // matching the license type.
                    if (!sm_data.sm_license.isRegistered())
                    {
                        if (sm_data.sm_license.registerUser(false, this) == RegisterResult.OK)
                        {
                            Refresh();
                        }
                        else
                        {
                            if (sm_data.sm_license.licenseType == LicenseTypes.Trial)
                            {
                                MessageBoxFunctions.showMessageBox("dialogregistration.unregistered.trial");
                            }
                            else
                            {
                                MessageBoxFunctions.showMessageBox("dialogregistration.unregistered.demo");
                            }
                        }                        
                    }
                    else
                    {
                        // Already registered: a yes/no question comes first, and only a Yes opens
                        // the registration again.
                        DialogResult result = MessageBoxFunctions.showMessageBox(94, MessageBoxenTypes.QuestionYesNo);

                        if (result == DialogResult.Yes && 
                            sm_data.sm_license.registerUser(false, this) == RegisterResult.OK)
                        {
                            Refresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        private void EventHandler_StatusStripLabel_LoginTime_MouseHover(
            object sender,
            EventArgs e)
        {
            Hashtable col = new Hashtable(1);
            // Time since the login connection was made. The placeholder is built from the largest
            // unit down: seconds, minutes prefixed when above 0, hours prefixed when at least 1.
            // For 1 h 5 min 30 s this gives roughly "1.09 <hours>, 5 <minutes>, 30 <seconds>",
            // since TotalHours is fractional.
            TimeSpan zeitDifferenz = DateTime.Now.Subtract(sm_data.sm_connectorData.sm_loginConnector.sm_connectionStamp);

            col.Add("$duration$", zeitDifferenz.Seconds + " " + sm_language.SM_GetText("words.seconds"));

            if (zeitDifferenz.Minutes > 0)
            {
                col["$duration$"] = zeitDifferenz.Minutes + 
                    " " + sm_language.SM_GetText("words.minutes") + ", " + 
                    col["$duration$"].ToString();
            }

            if (zeitDifferenz.TotalHours >= 1)
            {
                col["$duration$"] = zeitDifferenz.TotalHours +
                    " " + sm_language.SM_GetText("words.hours") + ", " +
                    col["$duration$"].ToString();
            }

            // The language text for status.logintime gets $duration$ replaced from the table.
            _labelStatusBarLoginTime.Tooltip = sm_language.SM_GetToolTipText("status.logintime", col);
        }

        private void EventHandler_statusStripUserLabel_DoubleClick(object sender, EventArgs e)
        {
            // The user data dialog refreshes the status bar labels when it closes with OK.
            sm_showUserDataDialog();
        }

        private void EventHandler_statusStripStationLabel_DoubleClick(object sender, EventArgs e)
        {
            // Requires both the manage_datasource module and the user right with the given ID; if
            // either is missing, the double-click is ignored without a message.
            if (!sm_license.IsModuleRegistered("manage_datasource"))
            {
                return;
            }
            if (!sm_data.sm_userData.sm_currentUser.sm_existsRight("EBE51CAC-16B9-427E-9B11-5832CA55F1B6"))
            {
                return;
            }
            sm_showDataSourceDialog();
        }
        #endregion SM_EVENT_HANDLERS

        private void EventHandler_SM_Data_CoreExiting(Enum_CoreExitReasons reason)
        {

        }

        private void EventHandler_SM_Data_CoreExit(Enum_CoreExitReasons reason)
        {
            // Every exit reason except ProgramExit closes the window. sm_close itself disposes the
            // data with ProgramExit, so this handler does not call sm_close again in that case.
            if (reason != Enum_CoreExitReasons.ProgramExit)
            {
                sm_close();
            }
        }

        #region SM_PROPERTIES

        /// <summary>
        /// true if the layout of the system controls is suspended too
        /// </summary>
        [Category("CALDARIX")]
        [DefaultValue(true)]
        public Boolean sm_useSystemLayoutSuspend
        {
            get { return _sm_useSystemLayoutSuspend; }
            set { _sm_useSystemLayoutSuspend = value; }
        }

        /// <summary>
        /// suspends or resumes the layout of the window
        /// </summary>
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("CALDARIX")]
        public Boolean sm_waitOnLayout
        {
            get
            {
                // A null field counts as false, so the getter is false until the first true is
                // set.
                return _sm_waitOnLayout == true;
            }
            set
            {
                // The designer never suspends layout.
                if (sm_isDesigneMode)
                {
                    return;
                }
                // Only a change acts, so a second true does not stack: one false resumes the
                // layout no matter how often true was set. True turns on the wait cursor and
                // suspends layout on the UI thread.
                if (_sm_waitOnLayout != value)
                {
                    _sm_waitOnLayout = value;
                    if (_sm_waitOnLayout == true)
                    {
                        sm_useWaitCursor = value;
                        execute(
                        delegate()
                        {
                            SuspendLayout();
                            if (sm_useSystemLayoutSuspend)
                            {
                                SystemFunctions.suspendLayout(this);
                            }
                        });
                        return;
                    }
                    // false turns the wait cursor off and resumes with ResumeLayout(true), which
                    // carries out the layout that was held back. The panel flag uses the same
                    // cursor, so ending either flag turns the cursor off.
                    sm_useWaitCursor = value;
                    execute(
                    delegate()
                    {
                        ResumeLayout(true);
                        if (sm_useSystemLayoutSuspend)
                        {
                            SystemFunctions.resumeLayout(this);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// suspends or resumes the layout of the panel holding the perspective
        /// </summary>
        [Category("CALDARIX")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue((string)null)]
        public Boolean sm_waitOnLayoutForPutInPanel
        {
            get
            {
                // Same three-state rule as sm_waitOnLayout; the form's SuspendLayout and
                // ResumeLayout are used, and only the SystemFunctions calls target the panel.
                return _sm_waitOnLayoutForPutInPanel == true;
            }
            set
            {
                if (sm_isDesigneMode)
                {
                    return;
                }
                if (_sm_waitOnLayoutForPutInPanel != value)
                {
                    _sm_waitOnLayoutForPutInPanel = value;
                    if (_sm_waitOnLayoutForPutInPanel == true)
                    {
                        sm_useWaitCursor = value;
                        execute(
                        delegate()
                        {
                            SuspendLayout();
                            if (sm_useSystemLayoutSuspend)
                            {
                                SystemFunctions.suspendLayout(_panelPerspectivePutIn);
                            }
                        });
                        return;
                    }
                    sm_useWaitCursor = value;
                    execute(
                    delegate()
                    {
                        ResumeLayout(true);
                        if (sm_useSystemLayoutSuspend)
                        {
                            SystemFunctions.resumeLayout(_panelPerspectivePutIn);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// sets the background image of the perspective panel
        /// </summary>
        /// <param name="image"></param>
        /// <param name="position"></param>
        public void sm_setBackGroundImage(Image image, ImageLayout position = ImageLayout.Center)
        {
            // Without a layout argument the image is centered.
            _panelPerspectivePutIn.BackgroundImage = image;
            _panelPerspectivePutIn.BackgroundImageLayout = position;
        }

        /// <summary>
        /// the panel which holds the perspective
        /// </summary>
        public System.Windows.Forms.Panel sm_perspectivePutInControl
        {
            get { return _panelPerspectivePutIn; }
        }

        /// <summary>
        /// paint event of the perspective panel
        /// </summary>
        public event PaintEventHandler sm_paintBackGround
        {
            // Subscriptions go straight to the panel's Paint event, so handlers get the panel's
            // graphics and coordinates, not the form's.
            add { _panelPerspectivePutIn.Paint += value; }
            remove { _panelPerspectivePutIn.Paint -= value; }
        }

        /// <summary>
        /// size of the images in the menus
        /// </summary>
        public Size sm_menuImageSize
        {
            get;
            private set;
        }

        /// <summary>
        /// loads a language file into the current language
        /// </summary>
        /// <param name="filename"></param>
        public void sm_addLanguageFile(String filename)
        {
            // Does nothing while no Language instance exists, so no file is loaded in that state.
            if (CALDARIX.Helpers.Language.Instance() != null)
            {
                CALDARIX.Helpers.Language.Instance().sm_loadFile(filename);
            }
        }

        public SM_CommandManager sm_commandManager
        {
            get
            {
                // Created on first access and kept for the window's lifetime.
                if (_sm_commandManager == null)
                {
                    _sm_commandManager = new SM_CommandManager();
                }
                return _sm_commandManager;
            }
        }

        /// <summary>
        /// shared autocomplete strings for textboxes
        /// </summary>
        public AutoCompleteStringCollection sm_stringCollection
        {
            get
            {
                // One shared collection: a string added to it shows up as a suggestion in every
                // registered text box.
                if (_sm_stringCollection == null)
                {
                    _sm_stringCollection = new AutoCompleteStringCollection();
                }
                return _sm_stringCollection;
            }
        }

        public void sm_addStringCollectionToTextBox(System.Windows.Forms.TextBox textbox)
        {
            if (textbox != null)
            {
                // The box is remembered in listadded and set to suggest from the shared
                // collection; registering it twice adds two list entries.
                listadded.Add(textbox);
                textbox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                textbox.AutoCompleteMode = AutoCompleteMode.Suggest;
                textbox.AutoCompleteCustomSource = sm_stringCollection;
            }
        }

        public void sm_removeStringCollectionFromTextBox(System.Windows.Forms.TextBox textbox)
        {
            if (textbox != null)
            {
                // List.Remove drops only one occurrence, and the box returns to no
                // auto-completion.
                listadded.Remove(textbox);
                textbox.AutoCompleteSource = AutoCompleteSource.None;
                textbox.AutoCompleteCustomSource = null;
            }
        }

        public List<IPerspectivePlugin> sm_perspectivePlugins
        {
            // Null until the first perspective load in sm_showPerspectivities.
            get { return _sm_perspectivePlugins; }
        }

        public Boolean sm_allowClose
        {
            get { return _sm_allowClose; }
        }

        [Localizable(true)]
        [Browsable(false)]
        public Boolean SM_LoadFromDLL
        {
            get { return _LoadFromDLL; }
            set { _LoadFromDLL = value; }
        }

        public IAboutBoxOpenListener sm_aboutBoxListener
        {
            get { return _sm_aboutBoxListener; }
            set { _sm_aboutBoxListener = value; }
        }

        [Browsable(false)]
        [Localizable(true)]
        public SM_StartArgumentHandler sm_startArguments
        {
            get
            {
                // The start-argument handler is created from the process command line on first
                // access; later calls return the same instance.
                if (SM_StartArgumentHandler.getInstance() == null)
                {
                    return SM_StartArgumentHandler.createInstance(Environment.GetCommandLineArgs());
                }
                return SM_StartArgumentHandler.getInstance();
            }
        }

        [Browsable(false)]
        [Localizable(true)]
        private CALDARIX.Helpers.Language sm_language
        {
            get
            {
                // The language comes from the logged-in data, so it is null before a successful
                // logon.
                if (_DatenBasis != null)
                {
                    return _DatenBasis.sm_language;
                }
                return null;
            }
        }

        [Localizable(true)]
        [Browsable(false)]
        public SM_Data sm_data
        {
            get { return _DatenBasis; }
        }

        [Browsable(false)]
        [Localizable(true)]
        public LicenseHandler sm_license
        {
            // Always the LicenseHandler singleton; the window keeps no license of its own.
            get { return LicenseHandler.getInstance; }
        }

        /// <summary>
        /// inserts the items at the beginning of the main menu
        /// </summary>
        /// <param name="items"></param>
        public void sm_addMainMenuItems(MenuButtonItemCALDARIX[] items)
        {
            // Inserting at the front in reverse keeps the given order: for [A, B, C], C goes in
            // first, then B, then A, giving A, B, C ahead of the existing items.
            for (Int32 i = items.Length - 1; i >= 0; i--)
            {
                _menuStrip.Items.Insert(0, items[i]);
            }
        }

        public Bar sm_toolStrip
        {
            get { return _toolStrip; }
        }

        /// <summary>
        /// text of the info label in the status bar
        /// </summary>
        public String sm_statusTripInfoText
        {
            // The getter reads the label directly; the setter goes through execute, so thread-pool
            // code such as the update check can set the text.
            get
            {
                return _labelStatusBarInfo.Text;
            }
            set
            {
                execute(
                delegate()
                {
                    _labelStatusBarInfo.Text = value;
                });
            }
        }

        /// <summary>
        /// text of the position label in the status bar
        /// </summary>
        public String sm_statusStripOtherText
        {
            get
            {
                // The position label starts hidden and disabled; while hidden, the getter returns
                // an empty string and the setter ignores the value.
                if (!_labelStatusBarPosition.Visible)
                {
                    return String.Empty;
                }
                return _labelStatusBarPosition.Text;
            }
            set
            {
                execute(
                delegate()
                {
                    if (_labelStatusBarPosition.Visible)
                    {
                        // The value is trimmed before it is shown.
                        _labelStatusBarPosition.Text = value.ToString().Trim();
                    }
                });
            }
        }

        /// <summary>
        /// executes the method on the thread of the window
        /// </summary>
        /// <param name="mi"></param>
        public void execute(MethodInvoker mi)
        {
            // A null delegate is ignored. Off the UI thread, Invoke waits until the delegate has
            // run, so callers can read captured variables right after the call; on the UI thread
            // it runs directly.
            if (mi == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(mi);
                return;
            }
            mi();
        }

        private void sm_loadMainComponents()
        {
            // Order needed before the logon dialog: language texts, then the license, then the
            // plugin loader.
            CALDARIX.Helpers.Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), true);
            LicenseHandler.getInstance.loadLicense();
            SM_Data.sm_initPluginLoader();
        }

        /// <summary>
        /// shows the login dialog
        /// </summary>
        /// <returns>true if the login succeeded</returns>
        private Boolean sm_showLoginWindow()
        {
            // The logon counts only when the dialog returns OK and delivers data; otherwise
            // _DatenBasis stays null and false is returned.
            sm_loadMainComponents();
            using (SM_DialogLogon dlgLogon = new SM_DialogLogon(sm_startArguments))
            {
                dlgLogon.Icon = Icon;
                dlgLogon.sm_window = this;
                if (dlgLogon.ShowDialog() == DialogResult.OK && dlgLogon.sm_data != null)
                {
                    _DatenBasis = dlgLogon.sm_data;
                    _DatenBasis.sm_window = this;
                    // Wires the data's exit events so a core exit for any reason other than
                    // ProgramExit closes this window.
                    _DatenBasis.sm_eventHandler_CoreExit += new sm_coreExited(EventHandler_SM_Data_CoreExit);
                    _DatenBasis.sm_eventHandler_CoreExiting += new sm_coreExiting(EventHandler_SM_Data_CoreExiting);
                    _DatenBasis.sm_startArguments = sm_startArguments;
                    return true;
                }
            }
            return false;
        }

        [Browsable(false)]
        [Localizable(true)]
        private Boolean sm_useWaitCursor
        {
            get
            {
                return UseWaitCursor;
            }
            set
            {
                // Does nothing when the value is unchanged; otherwise it sets UseWaitCursor and
                // the form cursor together.
                if (UseWaitCursor == value)
                {
                    return;
                }
                UseWaitCursor = value;
                if (value)
                {
                    Cursor = Cursors.WaitCursor;
                    return;
                }
                Cursor = Cursors.Default;
            }
        }

        private void SM_Icon()
        {
            try
            {
                // A failure is only logged; the form then keeps its default icon.
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
            }
        }

        [Localizable(true)]
        [Browsable(false)]
        public Boolean sm_isAlive
        {
            // False after disposal and before a successful logon, because sm_data is null then.
            get { return !IsDisposed && !Disposing && sm_data != null; }
        }

        /// <summary>
        /// restores size, position and state of the window from the user settings
        /// </summary>
        private void sm_loadUserSettings()
        {
            if (sm_isDesigneMode)
            {
                return;
            }
            DebugLogbook.write(LogbookActions.MethodStart);

            Int32 width = 0;
            Int32 height = 0;
            Int32 left = 0;
            Int32 top = 0;

            // Size is restored only when both height and width are stored, and the position only
            // when both left and top are; with only a width stored, the size stays as designed.
            SuspendLayout();

            if (sm_data.sm_userData.sm_getAsInt(SM_SystemVars.SocialMap_Height.ToString(), null, out height) &&
                sm_data.sm_userData.sm_getAsInt(SM_SystemVars.SocialMap_Width.ToString(), null, out width))
            {
                Size = new Size(width, height);
            }

            if (sm_data.sm_userData.sm_getAsInt(SM_SystemVars.SocialMap_Left.ToString(), null, out left) &&
                sm_data.sm_userData.sm_getAsInt(SM_SystemVars.SocialMap_Top.ToString(), null, out top))
            {
                Location = new Point(left, top);
            }

            FormWindowState state;
            if (sm_data.sm_userData.sm_getAsWindowState(SM_SystemVars.SocialMap_WindowState.ToString(), null, out state))
            {
                // The stored window state is applied after size and position, so a maximized
                // window still has the right normal bounds.
                WindowState = state;
            }

            // Attached only after restoring, so restoring does not write the same values back into
            // the user settings.
            LocationChanged += new EventHandler(EventHandler_LocationChanged);
            SizeChanged += new EventHandler(EventHandler_SizeChanged);

            DebugLogbook.write(LogbookActions.MethodEnd);
            ResumeLayout();
        }

        public Boolean sm_isDesigneMode
        {
            get { return SystemFunctions.isDesignMode; }
        }

        private void sm_showPerspectivities()
        {
            if (_sm_perspectivePlugins == null)
            {
                // Plugins are loaded only on the first call; later calls show the current
                // perspective again.
                sm_loadPerspectivities();
            }
            sm_showPerspective(sm_currentPerspective);
        }

        public void sm_createControl()
        {
            // Runs the same startup as the Load event by calling its handler directly.
            EventHandler_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// The status bar labels are exposed so other code can change their text or tooltip.
        /// </summary>
        public LabelItem sm_labelStatusBarStation
        {
            get { return _labelStatusBarStation; }
        }

        public LabelItem sm_labelStatusBarUser
        {
            get { return _labelStatusBarUser; }
        }

        public LabelItem sm_labelStatusBarLoginTime
        {
            get { return _labelStatusBarLoginTime; }
        }

        public LabelItem sm_labelStatusBarPosition
        {
            get { return _labelStatusBarPosition; }
        }

        /// <summary>
        /// fills the labels of the status bar
        /// </summary>
        public void sm_loadStatusStripText()
        {
            if (sm_isDesigneMode)
            {
                return;
            }
            try
            {
                DebugLogbook.write(LogbookActions.MethodStart);
                // Status bar layout is suspended while the labels change; the finally block
                // resumes it even when a lookup throws, and the exception still reaches the
                // caller.
                _statusBar.SuspendLayout();

                // The user label shows the user description inside the status.username text.
                _labelStatusBarUser.Text = sm_language.sm_getText2("status.username", new string[] { sm_data.sm_userData.SM_UserDescription });
                _labelStatusBarUser.Tooltip = sm_language.sm_getTooltipText2("status.username");
                _labelStatusBarUser.Image = GraphicFunctions.getIcon(Resources.res_Bitmap_User64x64, 16);

                // Shows the login connection's date and time in short format.
                _labelStatusBarLoginTime.Text = sm_language.sm_getText2("status.logintime", new string[] {
                    sm_data.sm_connectorData.sm_loginConnector.sm_connectionStamp.ToShortDateString(),
                    sm_data.sm_connectorData.sm_loginConnector.sm_connectionStamp.ToShortTimeString() });

                // Station text and tooltip both contain the name from the login connector's
                // connection arguments.
                _labelStatusBarStation.Text = sm_language.sm_getText2("status.station", new string[] { sm_data.sm_connectorData.sm_loginConnector.sm_connectionArguments.name });
                _labelStatusBarStation.Tooltip = sm_language.sm_getTooltipText2("status.station", new string[] { sm_data.sm_connectorData.sm_loginConnector.sm_connectionArguments.name });
                _labelStatusBarStation.Image = Resources.res_Bitmap_NetworkGroup16x16;

                // Clears the info label, which the debug memory entries and the update check write
                // to later.
                _labelStatusBarInfo.Text = String.Empty;
            }
            finally
            {
                _statusBar.ResumeLayout();
                DebugLogbook.write(LogbookActions.MethodEnd);
            }
        }

        public String SM_UserGuid
        {
            get { return sm_data.sm_userData.SM_UserGuid; }
        }

        public String SM_UserName
        {
            get { return sm_data.sm_userData.SM_Username; }
        }

        /// <summary>
        /// closes all perspectives, saves the user settings and ends the application
        /// </summary>
        /// <returns>true if the window was closed</returns>
        public Boolean sm_close()
        {
            // Re-entry guard: once a close has run or is running, this returns true at once. That
            // is what lets the Close() call at the end, and the FormClosing it raises, pass
            // through.
            if (_sm_isDisposed)
            {
                return true;
            }
            _sm_isDisposed = true;
            DebugLogbook.write(LogbookActions.MethodStart);
            try
            {
                // Without data or a login connector there is nothing to save, and the finally
                // block closes and exits because the flag is still true.
                if (sm_data != null && sm_data.sm_connectorData.sm_loginConnector != null)
                {
                    sm_data.sm_connectorData.sm_loginConnector.sm_open();
                    // The connector is opened and marked TryClosing while the perspectives are
                    // asked.
                    sm_data.sm_connectorData.sm_loginConnector.sm_connectorState = SM_DataConnectorStates.TryClosing;

                    _sm_allowClose = true;
                    if (_sm_perspectivePlugins != null)
                    {
                        for (Int32 i = 0; i < _sm_perspectivePlugins.Count; i++)
                        {
                            // Every perspective must agree, and asking stops at the first refusal;
                            // with three perspectives, a refusal by the second means the third is
                            // never asked.
                            _sm_allowClose = _sm_allowClose && _sm_perspectivePlugins[i].sm_close();
                            if (!_sm_allowClose)
                            {
                                break;
                            }
                        }
                    }

                    // On refusal the guard is reset so a later close runs again, and false is
                    // returned. The finally block still sets the connector state to Closed and
                    // closes it, but skips Close and Exit.
                    if (!_sm_allowClose)
                    {
                        _sm_isDisposed = false;
                        sm_data.sm_connectorData.sm_loginConnector.sm_connectorState = SM_DataConnectorStates.Empty;
                        return false;
                    }

                    sm_useWaitCursor = true;
                    // Three progress steps: after saving settings, after logging out and after
                    // disposing the data.
                    sm_progressBar.start(3, "appclose");

                    // Reopens the connector if a perspective closed it while closing itself.
                    if (!sm_data.sm_connectorData.sm_loginConnector.sm_isOpen)
                    {
                        sm_data.sm_connectorData.sm_loginConnector.sm_open();
                    }

                    // Settings are written only while a user is logged in.
                    if (sm_data != null && sm_data.sm_userData.SM_UserAngemeldet())
                    {
                        sm_data.sm_userData.sm_writeUserSettingsToConnector();
                    }
                    sm_progressBar.step("appclose");

                    sm_data.sm_userData.sm_logOutCurrentUser();
                    sm_progressBar.step("appclose");

                    // ProgramExit is the one reason EventHandler_SM_Data_CoreExit ignores, so this
                    // dispose does not call back into sm_close.
                    sm_data.sm_dispose(Enum_CoreExitReasons.ProgramExit);
                    sm_progressBar.step("appclose");
                    sm_progressBar.end("appclose");
                }
                _sm_isDisposed = true;
            }
            catch (Exception ex)
            {
                // Errors are shown, but the guard stays true from the start of the method, so the
                // finally block still closes the window and exits.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                if (sm_data != null && sm_data.sm_connectorData.sm_loginConnector != null)
                {
                    sm_data.sm_connectorData.sm_loginConnector.sm_connectorState = SM_DataConnectorStates.Closed;
                    sm_data.sm_connectorData.sm_loginConnector.sm_close();
                }

                // Close and Application.Exit run only when the close was not refused.
                if (_sm_isDisposed)
                {
                    Close();
                    Application.Exit();
                }
                DebugLogbook.write(LogbookActions.MethodEnd);
                sm_useWaitCursor = false;
            }
            return _sm_isDisposed;
        }

        public Boolean sm_isDisposed
        {
            // Also true while a close is running, before the form is actually disposed.
            get { return _sm_isDisposed || Disposing || IsDisposed; }
        }

        /// <summary>
        /// asks for registration on start if the license isn't registered
        /// </summary>
        private void sm_licenseCheckOnStart()
        {
            if (sm_isDesigneMode)
            {
                return;
            }

            // Registered licenses skip the dialog; only an unregistered one leads to registration
            // at start.
            Boolean registered = sm_data.sm_license.isRegistered();
            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "isRegistered = {0}", registered);

            if (!registered)
            {
                // The window is maximized and shown before the registration dialog opens, so the
                // dialog has a visible owner.
                WindowState = FormWindowState.Maximized;
                CreateControl();
                base.Show();
                Update();

                // TryOut shows the trial or demo notice. OK copies the registered name and
                // institution into the user data. Any other result ends the core.
                RegisterResult result = sm_license.registerUser(true, this);

                if (result == RegisterResult.TryOut)
                {
                    if (sm_license.licenseType == LicenseTypes.Trial)
                    {
                        MessageBoxFunctions.showMessageBox("dialogregistration.unregistered.trial");
                    }
                    else
                    {
                        MessageBoxFunctions.showMessageBox("dialogregistration.unregistered.demo");
                    }
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "RegistrationDialogResult = {0}", result.ToString());
                }
                else if (result == RegisterResult.OK)
                {
                    // Uses the first and last name from the registration; the second argument is
                    // passed as an empty string.
                    sm_data.sm_userData.SM_SetUserName(
                        sm_data.sm_userData.SM_UserGuid,
                        String.Empty,
                        sm_license.SM_RegistrationObject.SM_FirstName,
                        sm_license.SM_RegistrationObject.SM_LastName,
                        true);
                    // Only the institution is taken from the registration; the other work fields
                    // are passed empty.
                    sm_data.sm_userData.SM_SetUserWork(
                        sm_data.sm_userData.SM_UserGuid,
                        sm_license.SM_RegistrationObject.SM_Institution,
                        String.Empty,
                        String.Empty,
                        String.Empty,
                        String.Empty,
                        true);
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "RegistrationDialogResult = {0}", result.ToString());
                }
                else
                {
                    // Logged as an error before the core is ended.
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "RegistrationDialogResult = {0}", result.ToString());
                    // Any result other than TryOut or OK ends the core with RegistrationAbort.
                    sm_data.sm_dispose(Enum_CoreExitReasons.RegistrationAbort);
                }
                // Rebuilds the title from the license state after registration.
                sm_refreshText();
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        /// <summary>
        /// product name and version for the window title
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        public String sm_textBase
        {
            get
            {
                // While the data is disposing, the title is just the application name.
                if (sm_data.sm_isDisposing)
                {
                    return SM_Application.Name;
                }

                // Without a product version name the title is product name and short version. With
                // a version name and a short version without "{", it becomes "name version
                // {versionname}", since {{ and }} produce literal braces; for example "X", "2.1"
                // and "Pro" give "X 2.1 {Pro}".
                if (String.IsNullOrEmpty(sm_data.sm_license.SM_RegistrationObject.SM_ProductVersionName))
                {
                    if (!SM_Application.shortVersionString.Contains("{"))
                    {
                        return String.Format("{0} {1}", sm_data.sm_license.SM_RegistrationObject.SM_ProductName, SM_Application.shortVersionString);
                    }
                    return String.Format("{0} {1}", sm_data.sm_license.SM_RegistrationObject.SM_ProductName, SM_Application.shortVersionString);
                }

                if (SM_Application.shortVersionString.Contains("{"))
                {
                    return String.Format("{0} {1}", sm_data.sm_license.SM_RegistrationObject.SM_ProductName, SM_Application.shortVersionString);
                }
                return String.Format("{0} {1} {{{2}}}",
                    sm_data.sm_license.SM_RegistrationObject.SM_ProductName,
                    SM_Application.shortVersionString,
                    sm_data.sm_license.SM_RegistrationObject.SM_ProductVersionName);
            }
        }

        private void sm_refreshText()
        {
            // Assigning an empty string makes the Text setter rebuild the title from sm_textBase;
            // from another thread the assignment is invoked on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(
                delegate()
                {
                    Text = String.Empty;
                }));
                return;
            }
            Text = String.Empty;
        }

        /// <summary>
        /// window title, always followed by the product name and version
        /// </summary>
        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The designer shows the product name with a fixed suffix and never reads license
                // data.
                if (sm_isDesigneMode)
                {
                    base.Text = ProductName + " VS-Designer";
                    return;
                }
                // An empty value resets the title to the product part only.
                if (String.IsNullOrEmpty(value))
                {
                    base.Text = sm_textBase;
                    return;
                }
                // Any other value is stored and shortened by trimText with a limit of 50
                // characters, then joined with " :: " to the product part; "Project A" gives
                // "Project A :: X 2.1 {Pro}".
                _Text = value;
                base.Text = StringFunctions.trimText(_Text, MAXLENGTH_WINDOWTEXT) + " :: " + sm_textBase;
            }
        }

        [Browsable(true)]
        [Localizable(true)]
        public ProgressbarHandler sm_progressBar
        {
            get
            {
                // Created on first access around the status bar progress item; callers start, step
                // and end it by name.
                if (_sm_progressBar == null)
                {
                    return _sm_progressBar = new ProgressbarHandler(_progressbarStatusBar);
                }
                return _sm_progressBar;
            }
        }

        /// <summary>
        /// Opens the data source dialog modally with this window as owner and returns its result;
        /// an error is logged, shown and turned into Cancel.
        /// </summary>
        public DialogResult sm_showDataSourceDialog()
        {
            try
            {
                using (SM_DialogDataSources2 dlg = new SM_DialogDataSources2())
                {
                    dlg.sm_window = this;
                    return dlg.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return DialogResult.Cancel;
        }

        public DialogResult sm_showUserDataDialog()
        {
            try
            {
                using (SM_DialogUserData dlg = new SM_DialogUserData())
                {
                    dlg.sm_window = this;
                    // Only an OK refreshes the status bar labels, so a changed user description
                    // shows at once; any other result or an error gives Cancel.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        sm_loadStatusStripText();
                        return DialogResult.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return DialogResult.Cancel;
        }

        #endregion SM_PROPERTIES
    }
}
