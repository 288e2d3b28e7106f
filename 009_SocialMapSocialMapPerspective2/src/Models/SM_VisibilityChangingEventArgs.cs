namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// a default changing eventargs
    /// </summary>
    public class SM_VisibilityChangingEventArgs : SM_VisibilityChangedEventArgs
    {
        private bool _sm_cancel;

        /// <summary>
        /// CTor with an new visibility value
        /// </summary>
        /// <param name="Visibility"></param>
        public SM_VisibilityChangingEventArgs(bool Visibility)
            : base(Visibility)
        {

        }

        /// <summary>
        /// Set to true by a handler to cancel the visibility change.
        /// </summary>
        public bool sm_cancel
        {
            get { return _sm_cancel; }
            set { _sm_cancel = value; }
        }
    }
}
