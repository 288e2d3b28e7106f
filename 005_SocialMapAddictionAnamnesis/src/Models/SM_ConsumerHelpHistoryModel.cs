using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// One entry of the help history of a consumer: which help, in which year, where, and a
    /// description.
    /// </summary>
    public class SM_ConsumerHelpHistoryModel : SM_ModelBase
    {
        #region Members

        private SM_AddictionHelpModel _sm_addictionHelp;
        private string _sm_location;
        private string _sm_description;
        private short _sm_year;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new instance of SM_ConsumerHelpHistoryModel
        /// </summary>
        public SM_ConsumerHelpHistoryModel(SM_AddictionHelpModel addictionHelp)
        {
            _sm_addictionHelp = addictionHelp;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Access to property sm_addictionHelp
        /// </summary>
        public SM_AddictionHelpModel sm_addictionHelp
        {
            get { return _sm_addictionHelp; }
            set { _sm_addictionHelp = value; }
        }

        /// <summary>
        /// Access to property sm_location
        /// </summary>
        public string sm_location
        {
            get { return _sm_location; }
            set { _sm_location = value; }
        }

        /// <summary>
        /// Access to property sm_description
        /// </summary>
        public string sm_description
        {
            get { return _sm_description; }
            set { _sm_description = value; }
        }

        /// <summary>
        /// Access to property sm_year (the column year is a 16-bit integer)
        /// </summary>
        public short sm_year
        {
            get { return _sm_year; }
            set { _sm_year = value; }
        }

        #endregion
    }
}
