/*
 * Holds data for a login screen: a list of controller aspects and an array of user names.
 */
using System;
using System.Collections.Generic;

namespace SocialMap.Core.Models
{
    public class SM_LoginScreenViewModel
    {
        public List<SM_ControllerAspect> sm_aspects { get; set; }
        private String[] _sm_userNames;
        public String[] sm_userNames
        {
            get
            {
                return this._sm_userNames;
            }
            set
            {
                // This compares references, so the same array is skipped but an equal copy is
                // still assigned.
                if (this._sm_userNames == value)
                    return;

                this._sm_userNames = value;
            }
        }
    }
}
