/*
 * Carries the previous and the new value of a saving-ignore flag to event handlers. Both values
 * are fixed at construction.
 */
using System;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_SavingIgnoreStateChangedEventArgs:EventArgs
    {
        private bool _sm_oldIgnoreState;
        private bool _sm_newIgnoreState;
        /// <summary>
        /// Arguments come in the order old, then new.
        /// </summary>
        public SM_SavingIgnoreStateChangedEventArgs(bool oldValue,bool newValue)
        {
            _sm_newIgnoreState = newValue;
            _sm_oldIgnoreState = oldValue;
        }
        public bool sm_oldIgnoreState
        {
            get
            {
                return _sm_oldIgnoreState;
            }
        }
        public bool sm_newIgnoreState
        {
            get
            {
                return _sm_newIgnoreState;
            }
        }
    }
   
}
