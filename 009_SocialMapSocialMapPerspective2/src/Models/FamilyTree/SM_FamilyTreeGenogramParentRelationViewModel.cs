/*
 * Holds one parent pair of the genogram: the constructor stores both person view models, and their
 * private setters keep the pair fixed afterwards.
 */
namespace SocialMap.SocialMapPerspective2.Models.FamilyTree
{
    /// <summary>
    /// Ein Elternpaar im Genogramm.
    /// </summary>
    public class SM_FamilyTreeGenogramParentRelationViewModel
    {
        /// <summary>
        /// The arguments are stored as passed, without null checks, so either parent may be null.
        /// </summary>
        public SM_FamilyTreeGenogramParentRelationViewModel(SM_FamilyTreePersonViewModel Male, SM_FamilyTreePersonViewModel Female)
        {
            sm_male = Male;
            sm_female = Female;
        }

        /// <summary>
        /// Vater
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_male { get; private set; }

        /// <summary>
        /// Mutter
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_female { get; private set; }
    }
}
