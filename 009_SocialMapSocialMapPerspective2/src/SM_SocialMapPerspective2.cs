namespace SocialMap.SocialMapPerspective2
{
    using System;
    using System.Linq;
    using SocialMap.Core.Functions;
    using System.Windows.Forms;
    using SocialMap.Core.Models;
    using System.Drawing;
    using SocialMap.Core.Interfaces;
    using SocialMap.SocialMapPerspective2.Interfaces;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using SocialMap.SocialMapPerspective2.Data;
    using SocialMap.SocialMapPerspective2.Models;
    using CALDARIX.Controls.DotNetBar;
    using CALDARIX.Helpers;
    using CALDARIX.Functions;
    using SocialMap.Core.Controls.Window;
    using SocialMap.Core.Data;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using DevComponents.DotNetBar;

    /// <summary>
    /// das Modul welches für die Darstellung im SocialMap-Programm benutzt wird
    /// </summary>
    public sealed class SM_SocialMapPerspective2 : IPerspectivePlugin, IUpdateablePlugin, CALDARIX.Interfaces.IPlugin, ICoreData, IWindow, ICore, IxObjectExplorer, IxPropertyWindow, IxWorkArea, IxSocialMapPerspectiveData
    {
        /// <summary>
        /// der Pluginname
        /// </summary>
        internal const string PLUGIN_NAME = "socialmapperspective";

        /// <summary>
        /// The perspective declares itself as not licensable; checkLicense also always returns
        /// false.
        /// </summary>
        internal const bool LICENSABLE = false;

        /// <summary>
        /// das Hauptfenster welches die Daten hält und steuert
        /// </summary>
        private SM_SocialMapMainPanel _mainControl;

        /// <summary>
        /// damit bekannt ist wuie oft das Plugin multiple aktiviert wurde, wird oft von TimeBorder gebraucht
        /// </summary>
        private int _activationCounter;

        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        /// <summary>
        /// das AnzeigObject sm_mainControl bzw. Hauptfenster
        /// </summary>
        public Control sm_mainControl
        {
            get
            {
                if (_mainControl == null)
                {
                    // The panel is created lazily on first access, and that access also wires up
                    // the back reference and the current window.
                    _mainControl = new SM_SocialMapMainPanel(this);
                    _mainControl.sm_socialmapPerspective = this;
                    _mainControl.sm_window = this.sm_window;
                }
                return _mainControl;
            }
        }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                {
                    // The perspective data is looked up once by its fixed extension key and then
                    // cached; if the cast fails it stays null and the lookup is retried on the
                    // next access.
                    _sm_perspectiveData = sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                }

                return _sm_perspectiveData;
            }
        }

        private Bitmap _sm_toolStripImage;

        /// <summary>
        /// gebe das für das ToolsStripItem benötigte bild wieder
        /// </summary>
        public Bitmap sm_toolStripImage
        {
            get
            {
                if (_sm_toolStripImage == null)
                {
                    _sm_toolStripImage = CALDARIX.Functions.GraphicFunctions.getIcon(SocialMap.Core.Properties.Resources.res_bitmap_WorkArea, 16, System.Windows.Forms.VisualStyles.VerticalAlignment.Center, System.Windows.Forms.HorizontalAlignment.Center);
                }
                return _sm_toolStripImage;
            }

        }

        /// <summary>
        /// schließt die Perspektive
        /// </summary>
        /// <returns>kann verlassen werden</returns>
        public bool sm_close()
        {
            if (_mainControl != null)
            {
                return _mainControl.sm_close();
            }
            return true;
        }

        /// <summary>
        /// die Hauptmenüelemente
        /// </summary>
        public MenuButtonItemCALDARIX[] sm_menuItems
        {
           get 
            {
                if (_mainControl != null)
                {
                    // The menus are rebuilt on every read, so each call returns new item
                    // instances.
                    return new MenuButtonItemCALDARIX[] { _mainControl.sm_createMenuItemsCase(), _mainControl.sm_createMenuItemsEdit(), _mainControl.sm_createMenuItemsView(), _mainControl.sm_createMenuItemAction() };
                }
                return null;
           }
        }
        /// <summary>
        /// Fenster aktualisieren
        /// </summary>
        public void Update()
        {
            this.sm_window.Update();
        }

        private SM_MainMenuItemsViewModel _sm_mainMenuItems;
        public SM_MainMenuItemsViewModel sm_mainMenuItems
        {
            get
            {
                if (_sm_mainMenuItems == null)
                {
                    // Built from the current field without creating the panel; if this is read
                    // before sm_mainControl, the view model holds null and is cached that way.
                    _sm_mainMenuItems= new SM_MainMenuItemsViewModel(_mainControl);
                }
                return _sm_mainMenuItems;
            }
        }

        /// <summary>
        /// Fügt einen Button zum ToolStrip hinzu
        /// </summary>
        /// <param name="button">Button der hinzugefügt werden soll</param>
        /// <param name="pos">Position des Buttons</param>
        /// <returns>konnte der Button hinzugefügt werden</returns>
        public bool sm_addToolStripButton(MenuButtonItemCALDARIX button, short pos)
        {
            if (_mainControl != null)
            {
                _mainControl.sm_addToolStripButton(button, pos);
            }
            // Always returns false, even when the button was handed to the panel.
            return false;
        }

        /// <summary>
        /// gebe das colorScheme der Perpektive wieder
        /// </summary>
        public ColorScheme colorScheme
        {
            // There is no null check here, so this fails if it is read before the main panel
            // exists.
            get { return _mainControl.sm_dotNetBarManager.ColorScheme; }
        }

        /// <summary>
        /// Entfernt einen ToolStripButton
        /// </summary>
        /// <param name="button">der Button der enfternt werden soll</param>
        public void sm_removeToolStripButton(MenuButtonItemCALDARIX button)
        {
            if (_mainControl != null)
            {
                _mainControl.sm_removeToolStripButton(button);
            }
        }

        /// <summary>
        /// gebe wieder ob auf dieser Perspektive die erstellten Grafiken ein Wasserzeichen haben sollen
        /// </summary>
        public bool sm_showWaterMarkOnExports
        {
            get
            {
                return this._mainControl.sm_showWaterMarkOnExports;
            }
        }

        public bool sm_useWaitCursor
        {
            get { return _mainControl != null && _mainControl.sm_useWaitCursor; }
            set
            {
                if (_mainControl != null)
                {
                    _mainControl.sm_useWaitCursor = value;
                }
            }
        }

        /// <summary>
        /// gebe die Sonderdokumentfunktionen wieder
        /// </summary>
        public MenuButtonItemCALDARIX[] sm_menuDocumentItems
        {
            get 
            {
                if (this.sm_mainControl != null)
                {
                    return (this.sm_mainControl as SM_SocialMapMainPanel).sm_menuDocumentItems;
                }

                return null;
            }
        }

        /// <summary>
        /// gebe die Elemente des ToolStrips wieder
        /// </summary>
        public MenuButtonItemCALDARIX[] sm_toolStripItems
        {
            get
            {
                if (_mainControl != null)
                {
                    (this.sm_mainControl as SM_SocialMapMainPanel).sm_createToolStripItems();
                    // The toolbar items are regenerated before they are copied, so the array
                    // reflects the current state of the panel.
                    return (this.sm_mainControl as SM_SocialMapMainPanel).sm_toolStripItems.ToArray();
                }

                return null;
            }
        }

        /// <summary>
        /// gebe wieder ob der ToolStrip in diese Perspektive sichtbar ist
        /// </summary>
        public bool sm_showToolStrip
        {
            get { return true; }
        }

        /// <summary>
        /// gebe wieder die Arbeitsfläche
        /// </summary>
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (_mainControl != null)
                {
                    return _mainControl.sm_workArea;
                }

                return null;
            }
        }

        /// <summary>
        /// gebe den Datenexplorer wieder
        /// </summary>
        public SM_ObjectExplorer sm_objectExplorer
        {
            get
            {
                if (_mainControl != null)
                {
                    return _mainControl.sm_objektExplorer;
                }
                return null;
            }
        }

        /// <summary>
        /// gebe das Eigenschaftenfenster wieder
        /// </summary>
        public SM_PropertyWindow sm_propertyWindow
        {
            get
            {
                if (_mainControl != null)
                {
                    return _mainControl.sm_propertyWindow;
                }
                return null;
            }
        }

     
        #region MainControl

        /// <summary>
        /// erstelle das Hauptfenster
        /// </summary>
        public void sm_createControl()
        {
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.Action.lang.xml", false);
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.Edit.lang.xml", false);
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.Project.lang.xml", false);
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.View.lang.xml", false);
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.Info.lang.xml", false);
            Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.lang.xml", false);

            // Haupkontrolle erstellen
            (sm_mainControl as SM_SocialMapMainPanel).sm_createBaseControl();
            // Komponenten laden
            (sm_mainControl as SM_SocialMapMainPanel).sm_loadMainComponents();

            // Keeps the undo and redo menu entries in step with the command manager of this
            // perspective.
            sm_commandManager.managerChanged += new CommandManagerChanged(EventHandler_SM_Window_CommandManager_Changed);

            // auf Sichtbarkeitsänderung reagieren
            sm_data.sm_viewStateChanged -= new SM_ViewStateChanged(Eventhandler_SM_Data_ViewStateChanged);
            sm_data.sm_viewStateChanged += new SM_ViewStateChanged(Eventhandler_SM_Data_ViewStateChanged);
            sm_created = true;
        }

        private void EventHandler_Window_paintBackGround(object sender, PaintEventArgs e)
        {
            // While the surface is shown, nothing is painted on the background.
            if (_mainControl.sm_showSurface)
            {
                return;
            }

            // das Quadrat für die Umweltinformation anzeigen
            if (SM_Application.IsDebugVersion || CALDARIX.Helpers.DebugLogbook.useLog)
            {
                string xMessage = SM_Functions.sm_getEnvironmentInfo().Trim();
                SizeF xSize = e.Graphics.MeasureString(xMessage, new Font(sm_window.Font.FontFamily, 10F, FontStyle.Bold));
                e.Graphics.DrawString(xMessage, new Font(sm_window.Font.FontFamily, 10F, FontStyle.Bold), Brushes.DarkRed, new PointF(this.sm_window.sm_clientRectangle.Left, (int)(this.sm_window.sm_clientRectangle.Height - xSize.Height)));
            }
        }

        /// <summary>
        /// Erstellt das Hintergrundbild
        /// </summary>
        private void sm_setBackGroundImage()
        {
            using (Font xFont = new Font(this.sm_window.Font.FontFamily, 30, FontStyle.Regular))
            {
                Bitmap xLogo = Core.Properties.Resources.res_Bitmap_SocialMapLogo200;

                string xStrFalltitel = string.Format(" {0} ", sm_data.sm_currentAspect.sm_text);

                // die größe der Texte ermitteln
                Size xFallSize = StringFunctions.getSizeOf(xStrFalltitel, xFont);

                // The gradient runs vertically (90°) across the height of the title text, from red
                // to grey-blue.
                using (Brush BrushText = new LinearGradientBrush(new Rectangle(0, xFallSize.Height / 2, xFallSize.Width, xFallSize.Height * 2),
                    Color.FromArgb(200, 0, 6), Color.FromArgb(60, 71, 76), 90))
                {
                    // die größe der Bildes aufgrund der Texte und des LOGOS ermitteln
                    Bitmap bmp = new Bitmap(Math.Max(xFallSize.Width, xLogo.Width), xFallSize.Height + xLogo.Height + 20);
                    // auf das bmp zeichnen
                    using (Graphics xGrafik = Graphics.FromImage(bmp))
                    {
                        GraphicFunctions.setHighQuality(xGrafik);
                        xGrafik.SmoothingMode = SmoothingMode.AntiAlias;
                        // Logo erstellen
                        xGrafik.DrawImage(xLogo, (bmp.Width - xLogo.Width) / 2, 0, xLogo.Width, xLogo.Height);

                        // das „-“ zeichnen
                        xGrafik.DrawString("—", xFont, BrushText, new Point(bmp.Width / 2 - 3, xLogo.Height - 16));

                        // den Fall zeichnen
                        xGrafik.DrawString(xStrFalltitel, xFont, BrushText, new Point((bmp.Width - xFallSize.Width) / 2, xLogo.Height + 18));
                    }
                    // The bitmap is built on a worker thread, so it is handed to the window
                    // through execute rather than set directly. It is not disposed here because
                    // the window keeps it.
                    sm_window.execute(() => { sm_window.sm_setBackGroundImage(bmp, ImageLayout.Center); });
                }
                xLogo = null;
            }
        }

        private void sm_setBackGroundImageAsync()
        {
            // Building the image runs on the thread pool so that activating the perspective does
            // not wait for the text and logo rendering.
            ThreadPool.QueueUserWorkItem((stateinfo) =>
            {
                this.sm_setBackGroundImage();
            });

        }

        /// <summary>
        /// Es wurde der Sichtbarkeitsstatus geändert
        /// </summary>
        /// <param name="NewViewState">der neue Status</param>
        private void Eventhandler_SM_Data_ViewStateChanged(SM_ViewStates NewViewState)
        {
            if (_mainControl.sm_caseModel != null)
            {
                // The window title always follows the case model and is cleared when no case is
                // open, before the public or anonymous view is applied.
                _mainControl.sm_window.Text = sm_perspectiveData.sm_caseData.sm_getTitle(_mainControl.sm_caseModel);
            }
            else
            {
                _mainControl.sm_window.Text = string.Empty;
            }
            // Any state other than Public leads to the anonymous view.
            if (NewViewState == SM_ViewStates.Public)
            {
                // Öffentliche Ansicht
                _mainControl.sm_setPublicView();
            }
            else
            {
                // Anonyme Ansicht
                _mainControl.sm_setAnonymView();
            }
        }

        /// <summary>
        /// Die Undofunktion wurde geändert, daher muß die Anzeige im MainMenu geändert werden
        /// </summary>
        /// <param name="sender">der Verursacher</param>
        /// <param name="e">der Status</param>
        private void EventHandler_SM_Window_CommandManager_Changed(CommandManagerCALDARIX sender, EventArgs e)
        {
            // The menu is updated only for this perspective's own manager.
            if (sm_commandManager == sender)
            {
                // Undo
                _mainControl._ToolStripMenuItem_Edit_Undo.Enabled = sender.canUndo;
                if (_mainControl._ToolStripMenuItem_Edit_Undo.Enabled)
                {
                    // nextUndo is read only when the item is enabled, that is when the manager
                    // reports that undo is possible.
                    _mainControl._ToolStripMenuItem_Edit_Undo.toolTipText = sender.nextUndo.text;
                }
                else
                {
                    _mainControl._ToolStripMenuItem_Edit_Undo.toolTipText = string.Empty;
                }

                // Redo
                _mainControl._ToolStripMenuItem_Edit_Redo.Enabled = sender.canRedo;
                if (_mainControl._ToolStripMenuItem_Edit_Redo.Enabled)
                {
                    _mainControl._ToolStripMenuItem_Edit_Redo.toolTipText = sender.nextRedo.text;
                }
                else
                {
                    _mainControl._ToolStripMenuItem_Edit_Redo.toolTipText = string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// kann die Perspektive angezeigt werden
        /// </summary>
        public bool sm_showable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// soll auf beeichtigter Lizens geprüft werden
        /// </summary>
        public bool checkLicense
        {
            get
            {
                return false;
            }
        }

        private CommandManagerCALDARIX _sm_commandManager;

        /// <summary>
        /// gebe den CommandManagerCALDARIX der perspektive wieder
        /// </summary>
        public CommandManagerCALDARIX sm_commandManager
        {
            get
            {
                // The manager is fetched from the window once and then cached; it stays null while
                // there is no window.
                if (_sm_commandManager == null && this.sm_window != null)
                {
                    _sm_commandManager = this.sm_window.sm_commandManager.sm_get(this);
                }
                return _sm_commandManager;
            }
        }

        public bool sm_created { get; private set; }

        /// <summary>
        /// die Perspektive wurde aktiviert
        /// </summary>
        public void sm_activated()
        {
            // Counts activations so that start arguments are handled only on the first one.
            _activationCounter++;

            if (sm_window != null)
            {
                // Background für die Perspektive
                sm_setBackGroundImageAsync();
                // This subscription is undone in sm_deActivated, so activation and deactivation
                // must always come in pairs.
                this.sm_window.sm_paintBackGround += new PaintEventHandler(EventHandler_Window_paintBackGround);
                // This relies on the main panel already existing once a window is set.
                this.sm_window.sm_perspectivePutInControl.BackColor = this._mainControl.BackColor = this.sm_window.BackColor = Core.Functions.SM_Variablen.COLOR_WORKAREA_BACKGROUND;
                this.sm_window.sm_labelStatusBarPosition.Visible = this.sm_window.sm_labelStatusBarPosition.Enabled = true;
            }

            // Statuszeile für die Position des Mauszeigers anpassen
            if (this.sm_workArea != null)
            {
                this.sm_workArea.SM_SetLocationLabel(Point.Empty);
            }

            if (_activationCounter == 1)
            {
                // Opening a case from the start arguments happens on the first activation only. As
                // the start perspective it is activated in the window's Load, before the window is
                // shown (and before its licence check), so the case opens once the window is shown.
                this.sm_window.Shown += (sender, e) => this._mainControl.sm_openCaseFromStartArguments();
            }
        }

        /// <summary>
        /// die Perspektive wurde deaktiviert
        /// </summary>
        public void sm_deActivated()
        {
            if (this.sm_window != null)
            {
                // Background für die Perspektive
                this.sm_window.sm_paintBackGround -= new PaintEventHandler(EventHandler_Window_paintBackGround);
                // Clearing the image when deactivating keeps this perspective's branding from
                // showing behind other perspectives.
                this.sm_window.sm_setBackGroundImage(null, ImageLayout.Center);
                this.sm_window.sm_labelStatusBarPosition.Visible = this.sm_window.sm_labelStatusBarPosition.Enabled = false;
            }
        }

        private string _sm_perspectiveName;

        /// <summary>
        /// gebe den anzuzeigenden Namen der Perspektive innerhalb des SocialMap wieder
        /// </summary>
        public string sm_perspectiveName
        {
            get 
            {
                if (_sm_perspectiveName == null)
                {
                    // The language file is loaded here as well, because the name can be read
                    // before sm_createControl has run.
                    Language.LoadFile("SocialMap.Controls.SM_SocialMapMainWindow.lang.xml", false);
                    _sm_perspectiveName = Language.GetText("socialmap.perspectivename");
                }

                return _sm_perspectiveName;
            }
        }

        /// <summary>
        /// gebe die Mindestversion des SocialMap Core wieder welch benötigt wird, damit das Plugin arbeiten kann
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version("2.3.12.2250"); }
        }

        /// <summary>
        /// der Name des Plugins
        /// </summary>
        public string name
        {
            get { return PLUGIN_NAME; }
        }

        SM_Window _sm_window;

        /// <summary>
        /// gebe das Fenster aus dem SocialMap -Programm wieder
        /// </summary>
        public SM_Window sm_window
        {
            get { return _sm_window; }
            set
            {
                _sm_window = value;
                // A window set after the panel exists is passed on to it; before that, the panel
                // picks the window up when it is created.
                if (_mainControl != null)
                {
                    _mainControl.sm_window = value;
                }
            }
        }

        public SM_Data sm_data { get; set; }
    }
}
