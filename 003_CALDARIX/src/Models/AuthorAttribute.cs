using System;


namespace CALDARIX.Models
{

    /// <summary>
    /// Records who changed code, what kind of change it was, and when.
    /// </summary>
    public class AuthorAttribute : Attribute
    {
        #region properties

        /// <summary>
        ///  author
        ///  CALDARIX_PublicMember()
        /// </summary>
        public string initials { get; set; }

        /// <summary>
        ///  Datum
        /// </summary>
        public DateTime date { get; set; }

        /// <summary>
        /// AuthorAction
        /// </summary>
        public AuthorAction authorAction { get; set; }
        #endregion

        public AuthorAttribute(AuthorAction AAction, string Initials, DateTime Date)
        {
            authorAction = AAction;
            date = Date;
            initials = Initials;
        }

        /// <summary>
        /// Without a date, DateTime.MinValue stands for unknown.
        /// </summary>
        public AuthorAttribute(AuthorAction AAction, string Initials)
            : this(AAction, Initials, DateTime.MinValue)
        {
        }

        /// <summary>
        /// With only initials, the action defaults to Change and the date stays at MinValue.
        /// </summary>
        public AuthorAttribute(string Initials)
            : this(AuthorAction.Change, Initials, DateTime.MinValue)
        {
        }
    }

}
