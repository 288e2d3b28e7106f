using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// Vorlagen der Container (Familie, Schule, Arbeit ...) mit der BasisID ihrer Objektart.
    /// </summary>
    /// <example>
    /// SocialMapDefinedContainer c = SocialMapDefinedContainer.Family;
    /// --> Liefert die BasisID des Containers Familie
    /// </example>
    public class SocialMapDefinedContainer
    {
        private string _baseguid = string.Empty;

        private SocialMapDefinedContainer(string BaseGuid)
        {
            _baseguid = BaseGuid;
        }

        /// <summary>
        /// Gibt die BasisID zurück (gemäß Sozialmap-Schema)
        /// </summary>
        public string BaseID
        {
            get { return _baseguid; }
            set { _baseguid = value; }
        }

        /// <summary>
        /// Liefert die Vorlage zum Objekttyp, null wenn keine SocialMap geöffnet ist
        /// </summary>
        private static SocialMapDefinedContainer sm_get(SM_AllObjects objekt)
        {
            if (SocialMapRemote.GetInstance() == null)
            {
                return null;
            }
            return new SocialMapDefinedContainer(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(objekt));
        }

        /// <summary>
        /// Liefert BaseGuid für 'Family'
        /// </summary>
        public static SocialMapDefinedContainer Family
        {
            get { return sm_get(SM_AllObjects.Family); }
        }

        /// <summary>
        /// Liefert BaseGuid für 'School'
        /// </summary>
        public static SocialMapDefinedContainer School
        {
            get { return sm_get(SM_AllObjects.School); }
        }

        /// <summary>
        /// Liefert BaseGuid für 'Work'
        /// </summary>
        public static SocialMapDefinedContainer Work
        {
            get { return sm_get(SM_AllObjects.Work); }
        }

        /// <summary>
        /// Liefert BaseGuid für 'Asylumm'
        /// </summary>
        public static SocialMapDefinedContainer Asylumm
        {
            get { return sm_get(SM_AllObjects.Asylumm); }
        }

        /// <summary>
        /// Liefert BaseGuid für 'CircleOfFriends'
        /// </summary>
        public static SocialMapDefinedContainer CircleOfFriends
        {
            get { return sm_get(SM_AllObjects.CircleOfFriends); }
        }

        /// <summary>
        /// Liefert BaseGuid für 'Others'
        /// </summary>
        public static SocialMapDefinedContainer Others
        {
            get { return sm_get(SM_AllObjects.Others); }
        }
    }
}
