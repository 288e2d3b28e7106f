/*
 * Builds the project menu of the social map main panel once per panel instance and keeps every
 * item in a field of this partial class. sm_createMenuItemsCase first creates each leaf item and
 * sets its name, translation namespace and key, style, popup animation and click handler. It then
 * adds the leaves to their Open, Save and Import/Export parents, and adds all nine top-level
 * entries to the project item last. The login connector's type, read from sm_perspectiveData
 * during the build, decides which Open and Save leaves carry Ctrl+O, Ctrl+S and an icon. Global
 * names join the perspective name from sm_socialmapPerspective with a command suffix; the exit
 * entry is the one exception.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{

    using CALDARIX.Controls.DotNetBar;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;


    public partial class SM_SocialMapMainPanel : SM_ControlDraft
    {
        /// <summary>
        /// Builds the project menu once and caches it in _ToolStripMenuItem_Project. Later calls
        /// return that same instance, so the connection type read below is fixed at the first call
        /// and is not checked again.
        /// </summary>
        internal MenuButtonItemCALDARIX sm_createMenuItemsCase()
        {
            // This null test guards the whole build. sm_perspectiveData, its connector chain,
            // sm_socialmapPerspective and sm_menuImageSize are all read inside the block, so they
            // must already be set when the first call reaches this line. Later calls never read
            // them.
            if (_ToolStripMenuItem_Project == null)
            {
                // The top-level item is stored in the field before any child exists. From here on
                // the field is non-null, but its drop-down stays empty until the final AddRange at
                // the end of the block fills it.
                this._ToolStripMenuItem_Project = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project.Name = "_ToolStripMenuItem_Project";
                // Translation namespaces follow the menu path. This item uses socialmap.mainmenu
                // with key project, and its direct children use socialmap.mainmenu.project. The
                // Open, Save, current project and Import/Export leaves go one level deeper, for
                // example socialmap.mainmenu.project.open with key network.
                this._ToolStripMenuItem_Project.translationNameSpace = "socialmap.mainmenu";
                this._ToolStripMenuItem_Project.translationKey = "project";

                // The project dropdown gets its own PopupOpen handler. The Open, Save and
                // Import/Export submenus below each attach a handler of their own as well.
                this._ToolStripMenuItem_Project.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(EventHandler_ToolStripMenuItem_Case_DropDownOpening);
                // Every item built in this method gets StyleManagerControlled and Random popup
                // animation. An item added to this menu later should set both so it behaves like
                // its neighbours.
                this._ToolStripMenuItem_Project.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // Ctrl+N and the global name are set on the New entry outside any connector check,
                // so New keeps its shortcut and icon for every connector type.
                this._ToolStripMenuItem_Project_New = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_New.Name = "_ToolStripMenuItem_Project_New";
                this._ToolStripMenuItem_Project_New.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlN);
                this._ToolStripMenuItem_Project_New.GlobalItem = true;
                // The global name is prefixed with the perspective name, for example
                // "<perspective>_new". Each perspective then registers its own global item and the
                // same command does not clash between perspectives.
                this._ToolStripMenuItem_Project_New.GlobalName = string.Format("{0}_new", this.sm_socialmapPerspective.sm_perspectiveName);
                // ImageFixedSize takes its value from sm_menuImageSize. Most items use it, but the
                // project item, the Save parent, the Import/Export parent and Save under never get
                // a fixed size here. The four connector-dependent leaves get one only inside their
                // branch.
                this._ToolStripMenuItem_Project_New.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_New.translationKey = "new";
                this._ToolStripMenuItem_Project_New.translationNameSpace = "socialmap.mainmenu.project";

                // The New icon comes from SocialMap.Core resources, while the open and save icons
                // below come from CALDARIX resources.
                this._ToolStripMenuItem_Project_New.Image = SocialMap.Core.Properties.Resources.res_Bitmap_NewDocument16x16;
                // Click handlers go on leaf entries only. The project, Open, Save and
                // Import/Export parents react through PopupOpen instead.
                this._ToolStripMenuItem_Project_New.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_New_Click);
                this._ToolStripMenuItem_Project_New.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_New.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The network open entry is created before the connector check, so the branch
                // below adds its shortcut, global name and image to an instance that already
                // exists.
                this._ToolStripMenuItem_Case_Open_Network = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // Only the entry that matches the login connector's type gets Ctrl+O, a global
                // name and an icon. With Net, the network entry owns "<perspective>_open" and the
                // file entry has no shortcut. With File it is the other way round. This keeps two
                // items from ever registering the same shortcut or global name.
                if (this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.Database)
                {
                    // With a Database connector this branch and the matching save branch both run.
                    // Ctrl+O and Ctrl+S then both sit on network entries, and the two local
                    // entries keep only their name, text key and click handler.
                    this._ToolStripMenuItem_Case_Open_Network.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlO);
                    this._ToolStripMenuItem_Case_Open_Network.GlobalItem = true;
                    this._ToolStripMenuItem_Case_Open_Network.GlobalName = string.Format("{0}_open", this.sm_socialmapPerspective.sm_perspectiveName);
                    // Image and ImageFixedSize are set only in this branch. With a File connector,
                    // or any other type, the network open entry shows no icon of its own.
                    this._ToolStripMenuItem_Case_Open_Network.Image = CALDARIX.Properties.Resources.res_Bitmap_openFolder16x16;
                    this._ToolStripMenuItem_Case_Open_Network.ImageFixedSize = this.sm_menuImageSize;
                }

                // The Name string uses a Project prefix while the field uses Case. The other Case
                // open and save leaves below follow the same pattern, so a lookup by Name must use
                // these strings rather than the field names.
                this._ToolStripMenuItem_Case_Open_Network.Name = "_ToolStripMenuItem_Project_Open_Network";
                this._ToolStripMenuItem_Case_Open_Network.translationKey = "network";
                this._ToolStripMenuItem_Case_Open_Network.translationNameSpace = "socialmap.mainmenu.project.open";
                
                // The click handler is attached outside the connector branch. The network entry
                // stays clickable for every connector type; only its shortcut, global name and
                // icon depend on the type.
                this._ToolStripMenuItem_Case_Open_Network.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Open_Network_Click);
                this._ToolStripMenuItem_Case_Open_Network.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Case_Open_Network.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The local open entry is built the same way as the network one, but its shortcut
                // branch tests for File instead of Database.
                this._ToolStripMenuItem_Case_Open_Local = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // This is the mirror of the Net check above. If the connector type is neither Net
                // nor File, neither open entry gets Ctrl+O or an icon.
                if (this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.File)
                {
                    // Worked example: with perspective name P and a File connector, this entry
                    // gets GlobalName P_open, Ctrl+O and the folder icon, and the network entry
                    // built above has none of the three.
                    this._ToolStripMenuItem_Case_Open_Local.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlO);
                    this._ToolStripMenuItem_Case_Open_Local.GlobalItem = true;
                    this._ToolStripMenuItem_Case_Open_Local.GlobalName = string.Format("{0}_open", this.sm_socialmapPerspective.sm_perspectiveName);
                    this._ToolStripMenuItem_Case_Open_Local.Image = CALDARIX.Properties.Resources.res_Bitmap_openFolder16x16;
                    this._ToolStripMenuItem_Case_Open_Local.ImageFixedSize = this.sm_menuImageSize;
                }

                // BeginGroup puts a separator above the file entry, which splits it from the
                // network entry inside the Open submenu.
                this._ToolStripMenuItem_Case_Open_Local.BeginGroup = true;
                // The Name uses the Project prefix, like the network open entry, even though the
                // field says Case.
                this._ToolStripMenuItem_Case_Open_Local.Name = "_ToolStripMenuItem_Project_Open_Local";
                this._ToolStripMenuItem_Case_Open_Local.translationKey = "file";
                this._ToolStripMenuItem_Case_Open_Local.translationNameSpace = "socialmap.mainmenu.project.open";

                // As on the network entry, the click handler is wired for every connector type, so
                // both open entries remain usable from the mouse.
                this._ToolStripMenuItem_Case_Open_Local.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Open_Local_Click);
                this._ToolStripMenuItem_Case_Open_Local.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Case_Open_Local.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The Open parent is built after both leaves because the AddRange below copies the
                // current field values into the submenu. Building it before the leaves would add
                // whatever those fields held at that moment.
                this._ToolStripMenuItem_Project_Open = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_Open.Name = "_ToolStripMenuItem_Project_Open";
                this._ToolStripMenuItem_Project_Open.translationKey = "open";
                this._ToolStripMenuItem_Project_Open.translationNameSpace = "socialmap.mainmenu.project";

                // The Open parent always gets the folder icon and the fixed image size. The
                // submenu header therefore shows an icon even when the connector type gives
                // neither leaf one.
                this._ToolStripMenuItem_Project_Open.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.EventHandler_ToolStripMenuItem_Case_Open_DropDownOpening);
                this._ToolStripMenuItem_Project_Open.Image = CALDARIX.Properties.Resources.res_Bitmap_openFolder16x16;
                this._ToolStripMenuItem_Project_Open.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_Open.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_Open.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;
                // The Open submenu lists the network entry first, then the file entry. This order
                // does not depend on which entry holds Ctrl+O.
                this._ToolStripMenuItem_Project_Open.DropDownItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._ToolStripMenuItem_Case_Open_Network,
            this._ToolStripMenuItem_Case_Open_Local});

                // The network save entry is built first among the save leaves, matching its first
                // place in the Save submenu list below.
                this._ToolStripMenuItem_Case_Save_Network = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // BeginGroup sets a group start on the network save entry, which is the first item
                // in the Save submenu.
                this._ToolStripMenuItem_Case_Save_Network.BeginGroup = true;

                // Ctrl+S and the "<perspective>_save" global name follow the same rule as Open.
                // Only the save entry that matches the connector type carries them, so the two
                // entries never compete for one shortcut.
                if (this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.Database)
                {
                    // Under a Database connector the network save entry also takes the save icon
                    // and fixed size. Together with the open branch, both keyboard commands then
                    // point at network entries.
                    this._ToolStripMenuItem_Case_Save_Network.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
                    this._ToolStripMenuItem_Case_Save_Network.GlobalItem = true;
                    this._ToolStripMenuItem_Case_Save_Network.GlobalName = string.Format("{0}_save", this.sm_socialmapPerspective.sm_perspectiveName);
                    this._ToolStripMenuItem_Case_Save_Network.ImageFixedSize = this.sm_menuImageSize;
                    this._ToolStripMenuItem_Case_Save_Network.Image = CALDARIX.Properties.Resources.res_Bitmap_save16x16;
                }

                // The Name uses the Project prefix while the field is named with Case.
                this._ToolStripMenuItem_Case_Save_Network.Name = "_ToolStripMenuItem_Project_Save_Network";
                this._ToolStripMenuItem_Case_Save_Network.translationKey = "network";
                this._ToolStripMenuItem_Case_Save_Network.translationNameSpace = "socialmap.mainmenu.project.save";

                // The click handler is wired outside the branch, so saving to the network stays
                // reachable from the menu for every connector type.
                this._ToolStripMenuItem_Case_Save_Network.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Save_Network_Click);
                this._ToolStripMenuItem_Case_Save_Network.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Case_Save_Network.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The local save entry has no BeginGroup, so it shares a group with the network
                // save entry inside the Save submenu.
                this._ToolStripMenuItem_Case_Save_Local = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // This is the File side of the save shortcut rule. If it is changed, the Net
                // branch above must change with it, or both entries could hold Ctrl+S or neither
                // could.
                if (this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.File)
                {
                    // Worked example: with perspective name P and a File connector, this entry
                    // gets GlobalName P_save, Ctrl+S and the save icon, and the network save entry
                    // stays bare.
                    this._ToolStripMenuItem_Case_Save_Local.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
                    this._ToolStripMenuItem_Case_Save_Local.GlobalItem = true;
                    this._ToolStripMenuItem_Case_Save_Local.GlobalName = string.Format("{0}_save", this.sm_socialmapPerspective.sm_perspectiveName);
                    this._ToolStripMenuItem_Case_Save_Local.ImageFixedSize = this.sm_menuImageSize;
                    this._ToolStripMenuItem_Case_Save_Local.Image = CALDARIX.Properties.Resources.res_Bitmap_save16x16;
                }

                // Save under uses key fileunder in the same socialmap.mainmenu.project.save
                // namespace as the two other save leaves.
                this._ToolStripMenuItem_Case_Save_Local.Name = "_ToolStripMenuItem_Project_Save_Local";
                this._ToolStripMenuItem_Case_Save_Local.translationKey = "file";
                this._ToolStripMenuItem_Case_Save_Local.translationNameSpace = "socialmap.mainmenu.project.save";

                // The local save click handler is attached outside the File branch, so it is wired
                // for every connector type.
                this._ToolStripMenuItem_Case_Save_Local.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Save_Local_Click);
                this._ToolStripMenuItem_Case_Save_Local.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Case_Save_Local.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // "Save under" never gets a shortcut, global name or icon, whatever the connector
                // type is.
                this._ToolStripMenuItem_Case_Save_LocalUnder = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // The Name keeps the Project prefix used by the other save leaves, while the field
                // name says Case.
                this._ToolStripMenuItem_Case_Save_LocalUnder.Name = "_ToolStripMenuItem_Project_Save_LocalUnder";
                this._ToolStripMenuItem_Case_Save_LocalUnder.translationKey = "fileunder";
                this._ToolStripMenuItem_Case_Save_LocalUnder.translationNameSpace = "socialmap.mainmenu.project.save";

                // Save under is reachable only by mouse, because no shortcut is added to it
                // anywhere in this method.
                this._ToolStripMenuItem_Case_Save_LocalUnder.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Save_LocalUnder_Click);
                this._ToolStripMenuItem_Case_Save_LocalUnder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Case_Save_LocalUnder.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The Save parent is built after its three leaves for the same reason as the Open
                // parent: the AddRange below copies the fields as they are at that moment.
                this._ToolStripMenuItem_Project_Save = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // This BeginGroup acts in the top-level list, where Save is the third entry, so a
                // separator falls between Open and Save.
                this._ToolStripMenuItem_Project_Save.BeginGroup = true;
                this._ToolStripMenuItem_Project_Save.Name = "_ToolStripMenuItem_Project_Save";
                this._ToolStripMenuItem_Project_Save.translationKey = "save";
                this._ToolStripMenuItem_Project_Save.translationNameSpace = "socialmap.mainmenu.project";

                // The Save parent gets the save icon but, unlike the Open parent, no
                // ImageFixedSize. Its icon does not follow sm_menuImageSize.
                this._ToolStripMenuItem_Project_Save.Image = CALDARIX.Properties.Resources.res_Bitmap_save16x16;
                // The Save parent has its own PopupOpen handler, separate from the ones on the
                // project item and the Open parent.
                this._ToolStripMenuItem_Project_Save.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.EventHandler_ToolStripMenuItem_Case_Save_DropDownOpening);
                this._ToolStripMenuItem_Project_Save.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_Save.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;
                // The Save submenu holds network, file and "file under", in that order. Only one
                // of the first two carries Ctrl+S.
                this._ToolStripMenuItem_Project_Save.DropDownItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._ToolStripMenuItem_Case_Save_Network,
            this._ToolStripMenuItem_Case_Save_Local,
            this._ToolStripMenuItem_Case_Save_LocalUnder});

                // This item starts a group right after Save. Import/Export, which has no
                // BeginGroup, joins it, so the case properties and Import/Export entries sit
                // together above Close.
                this._ToolStripMenuItem_Project_CurrentProject_Rename = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_CurrentProject_Rename.BeginGroup = true;
                // The fixed image size is set, but no Image is assigned to this item in this
                // method.
                this._ToolStripMenuItem_Project_CurrentProject_Rename.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_CurrentProject_Rename.Name = "_ToolStripMenuItem_Project_CurrentProject_Rename";
                // The field name says "Rename", but the item uses the "caseproperties" translation
                // key and the case properties click handler.
                this._ToolStripMenuItem_Project_CurrentProject_Rename.translationKey = "caseproperties";
                this._ToolStripMenuItem_Project_CurrentProject_Rename.translationNameSpace = "socialmap.mainmenu.project.currentproject";

                // A click runs the case properties handler.
                this._ToolStripMenuItem_Project_CurrentProject_Rename.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Properties_Click);
                this._ToolStripMenuItem_Project_CurrentProject_Rename.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_CurrentProject_Rename.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // Export is created before Import, but its place in the submenu comes from the
                // later Add calls, not from the order of creation.
                this._ToolStripMenuItem_Project_ImportExport_Export = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_ImportExport_Export.Name = "_ToolStripMenuItem_Project_ImportExport_Export";
                this._ToolStripMenuItem_Project_ImportExport_Export.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_ImportExport_Export.translationKey = "export";
                this._ToolStripMenuItem_Project_ImportExport_Export.translationNameSpace = "socialmap.mainmenu.project.importexport";

                // Export is wired to a click handler and, unlike Import, is left enabled.
                this._ToolStripMenuItem_Project_ImportExport_Export.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Export_Click);
                this._ToolStripMenuItem_Project_ImportExport_Export.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_ImportExport_Export.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // Import gets the same fixed image size as Export and no image.
                this._ToolStripMenuItem_Project_ImportExport_Import = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_ImportExport_Import.Name = "_ToolStripMenuItem_Project_ImportExport_Import";
                this._ToolStripMenuItem_Project_ImportExport_Import.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_ImportExport_Import.translationKey = "import";
                this._ToolStripMenuItem_Project_ImportExport_Import.translationNameSpace = "socialmap.mainmenu.project.importexport";

                // Nothing in this method sets Enabled back to true. Any code that makes Import
                // usable lies outside this method.
                this._ToolStripMenuItem_Project_ImportExport_Import.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Import_Click);
                // Import starts out disabled.
                this._ToolStripMenuItem_Project_ImportExport_Import.Enabled = false;
                this._ToolStripMenuItem_Project_ImportExport_Import.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_ImportExport_Import.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // The Import/Export parent has no image, fixed size or BeginGroup, so it stays in
                // the group that the case properties entry starts.
                this._ToolStripMenuItem_Project_ImportExport = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_ImportExport.Name = "_ToolStripMenuItem_Project_ImportExport";
                this._ToolStripMenuItem_Project_ImportExport.translationKey = "importexport";
                this._ToolStripMenuItem_Project_ImportExport.translationNameSpace = "socialmap.mainmenu.project";

                // The Import/Export parent has its own PopupOpen handler, like the Open and Save
                // parents.
                this._ToolStripMenuItem_Project_ImportExport.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.EventHandler_ToolStripMenuItem_Export_DropDownOpening);
                this._ToolStripMenuItem_Project_ImportExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_ImportExport.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;
                // Import is added ahead of Export, so it is listed first even though Export is
                // built first.
                this._ToolStripMenuItem_Project_ImportExport.SubItems.Add(this._ToolStripMenuItem_Project_ImportExport_Import);
                // Children here are appended one at a time with SubItems.Add, while the Open, Save
                // and project lists use DropDownItems.AddRange with an array.
                this._ToolStripMenuItem_Project_ImportExport.SubItems.Add(this._ToolStripMenuItem_Project_ImportExport_Export);
                
                // Close is a plain leaf: it has no shortcut, no global name and no image.
                this._ToolStripMenuItem_Project_Close = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_Close.Name = "_ToolStripMenuItem_Project_Close";
                // Close starts its own group, so a separator falls between Import/Export and
                // Close.
                this._ToolStripMenuItem_Project_Close.BeginGroup = true;
                this._ToolStripMenuItem_Project_Close.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_Close.translationKey = "close";
                this._ToolStripMenuItem_Project_Close.translationNameSpace = "socialmap.mainmenu.project";

                // A click runs the case close handler.
                this._ToolStripMenuItem_Project_Close.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Close_Click);
                this._ToolStripMenuItem_Project_Close.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_Close.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                this._ToolStripMenuItem_Project_PageSetup = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // Page setup starts a group that Print joins, because Print has no BeginGroup. The
                // two print commands sit together between Close and Exit.
                this._ToolStripMenuItem_Project_PageSetup.BeginGroup = true;
                this._ToolStripMenuItem_Project_PageSetup.Name = "_ToolStripMenuItem_Project_PageSetup";
                this._ToolStripMenuItem_Project_PageSetup.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_PageSetup.translationKey = "printpagesetup";
                this._ToolStripMenuItem_Project_PageSetup.translationNameSpace = "socialmap.mainmenu.project";

                // The page setup icon comes from SocialMap.Core resources, like the New icon.
                this._ToolStripMenuItem_Project_PageSetup.Image = SocialMap.Core.Properties.Resources.res_Bitmap_PrintSetup;
                this._ToolStripMenuItem_Project_PageSetup.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_SeiteEinrichten_Click);
                this._ToolStripMenuItem_Project_PageSetup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_PageSetup.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                this._ToolStripMenuItem_Project_Print = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                // Print has a fixed image size and an icon, and unlike page setup it also gets a
                // shortcut.
                this._ToolStripMenuItem_Project_Print.Name = "_ToolStripMenuItem_Project_Print";
                this._ToolStripMenuItem_Project_Print.ImageFixedSize = this.sm_menuImageSize;
                this._ToolStripMenuItem_Project_Print.GlobalItem = true;
                // New and Print are the only perspective-prefixed global names set regardless of
                // connector type. With perspective name P, this name is P_print.
                this._ToolStripMenuItem_Project_Print.GlobalName = string.Format("{0}_print", this.sm_socialmapPerspective.sm_perspectiveName);
                this._ToolStripMenuItem_Project_Print.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlP);
                this._ToolStripMenuItem_Project_Print.translationKey = "print";
                this._ToolStripMenuItem_Project_Print.translationNameSpace = "socialmap.mainmenu.project";

                // The printer icon also comes from SocialMap.Core resources.
                this._ToolStripMenuItem_Project_Print.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Printer16x16;
                this._ToolStripMenuItem_Project_Print.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_Print_Click);
                this._ToolStripMenuItem_Project_Print.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_Print.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // Exit is the last entry in the project list and starts its own group, so a
                // separator falls between Print and Exit.
                this._ToolStripMenuItem_Project_ApplicationExit = new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX();

                this._ToolStripMenuItem_Project_ApplicationExit.BeginGroup = true;
                this._ToolStripMenuItem_Project_ApplicationExit.GlobalItem = true;
                // Unlike the per-perspective names, this global name has no perspective prefix.
                // Every panel that builds this menu uses the same "application_exit" name.
                this._ToolStripMenuItem_Project_ApplicationExit.GlobalName = "application_exit";
                // The Name follows the same Project prefix as the other top-level fields.
                this._ToolStripMenuItem_Project_ApplicationExit.Name = "_ToolStripMenuItem_Project_ApplicationExit";
                this._ToolStripMenuItem_Project_ApplicationExit.ImageFixedSize = this.sm_menuImageSize;
                // Alt+F4 is added as a menu shortcut here, in addition to any handling the window
                // itself gives that key.
                this._ToolStripMenuItem_Project_ApplicationExit.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.AltF4);
                this._ToolStripMenuItem_Project_ApplicationExit.translationKey = "exit";
                this._ToolStripMenuItem_Project_ApplicationExit.translationNameSpace = "socialmap.mainmenu.project";
                
                // A click runs the application close handler, the only handler in this menu named
                // for the application rather than the case.
                this._ToolStripMenuItem_Project_ApplicationExit.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_Case_ApplicationClose_Click);
                this._ToolStripMenuItem_Project_ApplicationExit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                this._ToolStripMenuItem_Project_ApplicationExit.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.Random;

                // This sets the top-level order of the project menu. The BeginGroup flags on
                // Open-under items, Save, case properties, Close, page setup and Exit set where
                // the separators fall in this list.
                this._ToolStripMenuItem_Project.DropDownItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._ToolStripMenuItem_Project_New,
            this._ToolStripMenuItem_Project_Open,
            this._ToolStripMenuItem_Project_Save,
            this._ToolStripMenuItem_Project_CurrentProject_Rename,
            this._ToolStripMenuItem_Project_ImportExport,
            this._ToolStripMenuItem_Project_Close,
            this._ToolStripMenuItem_Project_PageSetup,
            this._ToolStripMenuItem_Project_Print,
            this._ToolStripMenuItem_Project_ApplicationExit});

            }

            // The return value can only be null if this partial class sets
            // _ToolStripMenuItem_Project to null somewhere else. Otherwise it is the cached menu.
            return this._ToolStripMenuItem_Project;
        }
    }
}
