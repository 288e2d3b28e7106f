/*
 * Tab page that hosts one SM_Objekte container in the work area and takes its name, icons, tab
 * text and paste behaviour from that container. While the core events are attached, a view state
 * change on the perspective data rewrites the tab text from the container's Text. The handler is
 * attached in sm_addCoreEvents and detached in sm_removeCoreEvents and in Dispose(true); the
 * finalizer path skips detaching. Drops are checked so that a container dragged onto this page is
 * marked forbidden when the work area disallows nesting.
 */
using System.Windows.Forms;
using SocialMap.Core.Functions;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols {
    public class SM_ContainerTabPage : Drafts.SM_SocialMapTabPageDraft {
        private System.Drawing.Bitmap _sm_icon;

        public SM_ContainerTabPage() {
            BackColor = SM_Variablen.COLOR_WORKAREA_BACKGROUND;
        }

        ~SM_ContainerTabPage() {
            Dispose(false);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (sm_perspectiveData!=null) {
                    sm_perspectiveData.sm_viewStateChanged -= EventHandler_SM_Data_ViewStateChanged;
                }
            }
            base.Dispose(disposing);
        }

        public override System.Drawing.Image sm_iconBig {
            get {
                // Read from the container on every access rather than cached.
                return _sm_container.sm_imageBase;
            }
        }

        public override System.Drawing.Bitmap sm_icon {
            get {
                // Cached on first access, so assigning a different container later does not
                // refresh the small icon.
                if (_sm_icon==null){
                    _sm_icon = _sm_container.sm_iconSmall;
                }
                return _sm_icon;
            }
        }

        private void EventHandler_SM_Data_ViewStateChanged(SM_ViewStates NewViewState) {
            sm_setText(_sm_container.Text, true);
        }

        protected override void sm_dragAndDropData(object sender, DragEventArgs e) {
            base.sm_dragAndDropData(sender, e);
            // Runs after the base handler has filled _dragData; either a dragged object or dragged
            // object data of container type forbids the drop.
            if (!sm_workArea.sm_allowContainerInContainer) {
                if (_dragData.sm_objects!=null && _dragData.sm_objects.sm_elementType==SM_ElementTypes.container) {
                    _dragData.sm_forbidden=true;
                }
                if (_dragData.sm_objectsdata != null && _dragData.sm_objectsdata.sm_elementType == SM_ElementTypes.container) {
                    _dragData.sm_forbidden = true;
                }
            }
        }

        public override void Paste() {
            if (CanPaste) {
                sm_container.Paste();
            }
        }

        public override bool CanPaste {
            get {
               // False when no container is set, so Paste then does nothing.
               return sm_container!=null && sm_container.CanPaste;
            }
        }

        protected override void sm_addCoreEvents() {
            base.sm_addCoreEvents();
            if (sm_perspectiveData != null)
                sm_perspectiveData.sm_viewStateChanged += EventHandler_SM_Data_ViewStateChanged;
        }

        protected override void sm_removeCoreEvents() {
            base.sm_removeCoreEvents();
            if (sm_perspectiveData != null)
                sm_perspectiveData.sm_viewStateChanged -= EventHandler_SM_Data_ViewStateChanged;
        }

        private SM_Objekte _sm_container;

        public SM_Objekte sm_container {
            get {
                return _sm_container;
            }
            set {
                _sm_container = value;
                // The tab's Name becomes the container guid; assigning null leaves the previous
                // Name in place.
                if (value!=null){
                    Name = _sm_container.sm_guid;
                }
            }
        }
    }
}
