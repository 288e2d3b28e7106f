using System;
using DevComponents.AdvTree;

namespace SocialMap.AddictionAnamnesis.Models {

    /// <summary>
    /// Der Compare für die Knoten der Hilfe-Historie
    /// </summary>
    class SM_ComparerHelpHistorySubNodes : System.Collections.IComparer {
        public int Compare(object x, object y) {
            Node xNode = x as Node;
            Node yNode = y as Node;

            // If x is null the result is 0. A null y also gives 0.
            if (xNode != null && yNode != null && xNode != yNode) {
                SM_ConsumerHelpHistoryModel thisSm_consumerHelpHistory = xNode.Tag as SM_ConsumerHelpHistoryModel;
                SM_ConsumerHelpHistoryModel otherSm_consumerHelpHistory = yNode.Tag as SM_ConsumerHelpHistoryModel;
                if (thisSm_consumerHelpHistory != null && otherSm_consumerHelpHistory != null && thisSm_consumerHelpHistory != otherSm_consumerHelpHistory) {
                    // Nodes are ordered by the sm_order of their help kind; nodes without a
                    // history model in Tag compare as equal.
                    return thisSm_consumerHelpHistory.sm_addictionHelp.sm_order.CompareTo(otherSm_consumerHelpHistory.sm_addictionHelp.sm_order);
                }
            }
            return 0;
        }
    }
}
