/*
 * Orders DevComponents AdvTree nodes by the integer in their Name, largest first. Any pair that is
 * not two distinct nodes compares as equal.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// Vergleicht 2 Knoten anhand ihrer Bezeichnung
    /// </summary>
    class SM_ComparerHelpHistoryBaseNodes : IComparer
    {

        #region IComparer Members

        public int Compare(object x, object y)
        {
            DevComponents.AdvTree.Node nodeX = x as DevComponents.AdvTree.Node;
            DevComponents.AdvTree.Node nodeY = y as DevComponents.AdvTree.Node;

            // Equal, null or non-node references compare as 0.
            if (nodeX != null && nodeY != null && nodeX != nodeY)
            {

                // int.Parse throws a FormatException for a name that is not an integer, so every
                // node compared must be named with a number.
                int DatumX = int.Parse(nodeX.Name);
                int DatumY = int.Parse(nodeY.Name);

                // The arguments are swapped to get descending order: names "3" and "7" give
                // 7.CompareTo(3) = 1, so "3" sorts after "7".
                return DatumY.CompareTo(DatumX);
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
