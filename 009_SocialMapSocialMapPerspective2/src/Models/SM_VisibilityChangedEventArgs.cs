/*
 * Immutable event data carrying the new visibility and whether that change should be left out when
 * saving.
 */
namespace SocialMap.SocialMapPerspective2.Models
{
    using System;

    public class SM_VisibilityChangedEventArgs : EventArgs
    {
        private bool _sm_visibility;
        private bool _sm_ignoreOnSave;

        public SM_VisibilityChangedEventArgs(bool Visibility, bool ignoreOnSave)
        {
            _sm_visibility = Visibility;
            _sm_ignoreOnSave = ignoreOnSave;
        }

        /// <summary>
        /// A visibility change made through this constructor is not ignored on save.
        /// </summary>
        public SM_VisibilityChangedEventArgs(bool Visibility)
            : this(Visibility, false)
        {
        }

        public bool sm_visibility
        {
            get { return _sm_visibility; }
        }

        public bool sm_ignoreOnSave
        {
            get { return _sm_ignoreOnSave; }
        }
    }
}
