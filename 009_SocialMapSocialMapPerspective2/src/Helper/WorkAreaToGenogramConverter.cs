/*
 * Builds a genogram layout from work-area objects. sm_createFamilyTree is the only public entry
 * point and fixes the call order: it wraps the usable persons in family-tree view models, attaches
 * each person's parent and child relation lines, sorts the list and gives every person a first X
 * position. It then derives parent–child constellations and, as a side effect, stores each child's
 * parents on the child. Last, it re-sorts every generation around an anchor person and assigns the
 * final X positions. sm_familyTree holds the state that all the steps share, and sm_get resolves
 * raw objects back to their view models through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Models.FamilyTree;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Helper
{
    public class WorkAreaToGenogramConverter:IxSocialMapPerspectiveData, IDisposable
    {
        public const int OBJEKT_START_X = 80;
        /// <summary>
        /// Evaluates to 340, the same horizontal step that the positioning methods add as the
        /// literal 80 + 160 + 100.
        /// </summary>
        public const int DISTANCE_BETWEEN_OBJECTS = 80 + 160 + 100;

        #region Properties

        public List<SM_Objekte> persons { get; set; }

        public List<SM_RelationLine> relations { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

        /// <summary>
        /// Backing cache for sm_useablePersons. It is filled on the first read after persons is set
        /// and is never reset.
        /// </summary>
        List<SM_Objekte> _sm_useablePersons;
        public List<SM_Objekte> sm_useablePersons
        {
            get
            {
                // The filter runs only once. Assigning a new persons list after the first read
                // leaves the cached result unchanged, and while persons is null the property
                // returns null.
                if (persons != null && _sm_useablePersons == null)
                {
                    _sm_useablePersons = persons.FindAll(SM_FamilyTreePersonViewModel.sm_isValid);
                }
                return _sm_useablePersons;
            }
        }

        #endregion Properties

        /// <summary>
        /// Each step reads what the one before it produced, so the order matters.
        /// sm_searchRelations needs the complete sm_familyTree for sm_get, and the final
        /// positioning reads sm_parent1 and sm_parent2, which only sm_getChildRelationConstellation
        /// sets.
        /// </summary>
        public SM_FamilyTreeCreationViewModel sm_createFamilyTree()
        {
            // persons must be set beforehand, because a null sm_useablePersons makes the Count
            // access in sm_getFamilyPersonList throw.
            sm_getFamilyPersonList();
            sm_searchRelations();
            sm_firstSort();
            sm_firstPositioning();

            SM_FamilyTreeCreationViewModel CreationModel = new SM_FamilyTreeCreationViewModel();
            CreationModel.sm_persons = sm_familyTree;
            // Besides returning the constellations, this call writes sm_parent1 and sm_parent2
            // onto the child view models that sm_finalSortingPositioning uses.
            CreationModel.sm_genogramCreatableChildRelations = sm_getChildRelationConstellation(sm_familyTree);

            return sm_finalSortingPositioning(CreationModel);
        }

        #region TreeGroeth( Update 18.03.2011 )

        #region Helper

        /// <summary>
        /// Sucht die Gruppen von der Person, die für den TreeGroeth dargestellt werden können (IdenticalMultiple und NonIdenticalMultiple).
        /// </summary>
        private void sm_searchRelevantGroups()
        {
            // Needs sm_familyTree to be filled first. Find takes the first group result of an
            // IdenticalMultiples or NonIdenticalMultiples type and leaves sm_group null when there
            // is none.
            foreach (SM_FamilyTreePersonViewModel person in sm_familyTree)
            {
                person.sm_group = person.sm_person.sm_objekteGroupResult.Find(match => match.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples ||
                                                           match.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.NonIdenticalMultiples);
            }
        }

        #endregion Helper

        #endregion TreeGroeth( Update 18.03.2011 )

        #region TreeGroeth analyze relations

        #region Relation Search

        /// <summary>
        /// Shared working list for all layout steps. It is rebuilt from scratch on every call to
        /// sm_getFamilyPersonList.
        /// </summary>
        public List<SM_FamilyTreePersonViewModel> sm_familyTree { get; private set; }

        /// <summary>
        /// Liste für die Konvertierung generieren.
        /// </summary>
        private void sm_getFamilyPersonList()
        {
            sm_familyTree = new List<SM_FamilyTreePersonViewModel>(sm_useablePersons.Count);
            foreach (SM_Objekte person in sm_useablePersons)
            {
                sm_familyTree.Add(new SM_FamilyTreePersonViewModel(person));
            }
        }

        private void sm_searchRelations()
        {
            List<SM_RelationLine> CurrentList;
            foreach (SM_FamilyTreePersonViewModel person in sm_familyTree)
            {
                // Skips copied lines and keeps only lines that have this person at one of their
                // ends, either as sm_startElement or as sm_endObjekt.
                CurrentList = person.sm_person.sm_relationLines.FindAll(match => !match.sm_isCopy && (match.sm_startElement == person.sm_person || match.sm_endObjekt == person.sm_person));
                foreach(SM_RelationLine Relation in CurrentList)
                {
                    if (SM_FamilyTreeRelationViewModel.isValidParentRelation(Relation))
                    {
                        // The partner is the end that is not this person. sm_get yields null when
                        // that partner is not in sm_familyTree. One line can pass both checks and
                        // then appears in both lists.
                        person.sm_parentRelations.Add(new SM_FamilyTreeRelationViewModel(person, sm_get(Relation.sm_startElement == person.sm_person ? Relation.sm_endObjekt : Relation.sm_startObjekt), Relation));
                    }
                    if (SM_FamilyTreeRelationViewModel.isValidChildRelation(Relation))
                    {
                        person.sm_genogramRelations.Add(new SM_FamilyTreeRelationViewModel(person, sm_get(Relation.sm_startElement == person.sm_person ? Relation.sm_endObjekt : Relation.sm_startObjekt), Relation));
                    }
                }
            }
        }



        #endregion

        #region sorting and Position

        private void sm_firstSort()
        {
            // The ordering comes from the view model's CompareTo. sm_firstPositioning depends on
            // it to place persons of the same generation next to each other.
            sm_familyTree.Sort((x, y) => x.CompareTo(y));
        }

        private void sm_firstPositioning()
        {
            SM_FamilyTreePersonViewModel lastPerson = null;
            foreach (SM_FamilyTreePersonViewModel current in sm_familyTree)
            {
                // A change of generation restarts X at the left edge. If members of one generation
                // were not adjacent after sorting, their row would restart more than once.
                if (lastPerson == null || lastPerson.sm_generation != current.sm_generation)
                {
                    // For example, an sm_size.X of 120 gives 120 / 1.5 = 80. The cast truncates
                    // any fraction.
                    current.sm_locationX = (int)(current.sm_person.sm_size.X / 1.5);
                }
                else
                {
                    // Each following person in the row sits 340 to the right of the previous one,
                    // so starting at 80 gives 420, then 760.
                    current.sm_locationX = Math.Abs(lastPerson.sm_locationX) + 80 + 160 + 100;
                }
                lastPerson = current;
            }
            lastPerson = null;
        }

        #region Helper

        private SM_FamilyTreePersonViewModel sm_get(SM_Objekte Person)
        {
            // Compares by reference and returns null when the object has no view model in the
            // tree.
            return sm_familyTree.Find(match => match.sm_person == Person);
        }

        #endregion Helper

        #endregion sorting and Position

        #region moreThreebetterPositioning

        /// <summary>
        /// Groups persons by generation, sorts each group relative to an anchor person and lays
        /// each group out as its own row from the left. Persons whose sm_generation is null are
        /// left out and keep their X from sm_firstPositioning.
        /// </summary>
        private SM_FamilyTreeCreationViewModel sm_finalSortingPositioning(SM_FamilyTreeCreationViewModel CreationModel)
        {
            // The 4 is only the dictionary's initial capacity. Rows are processed in the
            // dictionary's enumeration order.
            Dictionary<SM_GenerationModel, List<SM_FamilyTreePersonViewModel>> FamTree = new Dictionary<SM_GenerationModel, List<SM_FamilyTreePersonViewModel>>(4);
            foreach (SM_FamilyTreePersonViewModel person in CreationModel.sm_persons)
            {
                if (person.sm_generation != null)
                {
                    if (FamTree.ContainsKey(person.sm_generation))
                    {
                        FamTree[person.sm_generation].Add(person);
                    }
                    else
                    {
                        FamTree.Add(person.sm_generation, new List<SM_FamilyTreePersonViewModel> { person });
                    }
                }
            }

            SM_FamilyTreePersonViewModel lastPerson = null;
            SM_FamilyTreePersonViewModel firstPerson = null;
            foreach (KeyValuePair<SM_GenerationModel, List<SM_FamilyTreePersonViewModel>> Generation in FamTree)
            {
                // For the first row firstPerson is still null, so that row is sorted without an
                // anchor.
                if (firstPerson != null)
                {
                    // The new anchor is a person in this row whose recorded parent is the previous
                    // row's anchor.
                    firstPerson = Generation.Value.Find(m => m.sm_parent1 == firstPerson || m.sm_parent2 == firstPerson);
                    if(firstPerson == null)
                    {
                        // If there is no such child, the first person with sm_gender "m" becomes
                        // the anchor. When nobody matches that either, the anchor is null.
                        firstPerson = Generation.Value.Find(m => m.sm_person.sm_gender == "m");
                    }
                }
                Generation.Value.Sort((x, y) => x.CompareOnGeneration(y, firstPerson));
                foreach(SM_FamilyTreePersonViewModel person in Generation.Value)
                {
                    // lastPerson is null only at the start of a row, so the first sorted person of
                    // each row becomes the anchor that the next row searches from.
                    if (lastPerson == null)
                    {
                        firstPerson = person;
                        // This uses half of sm_size.X, whereas the first positioning divides by
                        // 1.5. A size of 120 therefore starts the row at 60 here.
                        person.sm_locationX = (int)(person.sm_person.sm_size.X / 2);
                    }
                    else
                    {
                        person.sm_locationX = Math.Abs(lastPerson.sm_locationX) + 80 + 160 + 100;
                    }
                    lastPerson = person;
                }
                // Resetting here makes the next row start at the left edge again instead of
                // continuing after this row.
                lastPerson = null;
            }

            return CreationModel;
        }

        #endregion moreThreebetterPositioning

        #endregion TreeGroeth analyze relations

        #region Genoram Relations check

        /// <summary>
        /// Sucht die Elternpaare einer Standardfamilie.
        /// </summary>
        [Obsolete("da hab ich die beziehungen noch erraten")]
        private List<SM_FamilyTreeGenogramParentRelationViewModel> sm_getStandardParentConstellation(List<SM_FamilyTreePersonViewModel> FamilyTree)
        {
            // Can return zero, one or two pairs. Each pair is added only when exactly one male and
            // one female match their drawing identifier.
            List<SM_FamilyTreeGenogramParentRelationViewModel> ParentRelations = new List<SM_FamilyTreeGenogramParentRelationViewModel>();
            SM_FamilyTreePersonViewModel Male, Female;
            if (sm_isStandardFamily(FamilyTree, out Male, out Female))
            {
                ParentRelations.Add(new SM_FamilyTreeGenogramParentRelationViewModel(Male, Female));
            }
            if (sm_isSimpleGrandParentFamily(FamilyTree, out Male, out Female))
            {
                ParentRelations.Add(new SM_FamilyTreeGenogramParentRelationViewModel(Male, Female));
            }
            return ParentRelations;
        }

        /// <summary>
        /// Sucht die ElternElternTeil einer Standardfamilie.
        /// </summary>
        [Obsolete("da hab ich die beziehungen noch erraten")]
        private bool sm_isSimpleGrandParentFamily(List<SM_FamilyTreePersonViewModel> FamilyTree, out SM_FamilyTreePersonViewModel GrandFather, out SM_FamilyTreePersonViewModel GrandMother)
        {
            List<SM_FamilyTreePersonViewModel> Dads = FamilyTree.FindAll(match => match.sm_person.sm_objectDrawingData.sm_guid == "6bc07937-6b8e-434b-aea6-2d5090c89660");
            List<SM_FamilyTreePersonViewModel> Mums = FamilyTree.FindAll(match => match.sm_person.sm_objectDrawingData.sm_guid == "d21143d9-0e4c-4207-b238-00f7c811dbc7");

            // A count of zero or more than one yields null, and that makes the method return
            // false.
            GrandMother = Mums.Count == 1 ? Mums[0] : null;
            GrandFather = Dads.Count == 1 ? Dads[0] : null;

            return GrandMother != null && GrandFather != null;
        }

        /// <summary>
        /// Sucht die ElternTeil einer Standardfamilie.
        /// </summary>
        [Obsolete("da hab ich die beziehungen noch erraten")]
        private bool sm_isStandardFamily(List<SM_FamilyTreePersonViewModel> FamilyTree,  out SM_FamilyTreePersonViewModel Father, out SM_FamilyTreePersonViewModel Mother)
        {
            // Matching compares the drawing data's sm_guid against fixed identifier strings. A
            // person of any other drawing type is never picked.
            List<SM_FamilyTreePersonViewModel> Dads = FamilyTree.FindAll(match => match.sm_person.sm_objectDrawingData.sm_guid == "1650e302-173f-4e7a-8810-7000d09b2980");
            List<SM_FamilyTreePersonViewModel> Mums = FamilyTree.FindAll(match => match.sm_person.sm_objectDrawingData.sm_guid == "deda166b-9e38-437b-8850-80dbe13c703f");
            
            Mother = Mums.Count == 1 ? Mums[0] : null;
            Father = Dads.Count == 1 ? Dads[0] : null;

            return Mother != null && Father != null;
        }

        /// <summary>
        /// Such die Kinderbeziehung.
        /// </summary>
        private List<SM_FamilyTreeGenogramChildRelationViewModel> sm_getChildRelationConstellation(List<SM_FamilyTreePersonViewModel> FamilyTree)
        {
            // Walks every relation line of every person with generation data and records unique
            // three-person constellations linked by a non-default child relation type.
            List<SM_FamilyTreeGenogramChildRelationViewModel> ChildRelations = new List<SM_FamilyTreeGenogramChildRelationViewModel>();
            SM_FamilyTreeGenogramChildRelationViewModel ReturnItem;
            List<SM_RelationLine> PossibleChildRelations;
            SM_RelationTypeResult DefinedRelation;
            SM_Objekte OtherParent;
            SM_Objekte Parent1;
            SM_Objekte Child;
            foreach (SM_FamilyTreePersonViewModel person in FamilyTree)
            {
                if (person.sm_person.sm_objectDrawingData.sm_generationData != null)
                {
                    // Considers only lines that carry a child relation type which is neither the
                    // default social-map type nor the default genogram type.
                    PossibleChildRelations = person.sm_person.sm_relationLines.FindAll(match => match.sm_relationtypes.Exists((match2) => match2.sm_realtionTypeDef.sm_isChildRelationType && !match2.sm_realtionTypeDef.sm_defaultSocialMapType && !match2.sm_realtionTypeDef.sm_defaultGenogramType));
                    if (PossibleChildRelations.Count > 0)
                    {
                        foreach (SM_RelationLine PossibleChildRelation in PossibleChildRelations)
                        {
                            DefinedRelation = PossibleChildRelation.sm_relationtypes.Find(match => match.sm_realtionTypeDef.sm_isChildRelationType && !match.sm_realtionTypeDef.sm_defaultSocialMapType && !match.sm_realtionTypeDef.sm_defaultGenogramType);
                            // The other end of the line is whichever end is not this person. For a
                            // line that starts at this person, that is sm_endObjekt.
                            OtherParent = PossibleChildRelation.sm_endObjekt == person.sm_person ? PossibleChildRelation.sm_startObjekt : PossibleChildRelation.sm_endObjekt;
                            if (OtherParent != null && OtherParent.sm_objectDrawingData.sm_generationData != null)
                            {
                                // After this branch, Parent1 holds the end with the greater or
                                // equal sm_order and OtherParent the lower one. For example,
                                // orders 2 for this person and 1 for the other put this person in
                                // Parent1. On equal orders the two variables swap.
                                if (OtherParent.sm_objectDrawingData.sm_generationData.sm_order < person.sm_person.sm_objectDrawingData.sm_generationData.sm_order)
                                {
                                    Parent1 = person.sm_person;
                                }
                                else
                                {
                                    Parent1 = OtherParent;
                                    OtherParent = person.sm_person;
                                }
                                // Constellations are built only when neither endpoint carries
                                // sm_savingIgnoreState.
                                if (!OtherParent.sm_savingIgnoreState && !Parent1.sm_savingIgnoreState)
                                {
                                    // Searches OtherParent's parent-type partners for one that is
                                    // no deeper than Parent1 and shares a line of the same
                                    // relation type with Parent1. The result is stored as Child.
                                    Child = sm_getOtherParent(OtherParent, Parent1, DefinedRelation.sm_realtionTypeDef);
                                    if (Child != null && !Child.sm_savingIgnoreState)
                                    {
                                        ReturnItem = new SM_FamilyTreeGenogramChildRelationViewModel(sm_get(OtherParent), sm_get(Child), sm_get(Parent1));
                                        // Copies the parent references from the constellation onto
                                        // the child's view model, where sm_finalSortingPositioning
                                        // later looks for an anchor's children.
                                        ReturnItem.sm_child.sm_parent1 = ReturnItem.sm_parent1;
                                        ReturnItem.sm_child.sm_parent2 = ReturnItem.sm_parent2;
                                        // The same constellation is reached again from the
                                        // relation lines of its other members. The checksum keeps
                                        // only the first, and only that first item gets the
                                        // relation type added.
                                        if (!ChildRelations.Exists(m => m.sm_checksum == ReturnItem.sm_checksum))
                                        {
                                            ReturnItem.sm_relationsTypes.Add(DefinedRelation.sm_realtionTypeDef);
                                            ChildRelations.Add(ReturnItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ChildRelations;
        }

        /// <summary>
        /// Sucht den Anderen Elternteil der selben Elternbeziehung.
        /// </summary>
        private SM_Objekte sm_getOtherParent(SM_Objekte Parent1, SM_Objekte Child, SM_RelationTypeDefinition RelationType)
        {
            // Any null input, or any missing drawing or generation data, returns null before the
            // search starts.
            if (Parent1 == null)
                return null;
            if (Child == null)
                return null;
            if (RelationType == null)
                return null;
            if (Child.sm_objectDrawingData == null || Child.sm_objectDrawingData.sm_generationData == null)
                return null;
            if (Parent1.sm_objectDrawingData == null || Parent1.sm_objectDrawingData.sm_generationData == null)
                return null;
            // Considers only lines on which at least one relation type definition is non-null and
            // marked as a parent relation type.
            List<SM_RelationLine> Parent1PossibleParentRelations = Parent1.sm_relationLines.FindAll(match => match.sm_relationtypes.Exists((match2) => match2.sm_realtionTypeDef != null && match2.sm_realtionTypeDef.sm_isParentRelationType));
            SM_Objekte OtherRelationPartner;
            foreach(SM_RelationLine Relation in Parent1PossibleParentRelations)
            {
                OtherRelationPartner = Relation.sm_startObjekt == Parent1 ? Relation.sm_endObjekt : Relation.sm_startObjekt;
                if (OtherRelationPartner != null && OtherRelationPartner.sm_objectDrawingData != null && OtherRelationPartner.sm_objectDrawingData.sm_generationData != null)
                {
                    // Partners whose sm_order is greater than that of the second argument are
                    // skipped. Equal orders are accepted.
                    if(OtherRelationPartner.sm_objectDrawingData.sm_generationData.sm_order <= Child.sm_objectDrawingData.sm_generationData.sm_order)
                    {
                        // The line has to join this partner and the second argument in either
                        // direction and carry exactly the given RelationType instance.
                        if (OtherRelationPartner.sm_relationLines.Exists(match => (match.sm_startObjekt == OtherRelationPartner && match.sm_endObjekt == Child || match.sm_endObjekt == OtherRelationPartner && match.sm_startObjekt == Child) && match.sm_relationtypes.Exists(m2 => m2.sm_realtionTypeDef == RelationType)))
                        {
                            return OtherRelationPartner;
                        }
                    }
                }
            }

            return null;
        }

        private List<SM_FamilyTreeGenogramChildRelationViewModel> sm_getStandardFamilyChildRelationConstellation(List<SM_FamilyTreePersonViewModel> FamilyTree)
        {
            // Returns an empty list unless exactly one father and one mother are matched and at
            // least one child matches the three child drawing identifiers.
            List<SM_FamilyTreeGenogramChildRelationViewModel> ChildRelations = new List<SM_FamilyTreeGenogramChildRelationViewModel>();
            SM_FamilyTreePersonViewModel Father, Mother;
            if (sm_isStandardFamily(FamilyTree, out Father, out Mother))
            {
                List<SM_FamilyTreePersonViewModel> Children = FamilyTree.FindAll(match => match.sm_person.sm_objectDrawingData.sm_guid == "7dd4754c-855e-4c50-8c95-b454bc0c4063" || match.sm_person.sm_objectDrawingData.sm_guid == "9003fd9c-94ed-469a-85db-edae29769ff5" || match.sm_person.sm_objectDrawingData.sm_guid == "7d938e65-0910-4949-a5e3-0cc3c6466692");
                if (Children.Count > 0)
                {
                    // Sorts by sm_ageInMonths in descending order, so the oldest child is placed
                    // leftmost.
                    Children.Sort((x, y) => y.sm_ageInMonths.CompareTo(x.sm_ageInMonths));
                    int TopXPos = Father.sm_locationX;
                    int LastXPos = Mother.sm_locationX;
                    int ChildDistance = (int)(Children[0].sm_person.sm_size.Width);
                    int Width = (int)(Children.Count * ChildDistance * 1.5);
                    // Centers the children's span under the parents. With parents at 100 and 440,
                    // three children of width 100 give Width 450 and Start = 100 - (450 - 340) / 2
                    // = 45.
                    int Start = Math.Min(TopXPos, LastXPos) - (Width - Math.Abs(TopXPos - LastXPos)) / 2;
                    // If centering pushes the row past half the father's sm_size.X, it starts at
                    // the leftmost parent instead. A size of 120 gives a limit of 60, so 45
                    // becomes 100.
                    if (Start < Father.sm_person.sm_size.X / 2)
                    {
                        Start = Math.Min(TopXPos, LastXPos);
                    }
                    for (int i = 0; i < Children.Count; i++)
                    {
                        if (i == 0)
                        {
                            Children[i].sm_locationX = Start;
                        }
                        else
                        {
                            // Children are 1.5 widths apart, so the example row lands at 100, 250
                            // and 400.
                            Start += (int)(ChildDistance * 1.5);
                            Children[i].sm_locationX = Start;
                        }
                    }
                    for (int i = 0; i < Children.Count; i++)
                    {
                        ChildRelations.Add(new SM_FamilyTreeGenogramChildRelationViewModel(Mother, Father, Children[i]));
                    }
                    return ChildRelations;
                }
            }
            return ChildRelations;
        }

        #endregion Genoram Creation check

        #region IDispose...

        /// <summary>
        /// Finalization only calls Dispose, which itself only suppresses finalization. No resources
        /// are released in either place.
        /// </summary>
        ~WorkAreaToGenogramConverter()
        {
            Dispose();
        }

        /// <summary>
        /// After an explicit Dispose call, the finalizer no longer runs for this instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion IDispose...
    }
}
