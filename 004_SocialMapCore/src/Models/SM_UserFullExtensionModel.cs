namespace SocialMap.Core.Models
{
    /// <summary>
    /// Ein Benutzer in der Benutzerverwaltung: mit neuem Passwort und dem Bearbeitungsstand.
    /// </summary>
    public class SM_UserFullExtensionModel
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="user">der bearbeitete Benutzer</param>
        public SM_UserFullExtensionModel(SM_UserModel user)
        {
            sm_user = user;
        }

        /// <summary>
        /// Der bearbeitete Benutzer
        /// </summary>
        public SM_UserModel sm_user { get; private set; }

        /// <summary>
        /// Die Guid des Benutzers
        /// </summary>
        public string sm_guid
        {
            get { return sm_user.sm_guid; }
            set { sm_user.sm_guid = value; }
        }

        /// <summary>
        /// Der Anmeldename des Benutzers
        /// </summary>
        public string sm_loginName
        {
            get { return sm_user.sm_loginName; }
            set { sm_user.sm_loginName = value; }
        }

        /// <summary>
        /// Das neue Passwort im Klartext, leer wenn es nicht geändert wird
        /// </summary>
        public string LoginPassUncrypt { get; set; }

        /// <summary>
        /// Ist der Benutzer neu angelegt
        /// </summary>
        public bool sm_isNew { get; set; }

        /// <summary>
        /// Wurde der Benutzer geändert
        /// </summary>
        public bool sm_isChanged { get; set; }

        /// <summary>
        /// Anzeigetext des Benutzers
        /// </summary>
        public override string ToString()
        {
            return sm_user.ToString();
        }
    }
}
