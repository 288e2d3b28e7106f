using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// Klasse zum Zugriff auf die Helfer der Strukturen.
    /// Damit lassen sich die vorgefertigten Objekte aufrufen
    /// </summary>
    public class SocialMapDefinedHelper
    {
        #region Helper

        /// <summary>
        /// Speichert die ID's Für den Helfer
        /// </summary>
        string _baseguid = string.Empty;

        /// <summary>
        /// Vorlage mit ID's für den Helfer
        /// </summary>
        /// <param name="BaseGuid">ObjektTyp ID</param>
        private SocialMapDefinedHelper(string BaseGuid)
        {
            // The constructor is private, so instances can only be created inside this class;
            // BaseID can still be changed afterwards.
            _baseguid = BaseGuid;
        }

        /// <summary>
        /// Holt die ID der Vorlage
        /// </summary>
        public string BaseID
        {
            get { return _baseguid; }
            set { _baseguid = value; }
        }

        /// <summary>
        /// Holt die ID der vorlage
        /// </summary>
        public override string ToString()
        {
            // Returns the stored id unchanged, so a helper can stand where the id string is
            // expected; the result is null if null was set.
            return this._baseguid;
        }
        #endregion

        #region Vorlagen

        /// <summary>
        /// Vorlage für ein FemaleObjekt
        /// </summary>
        public static SocialMapDefinedHelper HelperFeMale
        {
            get
            {
                if (SocialMapRemote.GetInstance() == null)
                {
                    return null;
                }
                return new SocialMapDefinedHelper(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.HelperFeMale));
            }
        }

        /// <summary>
        /// Vorlage für ein MaleObjekt
        /// </summary>
        public static SocialMapDefinedHelper HelperMale
        {
            get
            {
                if (SocialMapRemote.GetInstance() == null)
                {
                    return null;
                }
                return new SocialMapDefinedHelper(SocialMapRemote.GetInstance().sm_perspectiveData.sm_objektsData.SM_GetBaseGuid(SM_AllObjects.HelperMale));
            }
        }
        #endregion
    }
}
