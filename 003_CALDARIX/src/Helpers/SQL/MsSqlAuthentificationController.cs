/*
 * Holds authentication settings on top of Drafts.AuthenticationControllerBase: whether values are
 * crypted, whether system authentication is used, an application name and a timeout. Its members
 * only store values and contain no logic here.
 */
namespace CALDARIX.Helpers.SQL
{
    public class MsSqlAuthentificationController : Drafts.AuthenticationControllerBase
    {
        private bool _crypted;
        public bool crypted
        {
            get { return _crypted; }
            set { _crypted = value; }
        }
        private bool _useSystemAuthentification;
        public bool useSystemAuthentification
        {
            get { return _useSystemAuthentification; }
            set { _useSystemAuthentification = value; }
        }

        private string _applicationName;
        public string applicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        /// <summary>
        /// The timeout starts at 20; the code does not state its unit.
        /// </summary>
        private int _timeOut = 20;
        public int timeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }
        public MsSqlAuthentificationController() { }
    }
}
