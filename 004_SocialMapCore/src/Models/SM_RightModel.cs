/*
 * Model for one right, displayed by its name. The static helper checks whether a list contains a
 * right with a given GUID.
 */
#region

using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using CALDARIX.Functions;
using CALDARIX.Helpers;


#endregion

namespace SocialMap.Core.Models
{
    public class SM_RightModel: SM_ModelBase 
    {
        
        public override string ToString()
        {
            return sm_name;
        }

        /// <summary>
        /// A null list yields false. Otherwise each entry's sm_guid is compared with rightGuid
        /// through isEqual, and true means at least one entry matches.
        /// </summary>
        public static bool sm_existsRight(List<SM_RightModel> rights,string rightGuid)
        {
            if (rights == null)
            {
                return false;
            }
            
            return rights.Exists(match2 => match2.sm_guid.isEqual(rightGuid));
        }

        




    }
}
