/*
 * Describes one drag over a tree view: what is being dragged (an objekt, tree node data, a user
 * drawing or a list of files) and the target page. From these it decides whether a drop is allowed
 * and which effect to show. sm_allowDragDrop holds all the rules, and sm_dragDropEffects maps its
 * answer to a drag effect.
 */
using System.Windows.Forms;

using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_TreeViewDragData : IxSocialMapPerspective, IxWorkArea
    {
        public SM_TreeViewDragData()
        {

        }

        #region IxSocialMapPerspective2 Members

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads through sm_socialmapPerspective without a null check, so the perspective must be
        /// set before sm_allowDragDrop is read.
        /// </summary>
        public SM_WorkArea sm_workArea
        {
            get
            {
                return this.sm_socialmapPerspective.sm_workArea;
            }
        }

        #endregion

        public bool sm_forbidden { get; set; }

        /// <summary>
        /// The checks run in a fixed order: the forbidden flag, then the container-nesting rule,
        /// then one rule for the first source found. Existing objekts take precedence over users,
        /// and users over tree node data. A non-empty file list is checked last.
        /// </summary>
        public bool sm_allowDragDrop
        {
            get
            {
                if (this.sm_forbidden)
                {
                    return false;
                }
                // When the work area does not allow a container inside a container, dragging a
                // container onto a container page is refused. This holds both for an existing
                // objekt and for tree node data.
                if (!this.sm_workArea.sm_allowContainerInContainer && 
                    this.sm_targetPage is SM_ContainerTabPage && 
                    this.sm_objects != null && this.sm_objects.sm_elementType == SM_ElementTypes.container)
                {
                    return false;
                }
                if (!this.sm_workArea.sm_allowContainerInContainer &&
                  this.sm_targetPage is SM_ContainerTabPage &&
                  this.sm_objectsdata != null && this.sm_objectsdata.sm_elementType == SM_ElementTypes.container)
                {
                    return false;
                }
                if (this.sm_targetPage != null)
                {
                    if (this.sm_objectsdata != null || this.sm_objects != null || this.sm_user != null)
                    {
                        if (this.sm_objects != null)
                        {
                            // An objekt may be dropped only if the target has no copy of it or its
                            // copy there is hidden, so a hidden copy does not block the drop.
                            SM_Objekte copyObjekt = this.sm_perspectiveData.sm_objektsData.sm_getCopyIn(this.sm_objects, this.sm_targetPage);
                            return copyObjekt == null || !this.sm_perspectiveData.sm_objektsData.sm_getVisiblity(copyObjekt);
                        }
                        else if (sm_user != null)
                        {
                            // A user drawing needs both its drawing and its user to be set.
                            return (this.sm_user.sm_objektDrawing != null && this.sm_user.sm_user != null);
                        }
                        // Tree node data is refused only for the empty and arbeitsbereich element
                        // types.
                        return this.sm_objectsdata.sm_elementType != SM_ElementTypes.empty && this.sm_objectsdata.sm_elementType != SM_ElementTypes.arbeitsbereich;
                    }
                }
                // Reached when there is no target page or no other source. A null or empty file
                // list gives false.
                if (this.sm_fileList != null && this.sm_fileList.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public SM_ViewStyles sm_forViewStyle
        {
            get
            {
                // This fixed page name marks the genogram page; any other page belongs to the eco
                // map. sm_targetPage must not be null here.
                if (this.sm_targetPage.Name == "11111111-1111-1111-1111-111111111111")
                {
                    return SM_ViewStyles.Genogram;
                }
                else
                {
                    return SM_ViewStyles.EcoMap;
                }
            }
        }

        /// <summary>
        /// Every allowed case has at least one source set, so the result is Copy exactly when
        /// sm_allowDragDrop is true and None otherwise.
        /// </summary>
        public DragDropEffects sm_dragDropEffects
        {
            get
            {
                if (this.sm_allowDragDrop)
                {
                    if (this.sm_objectsdata != null)
                    {
                        return DragDropEffects.Copy;
                    }
                    else if (this.sm_user != null)
                    {
                        return DragDropEffects.Copy;
                    }
                    else if (this.sm_objects != null)
                    {
                        return DragDropEffects.Copy;
                    }
                    else if(this.sm_fileList != null)
                    {
                        return DragDropEffects.Copy;
                    }
                }
                return DragDropEffects.None;
            }
        }

        /// <summary>
        /// The drag sources below are independent settable properties. If several are set,
        /// sm_allowDragDrop judges the drop by the one with the highest precedence.
        /// </summary>
        public SM_Objekte sm_objects { get; set; }
        public SM_SocialMapTabPageDraft sm_targetPage { get; set; }
        public string[] sm_fileList { get; set; }
        public SM_ObjektTreeNodeData sm_objectsdata { get; set; }
        public SM_UserObjektDrawingViewModel sm_user { get; set; }
    }
}
