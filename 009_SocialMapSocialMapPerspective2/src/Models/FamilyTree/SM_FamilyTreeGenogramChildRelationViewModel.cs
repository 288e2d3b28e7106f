/*
 * Pairs a child with two parents and a list of relation type definitions for the family-tree
 * genogram, and derives a number from the three people that identifies the connection.
 */
namespace SocialMap.SocialMapPerspective2.Models.FamilyTree
{
    using System.Collections.Generic;
    using SocialMap.Core.Models;
 
    public class SM_FamilyTreeGenogramChildRelationViewModel 
    {

        public SM_FamilyTreeGenogramChildRelationViewModel(SM_FamilyTreePersonViewModel Parent1, SM_FamilyTreePersonViewModel Parent2, SM_FamilyTreePersonViewModel Child)
        {
            // The list starts empty. Its setter is private, so callers add to this same instance
            // rather than replace it. The three people are stored without a null check, and the
            // checksum allows for any of them being null.
            sm_relationsTypes = new List<SM_RelationTypeDefinition>();
            sm_parent1 = Parent1;
            sm_parent2 = Parent2;
            sm_child = Child;
        }

        /// <summary>
        /// Kind
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_child { get; private set; }

        /// <summary>
        /// Elternteil 1
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_parent1 { get; private set; }

        /// <summary>
        /// Elternteil 2
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_parent2 { get; private set; }

        /// <summary>
        /// Relation der Personen zueinander
        /// </summary>
        public List<SM_RelationTypeDefinition> sm_relationsTypes { get; private set; }

        /// <summary>
        /// Eindeutiger Wert der Verbindung
        /// </summary>
        public int sm_checksum
        {
            // Each missing person adds 0, so two parents and no child sum just the two parent
            // hashes. Addition ignores order, so swapping parent1 and parent2 gives the same
            // value. Two different triples can still produce equal sums.
            get { return (sm_parent1 != null ? sm_parent1.GetHashCode() : 0) + (sm_parent2 != null ? sm_parent2.GetHashCode() : 0) + (sm_child != null ? sm_child.GetHashCode() : 0); }
        }
    }
}
