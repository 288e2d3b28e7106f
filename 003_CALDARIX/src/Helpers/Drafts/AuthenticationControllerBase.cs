/*
 * Plain holder for a user id, password, server address and database name, each overridable by
 * subclasses.
 */
namespace CALDARIX.Helpers.Drafts
{
    public class AuthenticationControllerBase
    {
        public virtual string userId { get; set; }
        public virtual string password { get; set; }
        public virtual string serverAddress { get; set; }
        public virtual string dataBaseName { get; set; }
    }
}
