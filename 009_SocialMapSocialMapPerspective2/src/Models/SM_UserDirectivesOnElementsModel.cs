namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Directiven in Bezug auf UI Elemente
    /// </summary>
    public class SM_UserDirectivesOnElementsModel
    {
        /// <summary>
        /// Defaults to true, so elements can be deleted unless a directive turns it off.
        /// </summary>
        private bool _sm_deleteable = true;
        /// <summary>
        /// Gruppe darf nicht gelöscht werden
        /// </summary>
        public bool sm_deleteable
        {
            get { return _sm_deleteable; }
            set { _sm_deleteable = value; }
        }

        public SM_UserDirectivesOnElementsModel()
        {
        }
    }
}
