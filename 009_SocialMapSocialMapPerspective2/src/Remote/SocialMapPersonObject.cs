/*
 * Wraps one person on the social map for the remote interface. Most properties read or write a
 * single value of the underlying SM_Objekte through GetValue and SetValue, addressed by a fixed
 * GUID key, and convert between stored strings and typed values such as dates, booleans and the
 * ObjectGender enum. Three constructors either create a new SM_Objekte, from a defined person
 * object or from drawing data, or wrap an existing one. MakeAMirror places a copy of the person on
 * another tab page and registers it with the parent, and Dispose takes the person off the parent's
 * PersonObjects list.
 */
using System;
using CALDARIX.Models;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Remote
{
    public class SocialMapPersonObject:SocialMapObjectsBase
    {
        private SocialMapDefinedPersonObjects _DefinedPersonObject;
        public SocialMapPersonObject(SocialMapDefinedPersonObjects baseobject, SocialMapRemote BaseClass)
        {
            // If any of the three checked values is null, nothing is set, so _Parent, SM_Object
            // and the ID stay unset.
            if (BaseClass != null && BaseClass.sm_perspectiveData != null && baseobject!=null)
            {
                this._Parent = BaseClass;
                this._DefinedPersonObject = baseobject;

                this.SM_Object = new SM_Objekte(baseobject.BaseID, this.Parent.sm_socialmapPerspective, SM_ViewStyles.EcoMap);

                // sm_waitOnLayout is set before sm_create, and the ID and creation state are read
                // only after sm_create has run.
                this.SM_Object.sm_waitOnLayout = true;
                
                this.SM_Object.sm_create();
                
                
                this._ID = this.SM_Object.sm_guid;
                this.SM_Object.sm_ContainerAsString= "00000000-0000-0000-0000-000000000000";
                this.created=this.SM_Object.Created;

            }
          
        }
        public SocialMapPersonObject(SM_ObjektDrawingModel drawingdata, SocialMapRemote BaseClass)
        {
            // Unlike the first constructor, this one does not check the perspective data and
            // leaves DefindedPersonObject null.
            if (drawingdata!=null && BaseClass != null)
            {
                this._Parent = BaseClass;
                this.SM_Object = new SM_Objekte(drawingdata, this.Parent.sm_socialmapPerspective, SM_ViewStyles.EcoMap);
                this.SM_Object.sm_waitOnLayout = true;
                this.SM_Object.sm_ContainerAsString = "00000000-0000-0000-0000-000000000000";
                this.SM_Object.sm_create();


                this._ID = this.SM_Object.sm_guid;
                this.created = this.SM_Object.Created;

            }

        }

        public override string Note
        {
            get
            {
                return this.GetValue("20387e67-a738-4887-a71b-2c7dee815ada").ToString();
            }
            set
            {
                this.SetValue("20387e67-a738-4887-a71b-2c7dee815ada", value);
            }
        }
       
        public SocialMapDefinedPersonObjects DefindedPersonObject
        {
            get { return this._DefinedPersonObject; }
        }
        /// <summary>
        /// Wraps an already existing SM_Objekte without calling sm_create; created is not set here.
        /// </summary>
        internal SocialMapPersonObject(SM_Objekte Objekt, SocialMapRemote BaseClass)
        {
            if (BaseClass != null && BaseClass.sm_perspectiveData!=null && Objekt != null)
            {
            
                this._Parent = BaseClass;

                this._ID = Objekt.sm_guid;
                this.SM_Object = Objekt;           
            }
        }
        public String ObjectName
        {
            get
            {
                return this.GetValue("2a155d76-87e5-44aa-b11d-85aa9c147b32").ToString();
            }
            set
            {
                this.SetValue("2a155d76-87e5-44aa-b11d-85aa9c147b32", value);
            }
        }
        /// <summary>
        /// Uses the same key as Note, so both properties read and write the same value.
        /// </summary>
        public String MiscellaneousDescription
        {
            get
            {
                return this.GetValue("20387e67-a738-4887-a71b-2c7dee815ada").ToString();
            }
            set
            {
                this.SetValue("20387e67-a738-4887-a71b-2c7dee815ada", value);
            }
        }
        public String BirthName
        {
            get
            {
                return this.GetValue("b74bd613-341b-4f85-b0dd-87afaa8f44b5").ToString();
            }
            set
            {
                this.SetValue("b74bd613-341b-4f85-b0dd-87afaa8f44b5", value);
            }
        }
        public String Race
        {
            get
            {
                return this.GetValue("c31e2742-6853-462b-b1ea-af14546d376d").ToString();
            }
            set
            {
                this.SetValue("c31e2742-6853-462b-b1ea-af14546d376d", value);
            }
        }
        public String FirstName
        {
            get
            {
                return this.GetValue("1f57cd62-630e-4748-8664-85503f18807b").ToString();
            }
            set
            {
                this.SetValue("1f57cd62-630e-4748-8664-85503f18807b", value);
            }
        }

        public SocialMapPersonObject MakeAMirror(String TargetContainerID)
        {
            // Returns null when the target tab page does not exist or when the person already has
            // a copy on it.
            if (!Parent.sm_socialmapPerspective.sm_workArea.sm_existsTabPage(TargetContainerID))
                return null;

            if (Parent.sm_perspectiveData.sm_objektsData.sm_existsCopyIn(SM_Object, Parent.sm_socialmapPerspective.sm_workArea.sm_getTabPage(TargetContainerID)))
                return null;
            
            SM_ViewStyles ViewType = SM_ViewStyles.EcoMap;

            // Only this exact container ID gives the mirror the Genogram view style; every other
            // target gets EcoMap.
            if (TargetContainerID == "11111111-1111-1111-1111-111111111111")
                ViewType = SM_ViewStyles.Genogram;

            SocialMapPersonObject mirror=new SocialMapPersonObject(SM_Object.sm_clone(ViewType), Parent);

            // The mirror is placed at this person's location on the target page and then added to
            // both the parent's sm_objekts and PersonObjects lists. Dispose removes it only from
            // PersonObjects.
            mirror.SM_Object.sm_create(SM_Object.sm_getLocation(true), SM_Object.sm_workArea.sm_getTabPage(TargetContainerID));
            this._Parent.sm_objekts.Add(mirror);
            this._Parent.PersonObjects.Add(mirror);
            return mirror;
        }
        public Boolean IsExpecting
        {
            // Reports true only for female persons; for any other gender the stored state is not
            // consulted, and the setter does nothing.
            get { return Gender == ObjectGender.female && this._Parent.sm_perspectiveData.sm_objektsData.sm_isExpecting(this.ID); }
            set
            {
                if (this.Gender == ObjectGender.female)
                {
                    SM_Object.sm_perspectiveData.sm_objektsData.sm_setExpecting(SM_Object, value);
                }
            }
        }
        public SocialMapPersonObject GetExpectingObjekt()
        {
            // Returns a new wrapper on each call, or null when the person is not expecting or has
            // no expecting object.
            if (IsExpecting && SM_Object.sm_expectingObjekt != null)
                return new SocialMapPersonObject(SM_Object.sm_expectingObjekt, Parent);
            else
                return null;
        }
        public Boolean Index
        {
            // The stored value is compared with Boolean.TrueString ("True"), so any other text,
            // including "true" in lower case, reads as false.
            get { return this.GetValue("1daf98bd-f2a8-4616-9e7d-4501a9689576").ToString() == Boolean.TrueString; }
            set
            {
                String IDDataColumnName = "1daf98bd-f2a8-4616-9e7d-4501a9689576";
                // The value is written only while the history identified by sm_historyGuid has no
                // index person yet. After that, every assignment, including false, is ignored.
                if (!this._Parent.sm_perspectiveData.sm_objektsData.sm_containsIndexPerson(this._Parent.sm_historyGuid))
                {
                    this.SetValue(IDDataColumnName, value);

                }

            }
        }

        public String LastName
        {
            get
            {
                return this.GetValue("712c4321-8641-4c27-b48b-9a92dfb9bf65").ToString();
            }
            set
            {
                this.SetValue("712c4321-8641-4c27-b48b-9a92dfb9bf65", value);
            }
        }
        public String Street
        {
            get
            {
                return this.GetValue("ee6b8d82-8ebe-4418-a5a0-d41a3853b945").ToString();
            }
            set
            {

                this.SetValue("ee6b8d82-8ebe-4418-a5a0-d41a3853b945", value);
            }
        }
        public String City
        {
            get
            {
                return this.GetValue("13f4c864-d3b0-4b86-a0d9-bda5283d765a").ToString();
            }
            set
            {
                this.SetValue("13f4c864-d3b0-4b86-a0d9-bda5283d765a", value);
            }
        }
        public DateTime Birthdate
        {
            get
            {
                // The stored text is parsed with DateCALDARIX.sm_parse and converted to a
                // DateTime. The setter stores the DateCALDARIX built from the DateTime, not the
                // DateTime itself.
                return DateCALDARIX.sm_parse(this.GetValue("96c51e36-a5ff-421e-b774-ce115b84d585").ToString()).toDateTime;
            }
            set
            {
                this.SetValue("96c51e36-a5ff-421e-b774-ce115b84d585", DateCALDARIX.sm_parse(value));
            }
        }
     
        public DateTime Deathdate
        {
            get
            {

                return DateCALDARIX.sm_parse(this.GetValue("5d1af06a-f082-45dc-9852-e0390af8d8c8").ToString()).toDateTime;

            }
            set
            {
                this.SetValue("5d1af06a-f082-45dc-9852-e0390af8d8c8", DateCALDARIX.sm_parse(value));
            }
        }
        
        public String Postcode
        {
            get
            {
                return this.GetValue("edfa053c-4c7e-434f-bd7d-91d350fda4a7");
            }
            set
            {
                this.SetValue("edfa053c-4c7e-434f-bd7d-91d350fda4a7", value);
            }
        }
        public ObjectGender Gender
        {
            get
            {
                String GenderString = GetValue("7cbeaedf-33d9-45b2-b558-bcd272f06bd1").ToString();

                // Only "m" and "w" map to a gender; any other stored text, including an empty one,
                // reads as ObjectGender.empty.
                if (GenderString == "m")
                {
                    return ObjectGender.male;
                }
                else if (GenderString == "w")
                {
                    return ObjectGender.female;
                }
                else
                {
                    return ObjectGender.empty;
                }

            }
            set
            {
                // Assigning ObjectGender.empty returns without writing, so the stored gender
                // cannot be cleared through this property.
                if (value == ObjectGender.empty)
                {
                    return;
                }
                else if (value == ObjectGender.male)
                {
                    this.SetValue("7cbeaedf-33d9-45b2-b558-bcd272f06bd1", "m");
                }
                else if (value == ObjectGender.female)
                {
                    this.SetValue("7cbeaedf-33d9-45b2-b558-bcd272f06bd1", "w");
                }
            }
        }
        public override void Dispose()
        {
            // Taking the person off the list removes its object (SocialMapObjectCollection.OnRemove).
            if (_Parent.PersonObjects.Contains(this))
                _Parent.PersonObjects.Remove(this);
        }
    }
}
