/*
 * Builds the View drop-down of the main panel's menu once and hands back the same top item on
 * every later call. The fields hold the submenu items, and sm_createMenuItemsView creates them all
 * together the first time, while _ToolStripMenuItem_View is still null. It then sets each item's
 * name, image, translation key and namespace, style and click handler, and attaches them under the
 * top item. Click handlers and the popup-open handler are defined elsewhere in the partial class,
 * and the method reads sm_menuImageSize and sm_socialmapPerspective, which must be ready before
 * the first call.
 */
using System.Drawing;
using CALDARIX.Controls.DotNetBar;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols

{
    #region SM_SocialMapMainPanel_BuildMenu_View (Class)

    /// <summary>
    /// BuildMenu 
    /// </summary>
    public partial class SM_SocialMapMainPanel
    {
        // menuItems
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View;
        /// <summary>
        /// Each of these fields stays null until the first call of sm_createMenuItemsView, which
        /// fills all of them in one pass; they are internal, so other code in the assembly, such as
        /// the View popup-open handler, can reach the same instances after that.
        /// </summary>
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_FullSreen;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_Anonym;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_ObjectExplorer;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_HypothesisWindow;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_CollectorWindow;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_PropertyWindow;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_ShowCaseObjekts;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_Genogram;
        internal MenuButtonItemCALDARIX _ToolStripMenuItem_View_GenogramAutomatic;

        /// <summary>
        /// Returns the cached top View item, so repeated calls never add handlers twice or build
        /// duplicate children; the null check on the top field alone guards every child field.
        /// </summary>
        internal MenuButtonItemCALDARIX sm_createMenuItemsView()
        {
            #region menueItems_view 
            // The top field is assigned first, so if a later step throws (for instance a null
            // sm_socialmapPerspective at the GlobalName lines), the field is already non-null and
            // later calls return the partly built menu without retrying.
            if (_ToolStripMenuItem_View == null)
            {
                // All items are constructed before any is configured, so the genogram item can
                // take the automatic item as a child before that child's own properties are set.
                _ToolStripMenuItem_View = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_FullSreen = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_ObjectExplorer = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_PropertyWindow = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_Anonym = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_HypothesisWindow = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_CollectorWindow = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_Genogram = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_ShowCaseObjekts = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_View_GenogramAutomatic = new MenuButtonItemCALDARIX();

                // toolStripMenuItem_View
                _ToolStripMenuItem_View.Name = "_ToolStripMenuItem_View";
                // The top item uses the namespace "socialmap.mainmenu", while every child uses the
                // nested "socialmap.mainmenu.view", so a child's key such as "fullscreen" is
                // looked up one level below the top item's key "view".
                _ToolStripMenuItem_View.translationNameSpace = "socialmap.mainmenu";
                _ToolStripMenuItem_View.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View.translationKey = "view";
                // PopupOpen fires each time the drop-down opens, which lets the handler refresh
                // the children's state from the current panel before they are shown.
                _ToolStripMenuItem_View.PopupOpen += EventHandler_ToolStripMenuItem_View_DropDownOpening;
                _ToolStripMenuItem_View.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_FullSreen
                _ToolStripMenuItem_View_FullSreen.Name = "_ToolStripMenuItem_View_FullSreen";
                // The image and ImageFixedSize together decide the icon: ImageFixedSize makes
                // every menu item draw its image at sm_menuImageSize whatever the bitmap's own
                // size.
                _ToolStripMenuItem_View_FullSreen.Image = Core.Properties.Resources.res_Bitmap_FullScreen16x16;
                _ToolStripMenuItem_View_FullSreen.translationKey = "fullscreen";
                _ToolStripMenuItem_View_FullSreen.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_FullSreen.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_FullSreen.Click += EventHandler_ToolStripMenuItem_View_FullScreen_Click;
                _ToolStripMenuItem_View_FullSreen.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_FullSreen.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_ShowCaseObjekts
                _ToolStripMenuItem_View_ShowCaseObjekts.Name = "_ToolStripMenuItem_View_AllUsedObjekts";
                _ToolStripMenuItem_View_ShowCaseObjekts.Image = Core.Properties.Resources.res_Bitmap_ListBullets16x16;
                _ToolStripMenuItem_View_ShowCaseObjekts.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_ShowCaseObjekts.translationKey = "showcaseobjects";
                _ToolStripMenuItem_View_ShowCaseObjekts.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_ShowCaseObjekts.Click += EventHandler_ToolStripMenuItem_View_ShowCaseObjekts_Click;
                _ToolStripMenuItem_View_ShowCaseObjekts.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_ShowCaseObjekts.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_ObjectExplorer
                _ToolStripMenuItem_View_ObjectExplorer.Name = "_ToolStripMenuItem_View_ObjectExplorer";
                _ToolStripMenuItem_View_ObjectExplorer.ImageFixedSize = sm_menuImageSize;
                // BeginGroup draws a separator above this item; with the order given to AddRange
                // the menu reads as full screen, then object explorer and property window, then
                // hypothesis, collector, case objects and genogram, then anonym.
                _ToolStripMenuItem_View_ObjectExplorer.BeginGroup = true;
                _ToolStripMenuItem_View_ObjectExplorer.translationKey = "showobjectexplorer";
                _ToolStripMenuItem_View_ObjectExplorer.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_ObjectExplorer.Click += EventHandler_ToolStripMenuItem_Objektexplorer_Click;
                _ToolStripMenuItem_View_ObjectExplorer.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_ObjectExplorer.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_PropertyWindow
                _ToolStripMenuItem_View_PropertyWindow.Name = "_ToolStripMenuItem_View_PropertyWindow";
                // The object explorer and property window items, like the collector window, get no
                // image, so they show text only in the fixed-size image column.
                _ToolStripMenuItem_View_PropertyWindow.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_PropertyWindow.translationKey = "showpropertywindow";
                _ToolStripMenuItem_View_PropertyWindow.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_PropertyWindow.Click += EventHandler_ToolStripMenuItem_PropertyWindow_Click;
                _ToolStripMenuItem_View_PropertyWindow.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_PropertyWindow.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_HypothesisWindow
                _ToolStripMenuItem_View_HypothesisWindow.BeginGroup = true;
                _ToolStripMenuItem_View_HypothesisWindow.Name = "_ToolStripMenuItem_View_HypothesisWindow";
                _ToolStripMenuItem_View_HypothesisWindow.Image = Core.Properties.Resources.res_Bitmap_Edit16x16;
                // GlobalItem with a GlobalName links this item to any other DotNetBar item
                // carrying the same GlobalName, so changing a shared property on one, such as
                // checked or enabled state, is mirrored on the others.
                _ToolStripMenuItem_View_HypothesisWindow.GlobalItem = true;
                // The global name is built from the perspective name: a perspective named "map"
                // gives "map_casehypothesis", which keeps items of different perspectives from
                // being linked to each other.
                _ToolStripMenuItem_View_HypothesisWindow.GlobalName = string.Format("{0}_casehypothesis", sm_socialmapPerspective.sm_perspectiveName);
                _ToolStripMenuItem_View_HypothesisWindow.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_HypothesisWindow.translationKey = "showhypothesiswindow";
                _ToolStripMenuItem_View_HypothesisWindow.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_HypothesisWindow.Click += EventHandler_ToolStripMenuItem_View_Hypothesis_Click;
                _ToolStripMenuItem_View_HypothesisWindow.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_HypothesisWindow.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_CollectorWindow
                _ToolStripMenuItem_View_CollectorWindow.Name = "_ToolStripMenuItem_View_CollectorWindow";
                _ToolStripMenuItem_View_CollectorWindow.ImageFixedSize = sm_menuImageSize;
                // This is the only child given an explicit Size; the others keep the size the menu
                // lays out for them.
                _ToolStripMenuItem_View_CollectorWindow.Size = new Size(186, 22);
                _ToolStripMenuItem_View_CollectorWindow.translationKey = "showcollectorwindow";
                _ToolStripMenuItem_View_CollectorWindow.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_CollectorWindow.Click += EventHandler_ToolStripMenuItem_View_DataCollector_Click;
                _ToolStripMenuItem_View_CollectorWindow.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_CollectorWindow.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                
                // _ToolStripMenuItem_View_Genogram
                _ToolStripMenuItem_View_Genogram.Name = "_ToolStripMenuItem_View_Genogram";
                _ToolStripMenuItem_View_Genogram.GlobalItem = true;
                // Yields "<perspective>_viewstyle", so this item is linked to every other item in
                // the same perspective that uses that global name.
                _ToolStripMenuItem_View_Genogram.GlobalName = string.Format("{0}_viewstyle", sm_socialmapPerspective.sm_perspectiveName);
                // The genogram bitmaps are 24x24 while the other icons are 16x16; ImageFixedSize
                // below draws them at the common menu size.
                _ToolStripMenuItem_View_Genogram.Image = Core.Properties.Resources.res_Bitmap_Genogramm24x24;
                _ToolStripMenuItem_View_Genogram.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_Genogram.translationKey = "genogram";
                _ToolStripMenuItem_View_Genogram.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_Genogram.Click += EventHandler_ToolStripMenuItem_View_Genogram_Click;
                // The automatic genogram item becomes a nested submenu of the genogram item rather
                // than a direct child of View, and the genogram item still has its own click
                // handler.
                _ToolStripMenuItem_View_Genogram.DropDownItems.AddRange(new DevComponents.DotNetBar.BaseItem[] { _ToolStripMenuItem_View_GenogramAutomatic });                
                _ToolStripMenuItem_View_Genogram.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_Genogram.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_GenogramAutomatic
                _ToolStripMenuItem_View_GenogramAutomatic.Name = "_ToolStripMenuItem_View_GenogramAutomatic";
                _ToolStripMenuItem_View_GenogramAutomatic.GlobalItem = true;
                // For a perspective named "map" this gives "map_autogenogram", a global name
                // distinct from the genogram item's own.
                _ToolStripMenuItem_View_GenogramAutomatic.GlobalName = string.Format("{0}_autogenogram", sm_socialmapPerspective.sm_perspectiveName);
                _ToolStripMenuItem_View_GenogramAutomatic.Image = Core.Properties.Resources.res_Bitmap_GenogramAutomatic24x24;
                _ToolStripMenuItem_View_GenogramAutomatic.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_GenogramAutomatic.translationKey = "autogenogram";
                _ToolStripMenuItem_View_GenogramAutomatic.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_GenogramAutomatic.Click += EventHandler_ToolStripMenuItem_View_AutoGenogram_Click;
                _ToolStripMenuItem_View_GenogramAutomatic.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_GenogramAutomatic.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;

                // _ToolStripMenuItem_View_Anonym
                _ToolStripMenuItem_View_Anonym.BeginGroup = true;
                // This Name starts with "SM_" instead of the "_ToolStripMenuItem_" pattern the
                // other children use, so code that finds items by name must use this exact string.
                _ToolStripMenuItem_View_Anonym.Name = "SM_ToolStripMenuItem_Anonym";
                _ToolStripMenuItem_View_Anonym.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_View_Anonym.GlobalItem = true;
                _ToolStripMenuItem_View_Genogram.GlobalName = string.Format("{0}_viewstyle", sm_socialmapPerspective.sm_perspectiveName);
                _ToolStripMenuItem_View_Anonym.Image = Core.Properties.Resources.res_Bitmap_ProtectClose16x16;
                _ToolStripMenuItem_View_Anonym.translationKey = "anonym";
                _ToolStripMenuItem_View_Anonym.translationNameSpace = "socialmap.mainmenu.view";
                _ToolStripMenuItem_View_Anonym.Click += EventHandler_ToolStripMenuItem_View_Anonym_Click;
                _ToolStripMenuItem_View_Anonym.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
                _ToolStripMenuItem_View_Anonym.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.SystemDefault;
                

                // The order in this array, not the order of the field declarations or of the
                // configuration blocks above, sets the order in which the items appear in the
                // drop-down; the automatic genogram item is left out because it already sits under
                // the genogram item.
                _ToolStripMenuItem_View.DropDownItems.AddRange(new DevComponents.DotNetBar.BaseItem[]
                                                                   {
                                                                       _ToolStripMenuItem_View_FullSreen,
                                                                       _ToolStripMenuItem_View_ObjectExplorer,
                                                                       _ToolStripMenuItem_View_PropertyWindow,
                                                                       _ToolStripMenuItem_View_HypothesisWindow,
                                                                       _ToolStripMenuItem_View_CollectorWindow,
                                                                       _ToolStripMenuItem_View_ShowCaseObjekts,
                                                                       _ToolStripMenuItem_View_Genogram,
                                                                       _ToolStripMenuItem_View_Anonym
                                                                   });


            }
            #endregion menueItems_view

            // Returns the same instance on every call, whether it was just built or already
            // cached, so the caller can place it in the menu bar.
            return _ToolStripMenuItem_View;
        }

    }
    #endregion

}
