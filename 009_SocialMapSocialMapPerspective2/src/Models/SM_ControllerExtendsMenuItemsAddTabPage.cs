/*
 * A mutable value type that bundles the settings for building an "add tab page" menu item: the
 * base element, the parent tab page, the menu item, a click handler and flags about which objekts
 * and tab pages to include. Being a struct, it is copied on assignment and when passed, so setting
 * a property on a copy leaves the original unchanged. A default instance has every flag false and
 * every reference null.
 */
using System;
using CALDARIX;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Models
{
    public struct SM_ControllerExtendsMenuItemsAddTabPage
    {
        #region sm_baseObjekt
        private SM_SocialMapElementDraft _sm_base;
        public SM_SocialMapElementDraft sm_baseObjekt { get { return _sm_base; } set { this._sm_base = value; } }
        #endregion

        #region sm_enableOnExistsCopy
        private bool _sm_enableOnExistsCopy;
        public bool sm_enableOnExistsCopy { get { return _sm_enableOnExistsCopy; } set { this._sm_enableOnExistsCopy = value; } }
        #endregion

        #region sm_showInVisibleTabPages
        private bool _sm_showInVisibleTabPages;
        public bool sm_showInVisibleTabPages { get { return _sm_showInVisibleTabPages; } set { _sm_showInVisibleTabPages = value; } }
        #endregion

        #region sm_includeGenogramObjekts
        /// <summary>
        /// The backing field names differ from the property names here and below:
        /// _sm_showGenogramObjekts backs sm_includeGenogramObjekts.
        /// </summary>
        private bool _sm_showGenogramObjekts;
        public bool sm_includeGenogramObjekts { get { return _sm_showGenogramObjekts; } set { _sm_showGenogramObjekts = value; } }
        #endregion

        #region sm_includeMainAreaObjekts
        private bool _sm_showMainAreaObjekts;
        public bool sm_includeMainAreaObjekts { get { return _sm_showMainAreaObjekts; } set { _sm_showMainAreaObjekts = value; } }
        #endregion
        
        #region sm_includeInVisibleObjekts
        private bool _sm_showInVisibleObjekts;
        public bool sm_includeInVisibleObjekts { get { return _sm_showInVisibleObjekts; } set { _sm_showInVisibleObjekts = value; } }
        #endregion

        #region sm_parentTabPage
        private SM_SocialMapTabPageDraft _sm_parentTabPage;
        public SM_SocialMapTabPageDraft sm_parentTabPage { get { return _sm_parentTabPage; } set { this._sm_parentTabPage = value; } }
        #endregion

        #region sm_baseItem
        private ToolStripMenuItem _sm_baseItem;
        public ToolStripMenuItem sm_baseItem { get { return _sm_baseItem; } set { this._sm_baseItem = value; } }
        #endregion

        #region sm_eventHandler
        /// <summary>
        /// The handler is only stored here; nothing in this struct attaches it to sm_baseItem.
        /// </summary>
        private EventHandler _sm_eventHandler;
        public EventHandler sm_eventHandler { get { return _sm_eventHandler; } set { this._sm_eventHandler = value; } }
        #endregion
    }
}
