/*
 * Shows SM_Objekte items as SM_ObjektsEntry controls stacked in a flow panel that fills the user
 * control, and lets the owner react to added and removed entries. Items arrive through
 * sm_setObjekts, drag and drop, or clipboard paste; new objects all pass through sm_AddObjekt,
 * which builds the entry, wires its delete events and raises sm_addObjekt. Entry deletion is
 * routed back out as sm_removingObjekt (which can veto) and then sm_removedObjekt.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;


#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_ObjektsView : System.Windows.Forms.UserControl
    {
        public SM_ObjektsView()
        {
            InitializeComponent();
        }

        #region EventHandler

        public event SM_ObjectsViewAddObjekt sm_addObjekt;

        protected void sm_onAddObjekt(SM_ObjektsEntry oe)
        {
            if (sm_addObjekt != null)
            {
                sm_addObjekt(oe);
            }
        }

        public event SM_ObjectsViewDeletingObjekt sm_removingObjekt;

        /// <summary>
        /// With no subscribers the deletion is allowed (true); with several, a multicast delegate
        /// call returns only the last handler's result.
        /// </summary>
        protected bool sm_onRemovingObjekt(SM_ObjektsEntry oe)
        {
            if (sm_removingObjekt != null)
            {
                return sm_removingObjekt(oe);
            }
            return true;
        }

        public event SM_ObjectsViewDeletedObjekt sm_removedObjekt;

        protected void sm_onRemovedObjekt(SM_ObjektsEntry oe)
        {
            if (sm_removedObjekt != null)
            {
                sm_removedObjekt(oe);
            }
        }
        #endregion

        /// <summary>
        /// Forwards any control added to the user control into the panel; the designer adds
        /// flowLayoutPanel1 before subscribing this handler, so the panel is never moved into
        /// itself.
        /// </summary>
        private void Eventhandler_ControlAdded(object sender, ControlEventArgs e)
        {
            flowLayoutPanel1.Controls.Add(e.Control);
        }

        #region New Objekt die der sm_element_draft_panel übergeben werden
        /// <summary>
        /// Appends to whatever is already shown; an empty list adds nothing, and a null list throws
        /// when Count is read.
        /// </summary>
        public void sm_setObjekts(List<SM_Objekte> objekte)
        {
            for (int i = 0; i < objekte.Count; i++)
            {
                sm_AddObjekt(objekte[i]);
            }
        }

        /// <summary>
        /// Objects failing sm_isAlive are dropped silently, so no entry and no sm_addObjekt event
        /// are produced for them.
        /// </summary>
        private void sm_AddObjekt(SM_Objekte objekt)
        {
            if (SM_SocialMapElementDraft.sm_isAlive(objekt))
            {
                // The entry receives this view and the designer's components container.
                SM_ObjektsEntry oe = new SM_ObjektsEntry(this, objekt, this.components);
                oe.sm_useMouseOverEffects = true;
                oe.sm_useSeperatorLine = true;
                oe.sm_isDeletable = true;

                oe.sm_deleted += new SM_ObjektsEntryDeleted(EventHandler_ObjektEntry_deleted);
                oe.sm_deleting += new SM_ObjektsEntryDeleting(EventHandler_ObjektEntry_deleting);

                // The entry is placed in the panel before sm_addObjekt is raised, so subscribers
                // already find it there.
                this.flowLayoutPanel1.Controls.Add(oe);

                sm_onAddObjekt(oe);
            }

        }
        #endregion

        #region Event der Objekts_Entry
        /// <summary>
        /// ruft, nachdem er das Objekt gelöscht wurde, den sm_onRemovedObjekt-Event auf
        /// </summary>
        private void EventHandler_ObjektEntry_deleted(SM_ObjektsEntry DeletedEntry)
        {
            sm_onRemovedObjekt(DeletedEntry);
        }

        /// <summary>
        /// ruft, bevor er das Objekt löscht, zuvor den sm_onRemovingObjekt-Event auf
        /// es kann hier das löschen noch abgebrochen werden
        /// </summary>
        private bool EventHandler_ObjektEntry_deleting(SM_ObjektsEntry DeletedEntry)
        {
            return sm_onRemovingObjekt(DeletedEntry);
        }
        #endregion 

        #region Objekt_View zu Liste

        public List<SM_Objekte> sm_getObjekts()
        {
            List<SM_Objekte> tmp = new List<SM_Objekte>();
            return tmp;
        }

        #endregion

        #region Eigenschaften
        [Browsable(true)]//ja
        [DefaultValue(null)]//null, leer
        [Category("SocialMap")]
        public CALDARIX.Helpers.Language sm_language
        {
            get { return _sm_language; }
            // Null is ignored, so once a language is set it cannot be cleared through this
            // property.
            set { if (value != null) { _sm_language = value; } }
        }


        private CALDARIX.Helpers.Language _sm_language;      

        [Browsable(true)]//ja
        [DefaultValue(null)]//null
        [Category("SocialMap")]
        public ToolTip sm_toolTip
        {
            get { return _sm_toolTip; }
            set
            {
                 _sm_toolTip = value;
            }
        }
        private ToolTip _sm_toolTip;

        #endregion

        #region DragandDrop
        /// <summary>
        /// An SM_ObjektsEntry payload is checked before SM_Objekte; an existing entry is only
        /// re-parented into this panel, without the isAlive check or the sm_addObjekt event.
        /// </summary>
        private void EventHandler_FlowLayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(SM_ObjektsEntry)))
            {
                if (e.Data.GetData(typeof(SM_ObjektsEntry)) is SM_ObjektsEntry)
                {
                    flowLayoutPanel1.Controls.Add(e.Data.GetData(typeof(SM_ObjektsEntry)) as SM_ObjektsEntry);
                }
            }
            else if (e.Data.GetDataPresent(typeof(SM_Objekte)))
            {
                if (e.Data.GetData(typeof(SM_Objekte)) is SM_Objekte)
                {
                    sm_AddObjekt(e.Data.GetData(typeof(SM_Objekte)) as SM_Objekte);
                }
            }
        }

        /// <summary>
        /// Entries are offered as Move and raw objects as Copy; if a format is reported present but
        /// the data is not of that type, Effect is left unchanged rather than set to None.
        /// </summary>
        private void EventHandler_FlowLayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(SM_ObjektsEntry)))
            {
                if (e.Data.GetData(typeof(SM_ObjektsEntry)) is SM_ObjektsEntry)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else if (e.Data.GetDataPresent(typeof(SM_Objekte)))
            {
                if (e.Data.GetData(typeof(SM_Objekte)) is SM_Objekte)
                {

                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Compares the exact type, so any control that is not exactly SM_ObjektsEntry, including a
        /// subclass or a control forwarded from the user control, is detached again right after
        /// being added.
        /// </summary>
        private void EventHandler_FlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != null && e.Control.GetType() != typeof(SM_ObjektsEntry))
            {
                e.Control.Parent = null;
            }
        }
        #endregion

        #region Kopieren, Ausschneiden, ...
        /// <summary>
        /// Unlike drag and drop, this checks SM_Objekte before SM_ObjektsEntry, so clipboard data
        /// offering both formats becomes a new entry rather than moving an existing one.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_paste_Click(object sender, EventArgs e)
        {
            IDataObject da = Clipboard.GetDataObject();
            if (da != null)
            {
                if (da.GetDataPresent(typeof(SM_Objekte)))
                {
                    sm_AddObjekt((da.GetData(typeof(SM_Objekte)) as SM_Objekte));
                }
                else if (da.GetDataPresent(typeof(SM_ObjektsEntry)))
                {
                    flowLayoutPanel1.Controls.Add(da.GetData(typeof(SM_ObjektsEntry)) as SM_ObjektsEntry);
                }

            }

        }

        #endregion

    }
}
