using System;
using System.Collections;
using DevComponents.AdvTree;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// Orders tree nodes by the sm_order of their SM_ControllerAddictionType tags; anything else
    /// compares as equal.
    /// </summary>
    class SM_ComparerConsumerHistoryBaseNodes : IComparer
    {
        public int Compare(object x, object y)
        {
            var node1 = x as Node;
            var node2 = y as Node;
            if (node1 != null && node2 != null && node1 != node2)
            {
                var addictionType1 = node1.Tag as SM_ControllerAddictionType;
                // Both nodes are non-null here.
                var addictionType2 = node2.Tag as SM_ControllerAddictionType;
                // When both tags refer to the same instance, or either tag is not an addiction
                // type, the result is 0.
                if (addictionType1 != null && addictionType2 != null && addictionType1 != addictionType2)
                {
                    return addictionType1.sm_order.CompareTo(addictionType2.sm_order);
                }
            }
            return 0;
        }
    }
}
