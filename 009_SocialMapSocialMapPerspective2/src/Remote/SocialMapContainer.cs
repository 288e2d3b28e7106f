/*
 * Wraps a map container object for the remote interface. Two public constructors create a new
 * SM_Objekte in EcoMap style, either from a defined container's base id or from drawing data, and
 * record its guid and whether it was created. The internal constructor only wraps an object that
 * already exists. ContainerName and Notation read and write values under fixed keys, and
 * GetContentImage asks the work area for the image under this container's ID.
 */
using System.Windows.Forms;
using System.Drawing;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Remote
{
    public class SocialMapContainer : SocialMapObjectsBase
    {
        #region Constructors
        public SocialMapContainer(SocialMapDefinedContainer BaseContainer, SocialMapRemote BaseClass)
        {

            // If the remote, its perspective data or the container definition is missing, nothing
            // is set and no object is created.
            if (BaseClass != null && BaseClass.sm_perspectiveData != null && BaseContainer != null)
            {
                _Parent = BaseClass;
                SM_Object = new SM_Objekte(BaseContainer.BaseID, Parent.sm_socialmapPerspective,SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap);
                SM_Object.sm_waitOnLayout = true;
                SM_Object.sm_ContainerAsString = "00000000-0000-0000-0000-000000000000";
                SM_Object.sm_create();
                _ID = SM_Object.sm_guid;
                // created mirrors SM_Object.Created after sm_create, so callers can tell whether
                // creation took place.
                this.created = SM_Object.Created;
            }

        }

        public SocialMapContainer(SM_ObjektDrawingModel drawingdata, SocialMapRemote BaseClass)
        {

            if (BaseClass != null && BaseClass.sm_perspectiveData != null && drawingdata != null)
            {
                _Parent = BaseClass;
                SM_Object = new SM_Objekte(drawingdata, Parent.sm_socialmapPerspective, SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap);
                SM_Object.sm_waitOnLayout = true;
                SM_Object.sm_ContainerAsString = "00000000-0000-0000-0000-000000000000";
                SM_Object.sm_create();
                _ID = SM_Object.sm_guid;
                this.created = SM_Object.Created;
            }

        }

        internal SocialMapContainer(SM_Objekte Container, SocialMapRemote BaseClass)
        {

            if (BaseClass != null && BaseClass.sm_perspectiveData != null && Container != null)
            {
                _Parent = BaseClass;
                _ID = Container.sm_guid;
                // There is no sm_create call and no created value here: the object is taken as it
                // is.
                this.SM_Object = Container;
            }
        }
        #endregion

        #region Properties
        public string ContainerName
        {
            get
            {
                return GetValue("96cd1b24-6c1e-473d-8b50-172530299807").ToString();
            }
            set
            {
                SetValue("96cd1b24-6c1e-473d-8b50-172530299807", value);
            }
        }
        public string Notation
        {
            get
            {
                return GetValue("cec9e028-f2a6-4d7b-976a-e575a1e9aad2").ToString();
            }
            set
            {
                SetValue("cec9e028-f2a6-4d7b-976a-e575a1e9aad2", value);
            }
        }
        #endregion

        public Image GetContentImage()
        {
            if (Parent != null)
            {
                // Returns null when there is no parent; otherwise the work area looks the image up
                // by this ID.
                return Parent.sm_socialmapPerspective.sm_workArea.sm_getImage(ID);
            }
            else
            {
                return null;
            }
            
        }
    }
}
