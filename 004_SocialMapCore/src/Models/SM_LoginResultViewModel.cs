/*
 * Carries a login outcome as plain public fields; every flag starts false, the user identifier
 * empty and the exception null.
 */
using System;
using System.Collections.Generic;

namespace SocialMap.Core.Models
{
    public class SM_LoginResultViewModel
    {
        public bool sm_accessGranted = false;

        public bool sm_error = false;

        public bool sm_userDisabled = false;

        public bool sm_allreadyLoggedIn = false;

        public string sm_userGuid = string.Empty;

        public Exception sm_exception = null;

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<string> sm_userGroupGuids = new List<string>();
    }
}
