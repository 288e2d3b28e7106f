using System.Collections.Generic;

namespace SocialMap.SocialMapPerspective2.Models.FamilyTree
{
    /// <summary>
    /// ViewModel für die Erstellung von Familientherapeutischen Diagrammen.
    /// </summary>
    public class SM_FamilyTreeCreationViewModel
    {
        /// <summary>
        /// Liste der angezeigten Genogram-Personen.
        /// </summary>
        public List<SM_FamilyTreePersonViewModel> sm_persons { get; set; }

        /// <summary>
        /// Liste der erstellbaren Genogram-Eltern-Kind-Beziehungen.
        /// </summary>
        public List<SM_FamilyTreeGenogramChildRelationViewModel> sm_genogramCreatableChildRelations { get; set; }

        /// <summary>
        /// Liste der erstellbaren Genogram-Paarbeziehungen.
        /// </summary>
        public List<SM_FamilyTreeGenogramParentRelationViewModel> sm_genogramCreatableRelations { get; set; }
    }
}
