/*
 * Keeps the work area's tab pages in step with the data: a fixed main page, an optional genogram
 * page and one page per container object. sm_createTab builds the tab item, links it to its panel
 * in both directions and adds the panel to the tab control, after sm_setDefaultsToTabPage has
 * wired the page's window references and mouse/control handlers. Pages are found by tab name,
 * which for container pages is the container's sm_guid, so lookup, selection, visibility and text
 * changes all go through the tab control's Tabs[name] indexer. sm_clear disposes every page and
 * nulls the main and genogram references so that the create methods build them again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Properties;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    partial class SM_WorkArea
    {
        #region designer proteties

        /// <summary>
        /// Fixed element type that marks this control as the work area; there is no setter.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public SM_ElementTypes sm_elementType
        {
            get
            {
                return SM_ElementTypes.arbeitsbereich;
            }
        }

        public bool sm_useThirdPartyBox { get; set; }

        /// <summary>
        /// Visibility is tied to Enabled: the getter reports Enabled, not Visible, so a control
        /// shown but disabled reads as false.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool sm_visible
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                // Enabled is set before Show/Hide, so a hidden work area is also disabled.
                this.Enabled = value;
                if (value)
                {
                    this.Show();
                }
                else
                {
                    this.Hide();
                }
            }
        }

        #endregion

        #region controls

        /// <summary>
        /// liefert die Hauptarbeitsfläche
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        [DefaultValue((SM_WorkAreaTabPage)null)]
        public SM_WorkAreaTabPage sm_workAreaTabPage { get; private set; }

        /// <summary>
        /// Set only by sm_createTabPageGenogram and reset to null by sm_clear.
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        [DefaultValue((SM_GenoGramTabPage)null)]
        public SM_GenoGramTabPage sm_genoGramTabPage { get; private set; }

        /// <summary>
        /// gibt es ein Genogramm tabpage?
        /// </summary>
        [DefaultValue((SM_GenoGramTabPage)null)]
        [Category("SocialMap")]
        [Browsable(true)]
        public bool sm_hasGenoGramTabPage
        {
            // True once sm_createTabPageGenogram has run, even while that page is hidden by a
            // close.
            get
            {
                return this.sm_genoGramTabPage != null;
            }
        }

        /// <summary>
        /// Remembered separately so a value set before the genogram page exists is applied when
        /// that page is created.
        /// </summary>
        private bool _sm_isGenogramCloseable = false;
        public bool sm_isGenogramCloseable
        {
            get { return this._sm_isGenogramCloseable; }
            set
            {
                // The page may not exist yet; the stored flag is then used later by
                // sm_createTabPageGenogram.
                if (this.sm_genoGramTabPage != null)
                {
                    this.sm_genoGramTabPage.TabItem.CloseButtonVisible = value;
                }
                this._sm_isGenogramCloseable = value;
            }
        }

        /// <summary>
        /// Reads the selected tab's attached panel; yields null when no tab is selected or the
        /// panel is not a SM_SocialMapTabPageDraft.
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        [DefaultValue((SM_SocialMapTabPageDraft)null)]
        public SM_SocialMapTabPageDraft sm_currentTabPage
        {
            get
            {
                if (this.TabCount > 0 && this._tabControl.SelectedTab != null)
                {
                    return this._tabControl.SelectedTab.AttachedControl as SM_SocialMapTabPageDraft;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Null is ignored; a page is matched by its Name, which must equal its tab item's
                // name, otherwise nothing is selected.
                if (value != null)
                {
                    SuperTabItemCALDARIX TabpageITem = this.sm_getTabItem(value.Name);
                    if (TabpageITem != null)
                    {
                        this._tabControl.SelectedTab = TabpageITem;
                    }
                }
            }
        }

        /// <summary>
        /// The selected tab as a SuperTabItemCALDARIX, or null when nothing is selected or the item
        /// is of another type.
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        [DefaultValue((SuperTabItemCALDARIX)null)]
        public SuperTabItemCALDARIX sm_currentTabItem
        {
            get
            {
                if (this._tabControl.SelectedTab != null)
                {
                    return this._tabControl.SelectedTab as SuperTabItemCALDARIX;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null value leaves the selection as it is.
                if (value != null)
                {
                    this._tabControl.SelectedTab = value;
                }
            }
        }

        /// <summary>
        /// liefert den tabpage, auf dem das objekt liegt
        /// </summary>
        public SM_SocialMapTabPageDraft sm_getParentTabPage(SM_Objekte ob)
        {

            // EcoMap objects live on their container's page or, with no container, on the main
            // page; every other view style is put on the genogram page, which is null if it has
            // not been created.
            if (ob.sm_viewStyle == SM_ViewStyles.EcoMap)
            {
                if (ob.sm_container != null)
                {
                    return this.sm_getTabPage(ob.sm_container);
                }
                else
                {
                    return this.sm_workAreaTabPage;
                }
            }

            return this.sm_genoGramTabPage;
        }

        /// <summary>
        /// Returns the page of a container object; null for a null object or any non-container
        /// element type.
        /// </summary>
        public SM_ContainerTabPage sm_getTabPage(SM_Objekte Objekt)
        {
            if (Objekt == null)
            {
                return null;
            }
            if (Objekt.sm_elementType != SM_ElementTypes.container)
            {
                return null;
            }

            // The container's sm_guid is the tab name, so the string overload does the lookup; a
            // cast that fails gives null.
            return this.sm_getTabPage(Objekt.sm_guid) as SM_ContainerTabPage;
        }


        /// <summary>
        /// setzt einen TabPage anhand des TabPagenamen als aktiv
        /// </summary>
        /// <param name="tabpagename"></param>
        public void sm_setCurrentTabPage(string tabpagename)
        {
            // Makes the tab visible first, so a tab hidden by its close button can be selected
            // again; an unknown name changes nothing.
            SuperTabItemCALDARIX item = this.sm_setTabVisibility(tabpagename, true);
            if (item != null)
            {
                this._tabControl.SelectedTab = item;
            }
        }

        /// <summary>
        /// Shows or hides a container's page; throws when the object is null, no longer alive or
        /// not a container.
        /// </summary>
        public void sm_setTabVisibility(SM_Objekte container, bool visible)
        {
            if (container == null)
            {
                throw new System.ArgumentNullException("container");
            }
            if (!SM_SocialMapElementDraft.sm_isAlive(container))
            {
                throw new System.ArgumentException("container", "object doesn't alive");
            }
            if (container.sm_elementType != SM_ElementTypes.container)
            {
                throw new System.ArgumentException("container", "it must a container");
            }

            // Unknown guids are ignored by the string overload, so a container without a page
            // causes no error.
            this.sm_setTabVisibility(container.sm_guid, visible);
        }

        public void sm_selectPreviousTabItem(SuperTabItem tab)
        {
            // IndexOf gives -1 for a tab not in the collection, so both 0 and -1 leave the
            // selection unchanged.
            int vastWert = this._tabControl.Tabs.IndexOf(tab);
            if (vastWert > 0)
            {
                this._tabControl.SelectedTabIndex = vastWert - 1;
            }
        }

        /// <summary>
        /// Looks up the tab item by name and returns its attached page.
        /// </summary>
        public SM_SocialMapTabPageDraft sm_getTabPage(string name)
        {
            BaseItem item = this._tabControl.Tabs[name];
            // Returns null for unknown names and for items that are not SuperTabItemCALDARIX.
            if (item != null)
            {
                if (item is SuperTabItemCALDARIX)
                {
                    return (this._tabControl.Tabs[name] as SuperTabItemCALDARIX).AttachedControl as SM_SocialMapTabPageDraft;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null both for an unknown name and for an item that is not a
        /// SuperTabItemCALDARIX.
        /// </summary>
        public SuperTabItemCALDARIX sm_getTabItem(string name)
        {
            BaseItem item = this._tabControl.Tabs[name];
            if (item != null)
            {
                return item as SuperTabItemCALDARIX;
            }
            return null;
        }

        #endregion

        #region propertys

        /// <summary>
        /// liefert oder setzt den aktiv bearbeiteten Tabpagenamen
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Category("SocialMap")]
        public string sm_currentTabName
        {
            // Empty string, not null, when no tab is selected.
            get
            {
                if (this._tabControl.SelectedTab != null)
                {
                    return this._tabControl.SelectedTab.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                //wenn es den tabpage gibt dann...
                //wird er als aktiv gesetzt!
                if (this._tabControl.Tabs.Contains(value))
                {
                    // Names not in the tab collection are ignored, so an invalid value keeps the
                    // current selection.
                    this._tabControl.SelectedTab = this._tabControl.Tabs[value] as SuperTabItem;
                }
            }
        }

        /// <summary>
        /// Exposes the live tab item collection, not a copy; it holds tab items, not the page
        /// panels.
        /// </summary>
        public SubItemsCollection TabPages
        {
            get
            {
                return this._tabControl.Tabs;
            }
        }

        /// <summary>
        /// Counts tab items, so a genogram page whose panel exists but whose item is not yet
        /// inserted is not counted.
        /// </summary>
        public int TabCount
        {
            get
            {
                return this._tabControl.Tabs.Count;
            }
        }

        #endregion

        #region tabpages

        /// <summary>
        /// setzt den Text des übergebenen SuperTabItemCALDARIX
        /// </summary>
        /// <param name="tabpagename"></param>
        /// <param name="text"></param>
        public SuperTabItemCALDARIX sm_setText(string tabpagename, string text)
        {
            // The delegate is built on first use and handed to the item's execute method, which
            // runs the text change.
            MethodInvoker method = null;

            // The as-cast makes an unknown name or a foreign item type yield null, in which case
            // nothing changes and null is returned.
            SuperTabItemCALDARIX item = this._tabControl.Tabs[tabpagename] as SuperTabItemCALDARIX;

            if (item != null)
            {
                item.execute(method ?? (method = () =>
                {
                    item.Text = text;
                }));
            }
            return item;
        }

        /// <summary>
        /// setzt den Text und das Bild des übergebenen SuperTabItemCALDARIX
        /// </summary>
        /// <param name="tabpagename"></param>
        /// <param name="text"></param>
        /// <param name="icon"></param>
        public SuperTabItemCALDARIX sm_setTextAndImage(string tabpagename, string text, Image icon)
        {
            // Same lookup as sm_setText, but failures are logged and shown to the user and null is
            // returned instead of throwing.
            try
            {

                MethodInvoker method = null;

                SuperTabItemCALDARIX item = this._tabControl.Tabs[tabpagename] as SuperTabItemCALDARIX;

                if (item != null)
                {
                    item.execute(method ?? (method = () =>
                    {
                        item.Text = text;
                        // A null icon leaves the tab's current image in place; only the text is
                        // replaced.
                        if (icon != null)
                        {
                            item.Image = icon;
                        }
                    }));
                }
                return item;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return null;
        }

        /// <summary>
        /// setzt den Sichtbarkeitsstatus für den Tabpage Control
        /// </summary>
        /// <param name="name"></param>
        /// <param name="visible"></param>
        public SuperTabItemCALDARIX sm_setTabVisibility(string name, bool visible)
        {
            // Returns the found item so callers such as sm_setCurrentTabPage can select it
            // afterwards; null means the name is unknown.
            SuperTabItemCALDARIX item = this.sm_getTabItem(name);
            if (item != null)
            {
                // Item and panel are switched together so a hidden tab leaves no panel visible
                // underneath.
                item.AttachedControl.Visible = item.Visible = visible;
            }
            return item;
        }

        /// <summary>
        /// entfernt alle im workarea vorhandenen tabpages
        /// </summary>
        public void sm_clear()
        {
            // The finally block runs even if disposing a page throws, so the collections and page
            // references are always reset.
            try
            {
                // The index only moves past null or already disposed items; other entries are
                // expected to leave the collection while their controls are disposed.
                for (int i = 0; i < this._tabControl.Tabs.Count;)
                {
                    if (this._tabControl.Tabs[i] == null || this._tabControl.Tabs[i].IsDisposed)
                    {
                        i++;
                        continue;
                    }
                    //wenn der tabpage-item einen Control enthält
                    if ((this._tabControl.Tabs[i] as SuperTabItem).AttachedControl != null)
                    {
                        // Child controls of the page are disposed first, then the page's control
                        // list is cleared and the page itself disposed.
                        for (int j = 0; j < (this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Controls.Count;)
                        {
                            if ((this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Controls[j] == null || (this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Controls[j].IsDisposed)
                            {
                                j++;
                            }
                            //dann zuerst alle tabpage.controls dispose
                            (this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Controls[j].Dispose();
                        }
                        (this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Controls.Clear();
                        (this._tabControl.Tabs[i] as SuperTabItem).AttachedControl.Dispose();
                    }
                    else
                    {
                        // A tab item without a page is disposed directly.
                        this._tabControl.Tabs[i].Dispose();
                    }
                }
            }
            finally
            {
                // Clearing the references lets sm_createMainTabPage and sm_createTabPageGenogram
                // build fresh pages for the next file.
                this._tabControl.Tabs.Clear();

                //auf null setzen ..damit anschließend ggf. eine neue datei geöffnet werden kann.
                this.sm_workAreaTabPage = null;
                this.sm_genoGramTabPage = null;
            }
        }

        /// <summary>
        /// liefert die im trägerelement vorhandenen tabpages als List
        /// hier nicht die .Tabpages nutzen
        /// </summary>
        public List<SM_SocialMapTabPageDraft> sm_tabpages
        {
            get
            {
                // Pages are collected from the tab control's child controls, not from Tabs,
                // because the panels are added there by sm_createTab even when their tab item is
                // inserted elsewhere or hidden.
                List<SM_SocialMapTabPageDraft> list = new List<SM_SocialMapTabPageDraft>(this._tabControl.Controls.Count);
                foreach (Control ctrl in this._tabControl.Controls)
                {
                    if (ctrl is SM_SocialMapTabPageDraft)
                    {
                        list.Add(ctrl as SM_SocialMapTabPageDraft);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Selects a container's page; null or non-container objects are silently ignored.
        /// </summary>
        public void sm_setCurrentTabPage(SM_Objekte container)
        {
            //ein objekt, welches nicht NULL sein darf
            if (container == null)
            {
                return;
            }
            if (container.sm_elementType != SM_ElementTypes.container)
            {
                return;
            }
            //den zugehörigen tabpage (identifizierbar mit container.sm_guid)
            this.sm_setCurrentTabPage(container.sm_guid);
        }

        /// <summary>
        /// Matches by tab name, i.e. the container guid or one of the two fixed page names.
        /// </summary>
        public bool sm_existsTabPage(string name)
        {
            return this._tabControl.Tabs.Contains(name);
        }

        /// <summary>
        /// Creates the genogram page once; later calls only make a hidden page visible again and
        /// return the same instance.
        /// </summary>
        public SM_GenoGramTabPage sm_createTabPageGenogram()
        {
            if (this.sm_genoGramTabPage == null)
            {
                // Layout is suspended while the page and its tab item are built and placed.
                this._tabControl.SuspendLayout();

                this.sm_genoGramTabPage = new SM_GenoGramTabPage();
                this.sm_genoGramTabPage.sm_socialmapPerspective = this.sm_socialmapPerspective;
                // Fixed name by which the genogram tab is found through Tabs[name].
                this.sm_genoGramTabPage.Name = "11111111-1111-1111-1111-111111111111";
                this.sm_genoGramTabPage.BackColor = SM_Variablen.COLOR_GENOGRAM_BACKGROUND;

                this.sm_setDefaultsToTabPage(this.sm_genoGramTabPage, this.sm_genoGramTabPage.BackColor);



                // addItem is false so the item is not appended; it is inserted at a fixed position
                // below.
                SuperTabItem TabItem = this.sm_createTab(this.sm_genoGramTabPage, this.sm_language.SM_GetText("genogram","socialmap.workarea.tabpage"), "11111111-1111-1111-1111-111111111111", Resources.res_Bitmap_Genogramm24x24, false);


                // Applies the closeable flag that may have been set before the page existed.
                TabItem.CloseButtonVisible = this.sm_isGenogramCloseable;

                //das Genogram muss im tab control direkt nach der Arbeitsfläche stehen
                this._tabControl.Tabs.Insert(1, TabItem);
                // Index 1 assumes the main page's tab is already at index 0.
                TabItem = null;
                // Generations are created only after the page is in the tab control.
                this.sm_genoGramTabPage.sm_createGenerations();

                // ResumeLayout(false) defers layout, and the explicit PerformLayout then lays out
                // once with the new tab.
                this._tabControl.ResumeLayout(false);
                this._tabControl.PerformLayout();
            }
            else
            {
                // Reopening after a close only restores visibility; the generations are not built
                // again.
                if (!sm_genoGramTabPage.Visible)
                {
                    this.sm_genoGramTabPage.Visible = true;
                    this.sm_genoGramTabPage.TabItem.Visible = true;
                }
            }
            return this.sm_genoGramTabPage;
        }

        /// <summary>
        /// Creates the page for a container or returns the existing one; throws for null or
        /// non-container objects.
        /// </summary>
        public SM_ContainerTabPage sm_createTabPageContainer(SM_Objekte container)
        {
            if (container == null)
            {
                throw new System.ArgumentNullException("container");
            }
            if (container.sm_elementType != SM_ElementTypes.container)
            {
                throw new System.ArgumentNullException("container", "only container could be used");
            }
            
            //wird container ein zweites mal geladen ->existiert TabPage schon?
            if (this._tabControl.Tabs.Contains(container.sm_guid))
            {
                // A container loaded a second time reuses its page, so each guid has at most one
                // tab.
                return this.sm_getTabPage(container.sm_guid) as SM_ContainerTabPage;
            }

            // Layout stays suspended until the tab item has been added.
            this._tabControl.SuspendLayout();

            //wenn noch nict vorhanden
            SM_ContainerTabPage cp = new SM_ContainerTabPage();
            // Set before sm_setDefaultsToTabPage, which assigns the same perspective again.
            cp.sm_socialmapPerspective = this.sm_socialmapPerspective;

            //tabpage-eigenschaften übernehmen .. tabpage und elemente erzeugen
            this.sm_setDefaultsToTabPage(cp,SM_Variablen.COLOR_WORKAREA_BACKGROUND);

            cp.BackColor = SM_Variablen.COLOR_WORKAREA_BACKGROUND;
            // Links the page back to its container; sm_getContainerForTabPage reads this.
            cp.sm_container = container;

            // The tab is named with the container's guid and titled with its text, so later
            // renames go through sm_setText with that guid.
            this.sm_createTab(cp, container.Text, container.sm_guid, container.sm_imageBase, true);

            this._tabControl.ResumeLayout(false);
            this._tabControl.PerformLayout();

            return cp;
        }

        /// <summary>
        /// Applies the shared style and wiring to any page; each call adds the handlers once more,
        /// so it is meant to run once per page.
        /// </summary>
        private SM_SocialMapTabPageDraft sm_setDefaultsToTabPage(SM_SocialMapTabPageDraft tp, Color BackgroundColor)
        {
            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "TabPageName = {0}", tp.Name);
            
            // The tab control's style is applied before the border is set to none, so the border
            // setting wins.
            this._tabControl.addStyle(tp);
            tp.PanelStyle.Border = eStyleBorderType.None;

            // Pages get the window, perspective and property window references of the work area.
            tp.sm_window = this.sm_window;
            tp.sm_socialmapPerspective = this.sm_socialmapPerspective;
            tp.sm_propertyWindow = this.sm_propertyWindow;


            tp.BorderStyle = BorderStyle.None;
            tp.AllowDrop = true;
            tp.AutoScroll = true;

            // ControlAdded records the newest object, MouseMove updates the status bar coordinates
            // and MouseDown opens the context menu on right click.
            tp.ControlAdded += new ControlEventHandler(this.EventHandler_ControlAdded);
            tp.MouseMove += new MouseEventHandler(this.EventHandler_MouseMove);
            tp.MouseDown += new MouseEventHandler(this.EventHandler_TabPage_MouseDown);

            DebugLogbook.write(LogbookActions.MethodEnd);
            return tp;
        }

        /// <summary>
        /// erstellt den TabPage der standardmäßig angezeigt wird wenn keine SozioKarten oder genogramm angelegt wurden
        /// </summary>
        public SM_WorkAreaTabPage sm_createMainTabPage()
        {
            // Creates the main page once; later calls return the existing page.
            if (this.sm_workAreaTabPage == null)
            {
                this.sm_workAreaTabPage = new SM_WorkAreaTabPage();
                this.sm_setDefaultsToTabPage(this.sm_workAreaTabPage, SM_Variablen.COLOR_WORKAREA_BACKGROUND);
                this.sm_workAreaTabPage.sm_socialmapPerspective = this.sm_socialmapPerspective;

                // Fixed name by which the main tab is found through Tabs[name].
                this.sm_workAreaTabPage.Name = "00000000-0000-0000-0000-000000000000";
                this.sm_workAreaTabPage.BackColor = SM_Variablen.COLOR_WORKAREA_BACKGROUND;

                // addItem is true, so the main tab is appended; called on an empty tab control it
                // becomes index 0, where sm_createTabPageGenogram expects it.
                SuperTabItem TabItem = this.sm_createTab(this.sm_workAreaTabPage, this.sm_language.SM_GetText("workarea.text"), "00000000-0000-0000-0000-000000000000", Resources.res_bitmap_WorkArea, true);
                // The main page has no close button, so it can never be hidden through the tab
                // strip.
                TabItem.CloseButtonVisible = false;

                return this.sm_workAreaTabPage;
            }
            return this.sm_workAreaTabPage;
        }

        /// <summary>
        /// Maps a tab name back to its container object; main and genogram pages, and unknown
        /// names, give null.
        /// </summary>
        public SM_Objekte sm_getContainerForTabPage(string TabpageName)
        {
            SM_SocialMapTabPageDraft page = this.sm_getTabPage(TabpageName);

            if (page != null && page is SM_ContainerTabPage)
            {
                return (page as SM_ContainerTabPage).sm_container;
            }
            return null;
        }

        /// <summary>
        /// Builds a tab item for a page; with addItem false the caller must put the item into Tabs
        /// itself.
        /// </summary>
        private SuperTabItemCALDARIX sm_createTab(SM_SocialMapTabPageDraft panel, string text, string name, Image image, bool addItem)
        {
            SuperTabItemCALDARIX tsi = new SuperTabItemCALDARIX();
            // Styles the item to match the tab control.
            this._tabControl.addStyle(tsi);

            // Item and page refer to each other: AttachedControl here and panel.TabItem below.
            tsi.AttachedControl = panel;
            tsi.GlobalItem = false;
            tsi.Name = name;
            tsi.Text = text;
            tsi.EnableMarkup = true;
            // The source image is converted to a TABITEM_IMAGE_SIZE icon, aligned bottom-centre.
            tsi.Image = GraphicFunctions.getIcon(image, TABITEM_IMAGE_SIZE, System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom, HorizontalAlignment.Center) as Image;

            //damit auch der tabpage das tabitem kennt
            panel.TabItem = tsi;

            // The panel is always added to Controls, which is where sm_tabpages looks for pages.
            this._tabControl.Controls.Add(panel);

            // Only when true is the item appended to the end of the tab strip.
            if (addItem)
            {
                this._tabControl.Tabs.Add(tsi);
            }

            return tsi;
        }

        #endregion

        #region SM_Objekt

        /// <summary>
        /// Set by EventHandler_ControlAdded whenever an object control is added to a page.
        /// </summary>
        public SM_Objekte sm_latestCreatedElement { get; private set; }

        #endregion
    }
}
