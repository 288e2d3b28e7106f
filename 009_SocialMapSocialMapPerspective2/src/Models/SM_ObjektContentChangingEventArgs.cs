
/*
 * Event data for a content change that has not happened yet: the base class carries the old and
 * new values, and a flag lets handlers ask to cancel.
 */
namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Eventklasse

    /// </summary>
    public class SM_ObjektContentChangingEventArgs : SM_ObjektContentChangedEventArgs
    {
        private bool _sm_cancel;

        public SM_ObjektContentChangingEventArgs(SM_PropertyWindowModel propertyWindowData, SM_PropertyWindowValueData oldValue, SM_PropertyWindowValueData newValue)
            : base(propertyWindowData, oldValue, newValue)
        {

        }

        /// <summary>
        /// Starts false. Setting it only matters if the code that raises the event checks it
        /// afterwards.
        /// </summary>
        public bool sm_cancel
        {
            get { return _sm_cancel; }
            set { _sm_cancel = value; }
        }
    }
}
