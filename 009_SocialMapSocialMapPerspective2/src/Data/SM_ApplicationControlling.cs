/*
 * Wraps three interface steps that can be vetoed: creating a property window control, creating a
 * property panel and opening a context menu. Each step is a public event paired with a method that
 * raises it with a CancelEventArgs that starts uncancelled. The method returns true when the step
 * may go ahead. Callers are expected to test that result before they build the control or show the
 * menu.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
    using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    public class SM_ApplicationControlling
    {
        #region class vars
        /// <summary>
        /// the private refrenced content data
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;
        #endregion

        #region constructors
        /// <summary>
        /// creating a new applicationcontrolling object
        /// </summary>
        /// <param name="perspectiveData"></param>
        public SM_ApplicationControlling(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_perspectiveData = perspectiveData;
        }
        #endregion

        public event SM_PropertyPanelControlCreating sm_propertyWindowControlCreating;
        public bool sm_creatingPropertyPanelControl(SM_PropertyWindowControlDraftb control)
        {
            if (control != null)
            {
                if (sm_propertyWindowControlCreating != null)
                {
                    CancelEventArgs e = new CancelEventArgs(false);
                    sm_propertyWindowControlCreating(control, e);
                    // All handlers share one args object, so the last value written to Cancel
                    // decides the result, and a later handler can undo an earlier veto.
                    return !e.Cancel;
                }
            }
            // With a null control or no subscribers nothing can veto, so creation proceeds.
            return true;
        }

        public event SM_PropertyPanelCreating sm_propertyWindowCreating;
        public bool sm_creatingPropertyPanel(SM_PropertyPanel control)
        {
            if (control != null)
            {
                if (sm_propertyWindowCreating != null)
                {
                    CancelEventArgs e = new CancelEventArgs(false);
                    sm_propertyWindowCreating(control, e);
                    return !e.Cancel;
                }
            }
            // Same rule as above: a null panel or no handlers lets the panel be created.
            return true;
        }

        public event SM_ContextMenuOpening sm_contextMenuOpening;
        public bool sm_openingContextMenu(ContextMenuStrip contextmenu)
        {
            // If the menu is null or has no SourceControl, the event is skipped and opening is
            // allowed.
            if (sm_contextMenuOpening != null && contextmenu != null && contextmenu.SourceControl != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                sm_contextMenuOpening(contextmenu, e);
                return !e.Cancel;
            }
            return true;
           
        }

    }
}
