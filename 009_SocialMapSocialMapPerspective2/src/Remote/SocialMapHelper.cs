using CALDARIX.Models;
using SM = SocialMap.SocialMapPerspective2;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SMD = SocialMap.SocialMapPerspective2.Data;
using SMM = SocialMap.SocialMapPerspective2.Models;
using System;
using System.Collections.Generic;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// This class is a helper class for remote access.
    /// </summary>
    public class SocialMapHelper : SocialMapObjectsBase
    {
        #region Constructors

        /// <summary>
        /// Erzeugt eine neue ObjectInformation Klasse
        /// Create a new ObjectInformation class
        /// </summary>
        public SocialMapHelper(SocialMapDefinedHelper baseobject, SocialMapRemote BaseClass)
        {
            // Without a parent, its perspective data or a base object nothing is created: the
            // parent, the object and the ID stay unset and created keeps its default.
            if (BaseClass != null && BaseClass.sm_perspectiveData != null && baseobject != null)
            {
                this._Parent = BaseClass;
                // The new object gets the base object's ID and is drawn in the visual style of the
                // parent's perspective.
                this.SM_Object = new Controls.Maincontrols.SM_Objekte(baseobject.BaseID, Parent.sm_socialmapPerspective, SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap);
                // The wait-on-layout flag is set before sm_create runs, so it applies to the
                // creation step.
                SM_Object.sm_waitOnLayout = true;
                // The empty GUID as text is given as the container before creation.
                SM_Object.sm_ContainerAsString = Guid.Empty.ToString();
                SM_Object.sm_create();
                // The ID and created flag are read only after sm_create, so they show the state of
                // the object that was just built.
                _ID = SM_Object.sm_guid;
                created = SM_Object.Created;
            } //if
        } //SocialMapHelper

        /// <summary>
        /// Erzeugt einen neuen FaCoKreis.
        /// Create a new FaCoKreis.
        /// </summary>
        public SocialMapHelper(SMM.SM_ObjektDrawingModel drawingdata, SocialMapRemote BaseClass)
        {
            // Unlike the first constructor, this one does not check the parent's perspective data
            // before using the perspective.
            if (drawingdata != null && BaseClass != null)
            {
                this._Parent = BaseClass ;
                this.SM_Object = new SM_Objekte(drawingdata, Parent.sm_socialmapPerspective, SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap);
                SM_Object.sm_waitOnLayout = true;
                SM_Object.sm_ContainerAsString = Guid.Empty.ToString();
                SM_Object.sm_create();
                _ID = SM_Object.sm_guid;
                created = SM_Object.Created;
            } //if
        } //SocialMapHelper

        /// <summary>
        /// Verwenden sie dieses für die zulassen der Erzeugung einer FaCoKreis Instanz
        /// Use this for to allow the creating of a new FaCoKreis Instance
        /// </summary>
        /// <param name="Objekt">FaCo-Objekt </param>
        internal SocialMapHelper(SM_Objekte Objekt, SocialMapRemote BaseClass)
        {
            // This constructor wraps an existing object and does not call sm_create, so created is
            // not set here.
            if (BaseClass != null && BaseClass.sm_perspectiveData != null && Objekt != null)
            {
                this._Parent = BaseClass;
                this._ID = Objekt.sm_guid;
                this.SM_Object = Objekt;
            } //if
        } //SocialMapHelper
        #endregion

        #region Parameter

        /// <summary>
        /// Gets or sets the DefinedObject name
        /// </summary>
        public string ObjectName
        {
            get 
            {
                // Every field uses its own fixed GUID key, and the getter and setter of a field
                // must use the same key. ToString throws if GetValue returns null.
                string name = GetValue("df9a8f98-6586-4a07-9779-e8ed9a0d916e").ToString();

                return name;
            }
            set
            {
                SetValue("df9a8f98-6586-4a07-9779-e8ed9a0d916e", value);
            }
        }

        /// <summary>
        /// Gets or sets the PlaceOfEmployment
        /// </summary>
        public string PlaceOfEmployment
        {
            get 
            {
                return GetValue("62c17061-b755-4b68-b825-ee551fad22ba").ToString();
            }
            set
            {
                SetValue("62c17061-b755-4b68-b825-ee551fad22ba", value);
            }
        }

        /// <summary>
        /// Gets or sets the IdFirstName
        /// </summary>
        public string FirstName
        {
            get 
            {
                return GetValue("dbd0941e-e40f-4388-96d9-67979e64abc6").ToString();
            }
            set
            {
                SetValue("dbd0941e-e40f-4388-96d9-67979e64abc6", value);
            }
        }

        /// <summary>
        /// Gets or sets the Phone
        /// </summary>
        public string Phone
        {
            get 
            {
                return GetValue("dc565714-47da-40c1-a523-aeb488bcfa3c").ToString();
            }
            set
            {
                SetValue("dc565714-47da-40c1-a523-aeb488bcfa3c", value);
            }
        }

        public SocialMapHelper MakeAMirror(string TargetContainerID) 
        {
            // Returns null when the parent's work area has no tab page with this ID, so callers
            // must check the result.
            if (Parent.sm_socialmapPerspective.sm_workArea.sm_existsTabPage(TargetContainerID) == false)
                return null;

            // The clone is wrapped by the internal constructor, so it is not created a second
            // time.
            return new SocialMapHelper(this.SM_Object.sm_clone(SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap, TargetContainerID), this.Parent);
        } //MakeAMirror

        /// <summary>
        /// Gets or sets the IdLastName
        /// </summary>
        public string LastName
        {
            get 
            {
                return GetValue("43b3943a-60bd-43e7-9e4f-69c1420848d4").ToString();
            }
            set
            {
                SetValue("43b3943a-60bd-43e7-9e4f-69c1420848d4", value);
            }
        }

        /// <summary>
        /// Gets or sets the IdCity
        /// </summary>
        public string City
        {
            get 
            {
                return GetValue("87508298-ba25-4593-b38a-6b0bee4ce408").ToString();
            }
            set
            {
                SetValue("87508298-ba25-4593-b38a-6b0bee4ce408", value);
            }
        }

        /// <summary>
        /// Gets or sets the JobProfession
        /// </summary>
        public string Job
        {
            get 
            {
                return GetValue("95d5c144-7c84-4064-aa61-1d57f5d54c98");
            }
            set
            {
                SetValue("95d5c144-7c84-4064-aa61-1d57f5d54c98", value);
            }
        }

        /// <summary>
        /// Gets or sets the Birthdate
        /// </summary>
        public DateTime Birthdate 
        {
            get
            {
                // The stored text is parsed with DateCALDARIX.sm_parse and then turned into a
                // DateTime.
                return DateCALDARIX.sm_parse(GetValue("7703d596-b4da-46fd-aa82-c4ff1ff1ff64").ToString()).toDateTime;
            }
            set
            {
                // The value is stored in the form returned by DateCALDARIX.sm_parse, which is the form
                // the getter parses back.
                SetValue("7703d596-b4da-46fd-aa82-c4ff1ff1ff64", DateCALDARIX.sm_parse(value));
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Removes this helper from object
        /// </summary>
        public override void Dispose()
        {
            // Taking the helper off the parent's list removes its object from the perspective
            // data (SocialMapHelperCollection.OnRemove), so Dispose and Remove end in one removal.
            if (Parent.Helper.Contains(this))
                Parent.Helper.Remove(this);
        } //Dispose

        #endregion
    }
} //namespace
