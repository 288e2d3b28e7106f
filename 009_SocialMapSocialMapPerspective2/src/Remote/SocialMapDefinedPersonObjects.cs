/*
 * Provides fixed person categories from the social map schema as small objects that pair a base ID
 * string with a gender. Each static property asks the SocialMapRemote singleton, through its
 * perspective and object data, for the base GUID of one SM_AllObjects member. It wraps that GUID
 * together with a gender chosen in the code: male, female, or empty for group or ungendered
 * categories. If no remote instance exists, the property returns null instead. Every property read
 * builds a new instance, so changing BaseID or Gender on one result does not affect later reads.
 */
using System.Windows.Forms;

using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.TabStrip;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.Editors.ComboTree;
using DevComponents.AdvTree;

using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// Eine Klasse zur Verwaltung fetser BasisIDs
    /// </summary>
    /// <example>
    /// Verwendung:
    /// SocialMapDefinedPersonObjects so = SocialMapDefinedPersonObjects.Woman; 
    /// --> Liefert BaseGuid für Frauen
    /// </example>
    public class SocialMapDefinedPersonObjects
    {
        /// <summary>
        /// Base ID text exposed by BaseID and ToString; the constructor always overwrites this
        /// empty initializer with the value from the lookup.
        /// </summary>
        private string _baseguid = string.Empty;
        /// <summary>
        /// Gender attached to the base ID; ObjectGender.empty marks the categories created without
        /// a fixed gender, such as Parent, Child or Adult.
        /// </summary>
        private ObjectGender _geschlecht = ObjectGender.empty;

        /// <summary>
        /// Private, so new instances come only from the static properties below; callers can still
        /// change a returned instance through the public setters.
        /// </summary>
        private SocialMapDefinedPersonObjects(string BaseGuid, ObjectGender Gender)
        {
            _baseguid = BaseGuid;
            _geschlecht = Gender;
        }

        /// <summary>
        /// Gibt eine BasisID zurück (gemäß Sozialmap-Schema)
        /// </summary>
        public string BaseID
        {
            get { return _baseguid; }
            // Setting this changes only this one instance; the next read of a static property
            // performs a fresh lookup and returns a new object.
            set { _baseguid = value; }
        }

        /// <summary>
        /// erfragt das Geschlecht zur BasisID des Objektes
        /// </summary>
        public ObjectGender Gender
        {
            get { return _geschlecht; }
            set { _geschlecht = value; }
        }

        /// <summary>
        /// Returns the bare base ID, so an instance can be used directly in string formatting or
        /// concatenation wherever the ID text is expected.
        /// </summary>
        public override string ToString()
        {
            return _baseguid;
        }

        /// <summary>
        /// Liefert BaseGuid für 'Mother'
        /// </summary>
        public static SocialMapDefinedPersonObjects Mother
        {
            // GetInstance is called twice, once for the null check and once for the lookup. When
            // it is null the property returns null, so callers must check the result before
            // reading BaseID or Gender.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Mother), ObjectGender.female); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Parents'
        /// </summary>
        public static SocialMapDefinedPersonObjects Parent
        {
            // The property is named Parent but looks up SM_AllObjects.Parents; as a pair category
            // it is created with empty gender.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Parents), ObjectGender.empty); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Father'
        /// </summary>
        public static SocialMapDefinedPersonObjects Father
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Father), ObjectGender.male); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'FamilyChild'
        /// </summary>
        public static SocialMapDefinedPersonObjects FamilyChild
        {
            // Gender is left empty here, unlike Son and Daugther below, which are created as male
            // and female.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.FamilyChild), ObjectGender.empty); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Son'
        /// </summary>
        public static SocialMapDefinedPersonObjects Son
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Son), ObjectGender.male); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Daugther'
        /// </summary>
        public static SocialMapDefinedPersonObjects Daugther
        {
            // Property and enum member are both spelled Daugther, so callers must use that exact
            // spelling.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Daugther), ObjectGender.female); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Grandfather'
        /// </summary>
        public static SocialMapDefinedPersonObjects Grandfather
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Grandfather), ObjectGender.male); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'GrandParents'
        /// </summary>
        public static SocialMapDefinedPersonObjects GrandParents
        {
            // Pair category with empty gender, while Grandfather and Grandmother around it carry
            // male and female.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.GrandParents), ObjectGender.empty); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Grandmother'
        /// </summary>
        public static SocialMapDefinedPersonObjects Grandmother
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Grandmother), ObjectGender.female); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Man'
        /// </summary>
        public static SocialMapDefinedPersonObjects Man
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Man), ObjectGender.male); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Woman'
        /// </summary>
        public static SocialMapDefinedPersonObjects Woman
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Woman), ObjectGender.female); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Girl'
        /// </summary>
        public static SocialMapDefinedPersonObjects Girl
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Girl), ObjectGender.female); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Child'
        /// </summary>
        public static SocialMapDefinedPersonObjects Child
        {
            // Child and Adult are created with empty gender, whereas Girl and Boy carry female and
            // male.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Child), ObjectGender.empty); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Adult'
        /// </summary>
        public static SocialMapDefinedPersonObjects Adult
        {
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Adult), ObjectGender.empty); else return null; }
        }
        /// <summary>
        /// Liefert BaseGuid für 'Boy'
        /// </summary>
        public static SocialMapDefinedPersonObjects Boy
        {
            // Last of the fixed categories; like Man, Son and Grandfather it is tagged male.
            get { if (SocialMapRemote.GetInstance() != null) return new SocialMapDefinedPersonObjects(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.Boy), ObjectGender.male); else return null; }
        }
    }
}
