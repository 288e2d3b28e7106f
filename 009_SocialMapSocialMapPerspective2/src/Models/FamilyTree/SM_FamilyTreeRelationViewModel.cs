/*
 * Pairs a relation line with its start and end person view models and a list of child objekts, and
 * offers static checks that classify a relation by the flags on its relation types.
 */
using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
namespace SocialMap.SocialMapPerspective2.Models.FamilyTree
{
    public class SM_FamilyTreeRelationViewModel
    {
        public SM_FamilyTreeRelationViewModel(SM_FamilyTreePersonViewModel StartPerson, SM_FamilyTreePersonViewModel EndPerson, SM_RelationLine Relation)
        {
            sm_relation = Relation;
            sm_start = StartPerson;
            sm_end = EndPerson;
            // sm_childs can only be set privately, so callers fill this empty list rather than
            // replace it.
            sm_childs = new List<SM_Objekte>();
        }

        /// <summary>
        /// Returns true as soon as any relation type result is flagged as a parent type. A null
        /// relation or an empty type list gives false.
        /// </summary>
        public static bool isValidParentRelation(SM_RelationLine Relation)
        {
            if (Relation == null)
            {
                return false;
            }

            foreach (SM_RelationTypeResult result in Relation.sm_relationtypes)
            {
                if (result.sm_realtionTypeDef.sm_isParentRelationType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as any relation type result is flagged as a child type, and false
        /// when the type list is empty.
        /// </summary>
        public static bool isValidChildRelation(SM_RelationLine Relation)
        {
            foreach (SM_RelationTypeResult result in Relation.sm_relationtypes)
            {
                if (result.sm_realtionTypeDef.sm_isChildRelationType)
                {
                    return true;
                }
            }

            return false;
        }

        public SM_RelationLine sm_relation { get; set; }

        public SM_FamilyTreePersonViewModel sm_start { get; private set; }
        public SM_FamilyTreePersonViewModel sm_end { get; private set; }
        public List<SM_Objekte> sm_childs { get; private set; }
    }
}
