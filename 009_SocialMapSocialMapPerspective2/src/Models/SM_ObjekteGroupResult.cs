/*
 * Represents one group of map objects built from a group definition, with its objects, outline
 * path, priority, guid and description. Description changes go through the group data management
 * object, which must accept them before the local value changes. sm_parentTabpage and
 * sm_toolStripMenuItem derive their results from the object list, the first object's tab page and
 * the definition.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_ObjekteGroupResult
    {
        #region New Members

        /// <summary>
        /// Outline of the group; it is only stored here and is set from outside.
        /// </summary>
        private GraphicsPath _sm_graphicsPath;
        private SM_ObjectsGroupsData _sm_objectsGroupsDataManagment;
        private int _sm_priority;

        public GraphicsPath sm_graphicsPath
        {
            get { return _sm_graphicsPath; }
            set { _sm_graphicsPath = value; }
        }
        public SM_ObjectsGroupsData sm_objectsGroupsDataManagment
        {
            get { return _sm_objectsGroupsDataManagment; }
        }
        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="groupDefinition">the underlaying groupdefinition</param>
        /// <param name="datamanagment">the datamanagement (normally sm_perspectiveData.sm_objektsgroupsData)</param>
        /// <exception cref="System.ArgumentNullException">'groupDefinition' or 'datamanagment' can't be null</exception>
        public SM_ObjekteGroupResult(SM_ObjekteGroupDefinitionModel groupDefinition, SM_ObjectsGroupsData datamanagment)
        {
            // Both arguments are required: the description fallback and the menu item use the
            // definition, and the description setter uses the data management.
            if (groupDefinition == null) { throw new ArgumentNullException("groupDefinition"); }
            if (datamanagment == null) { throw new ArgumentNullException("datamanagment"); }
            sm_objekteGroupDefinition = groupDefinition;
            _sm_objectsGroupsDataManagment = datamanagment;
        }

        public int sm_priority
        {
            get { return _sm_priority; }
            set { _sm_priority = value; }
        }

        public SM_ObjekteGroupDefinitionModel sm_objekteGroupDefinition { get; set; }
        private string _sm_guid;
        public string sm_guid
        {
            get { return _sm_guid; }
            set { _sm_guid = value; }
        }
        private string _sm_description = string.Empty;
        /// <summary>
        /// Gets/sets the Description of the ObjektsGroup (The UserMade Descroption, not a Type of the Definition)
        /// </summary>
        /// <exception cref="System.ArgumentException">error on set</exception>
        public string sm_description
        {
            get
            {
                // An empty user description falls back to the definition's text, so setting the
                // empty string brings back the default text.
                if (!string.IsNullOrEmpty(_sm_description))
                {
                    return _sm_description;
                }
                else
                {
                    return sm_objekteGroupDefinition.sm_text;
                }

            }
            set
            {
                // The value is kept locally only when sm_setDescription returns true; on false the
                // old description stays.
                if (_sm_objectsGroupsDataManagment.sm_setDescription(this, value))
                {
                    _sm_description = value;
                }
            }
        }

        /// <summary>
        /// The objects in the group
        /// </summary>
        private List<SM_Objekte> _sm_objekte = new List<SM_Objekte>();
        /// <summary>
        /// The live list is returned, so callers add and remove group members through it.
        /// </summary>
        public List<SM_Objekte> sm_objekte
        {
            get { return _sm_objekte; }
        }

        /// <summary>
        /// Returns an Menuitem for an toolstrip
        /// </summary>
        public ToolStripMenuItem sm_toolStripMenuItem
        {
            get
            {
                // The item comes from the definition and is then edited: it gets the tab page
                // text, the guid as name, the member count, the description as tooltip and this
                // group as Tag. For example, three objects on a page titled Family give a text
                // ending in " : Family (3 elements) " with the language text for "elements". An
                // empty group uses the "objekt" text with count 0.
                ToolStripMenuItem M = sm_objekteGroupDefinition.sm_toolStripMenuItem;

                if (sm_parentTabpage != null)
                {
                    M.Text += " : " + sm_parentTabpage.Text;
                }

                M.Name = sm_guid;

                M.Text += " (" + sm_objekte.Count.ToString() + " " + (sm_objekte.Count > 0 ? CALDARIX.Helpers.Language.GetText("elements", "words") : CALDARIX.Helpers.Language.GetText("objekt", "words")) + ") ";
                M.ToolTipText = sm_description;
                M.Tag = this;
                return M;
            }
        }

        /// <summary>
        /// returns the tabpage the group is assigned to
        /// </summary>
        public SM_SocialMapTabPageDraft sm_parentTabpage
        {
            get
            {
                // Only the first object is asked. An empty group yields null, and the menu item
                // then leaves out the page name.
                if (_sm_objekte.Count > 0)
                {
                    return _sm_objekte[0].sm_parentTabpage;
                }
                else
                {
                    return null;
                }
            }
        }

    }
}
