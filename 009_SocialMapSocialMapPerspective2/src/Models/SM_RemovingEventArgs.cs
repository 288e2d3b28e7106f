using System;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Eltávolítás (Removing) esemény argumentuma
    /// </summary>
    public class SM_RemovingEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so a removal goes ahead unless a handler sets sm_cancel to true.
        /// </summary>
        private bool _sm_cancel;
        /// <summary>
        /// A Removing esemény megszakításának jelzése
        /// </summary>
        public bool sm_cancel
        {
            get
            {
                return _sm_cancel;
            }
            set
            {
                _sm_cancel = value;
            }
        }
    }
}
