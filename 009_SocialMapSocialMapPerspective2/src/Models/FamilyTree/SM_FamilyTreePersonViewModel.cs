using System;
using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models.FamilyTree
{
    /// <summary>
    /// Person node in the family tree layout; ordering sorts by generation and then, within one
    /// generation, by partner, parent and gender rules.
    /// </summary>
    public class SM_FamilyTreePersonViewModel : IComparable
    {
        /// <summary>
        /// -1 marks the age as not yet computed.
        /// </summary>
        private int _sm_ageInMonths = -1;
        public SM_FamilyTreePersonViewModel(SM_Objekte Person)
        {
            sm_person = Person;

            // Throws if the person has no drawing data.
            sm_generation = Person.sm_objectDrawingData.sm_generationData;

            sm_parentRelations = new List<SM_FamilyTreeRelationViewModel>(3);
            sm_genogramRelations = new List<SM_FamilyTreeRelationViewModel>(3);
        }


        /// <summary>
        /// Verweis auf die Eltern der Person
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_parent1 { get; set; }
        /// <summary>
        /// zweite Verweis auf die andere Eltern der Person
        /// </summary>
        public SM_FamilyTreePersonViewModel sm_parent2 { get; set; }

        /// <summary>
        /// Key that is the same for siblings regardless of which parent is parent1 or parent2; a
        /// missing parent counts as "0".
        /// </summary>
        public string sm_parentHash
        {
            get
            {
                string parent1 = (this.sm_parent1 != null && this.sm_parent1.sm_person != null) ? this.sm_parent1.sm_person.sm_guid : "0";
                string parent2 = (this.sm_parent2 != null && this.sm_parent2.sm_person != null) ? this.sm_parent2.sm_person.sm_guid : "0";
                // The full ids are compared, so the order does not depend on which parent is in
                // slot 1 and siblings with swapped parent slots get the same hash.
                if (String.CompareOrdinal(parent1, parent2) > 0)
                    return String.Format("{0}{1}", parent1, parent2);
                else
                    return String.Format("{0}{1}", parent2, parent1);
            }
        }

        /// <summary>
        /// Die dargestellte Person
        /// </summary>
        public SM_Objekte sm_person { get; private set; }

        /// <summary>
        /// horizontale Position. In diesem System wird sich die Location der einzelnen Personen bei Veränderungen immer wieder neu gesetzt
        /// </summary>
        public int sm_locationX { get; set; }
        /// <summary>
        /// Zu welcher Generation gehört die Person
        /// </summary>
        public SM_GenerationModel sm_generation { get; set; }

        public SM_ObjekteGroupResult sm_group { get; set; }

        /// <summary>
        /// Alle Beziehungen die diese Person innerhalb eines Genogramms hat
        /// </summary>
        public List<SM_FamilyTreeRelationViewModel> sm_genogramRelations { get; private set; }

        /// <summary>
        /// Alle Elternbeziehungen der Person
        /// </summary>
        public List<SM_FamilyTreeRelationViewModel> sm_parentRelations { get; private set; }

        /// <summary>
        /// Ist das Objekt gültig (also keine Linie und kein Icon und ...)
        /// </summary>
        /// <param name="CheckablePerson"></param>
        /// <returns></returns>
        public static bool sm_isValid(SM_Objekte CheckablePerson)
        {
            if (CheckablePerson != null)
            {
                if (CheckablePerson.sm_isalive)
                {
                    if (CheckablePerson.sm_elementType == SM_ElementTypes.objekt || CheckablePerson.sm_elementType == SM_ElementTypes.todgeburt || CheckablePerson.sm_elementType == SM_ElementTypes.schwangerschaft)
                    {
                        if (!CheckablePerson.sm_savingIgnoreState)
                        {
                            return !CheckablePerson.sm_isCopy;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Alter in Monaten
        /// </summary>
        public int sm_ageInMonths
        {
            get
            {
                if (this.sm_person != null && this._sm_ageInMonths == -1)
                {
                    if (this.sm_person.sm_birthdate.year != CALDARIX.Models.DateCALDARIX.sm_empty.year)
                    {
                        this._sm_ageInMonths = (int)this.sm_person.sm_birthdate.computeDifferenceInMonths(this.sm_person.sm_deathdate == null || this.sm_person.sm_deathdate.year == CALDARIX.Models.DateCALDARIX.sm_empty.year ? CALDARIX.Models.DateCALDARIX.sm_now : this.sm_person.sm_deathdate);
                    }
                    else
                    {
                        this._sm_ageInMonths = 0;
                    }
                   
                }
                return this._sm_ageInMonths;
            }
        }

        public override string ToString()
        {
            if (this.sm_person != null)
                return this.sm_person.ToString();
            else
                return "leer";
        }


        /// <summary>
        /// Returns true only when both sides have generations and the caller must decide further;
        /// otherwise Compare is already final. Null y gives -1, and a person without a generation
        /// sorts after one with it.
        /// </summary>
        private bool CompareBase(SM_FamilyTreePersonViewModel y, out int Compare)
        {
            Compare = -1;
            if (y != null)
            {
                if (this == y)
                {
                    Compare = 0;
                    return false;
                }
                else if (this.sm_generation == null)
                {
                    Compare = 1;
                    return false;
                }
                else if (y.sm_generation == null)
                {
                    Compare = -1;
                    return false;
                }
                else
                {
                    Compare = this.sm_generation.sm_order.CompareTo(y.sm_generation.sm_order);
                    
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same generation order as CompareTo, but ties inside a generation are broken: FirstPerson
        /// first, then partners with the man left, then siblings by birth date, then by the x
        /// position of parent1, then people with parents before those without.
        /// </summary>
        public int CompareOnGeneration(SM_FamilyTreePersonViewModel y, SM_FamilyTreePersonViewModel FirstPerson)
        {

            int Compare;
            if (CompareBase(y, out Compare))
            {
                if (Compare != 0)
                    return Compare;
               
                /* es sind verheiratet */
                if (FirstPerson != null)
                {
                    if (this == FirstPerson)
                    {
                        return -1;
                    }
                    else if (y == FirstPerson)
                    {
                        return 1;
                    }
                }
                // Looks for a partner link: a parent relation of y that shares the other end of
                // one of this person's parent relations but is a different relation.
                if (this.sm_parentRelations != null && y.sm_parentRelations != null)
                {
                    SM_FamilyTreeRelationViewModel Partnerbeziehung = null;
                    foreach (SM_FamilyTreeRelationViewModel myRelations in this.sm_parentRelations)
                    {
                        if (myRelations.sm_end == this)
                            Partnerbeziehung = y.sm_parentRelations.Find(delegate(SM_FamilyTreeRelationViewModel match) { return (match.sm_end == myRelations.sm_start || match.sm_start == myRelations.sm_start) && match.sm_relation != myRelations.sm_relation; });
                        else if (myRelations.sm_start == this)
                            Partnerbeziehung = y.sm_parentRelations.Find(delegate(SM_FamilyTreeRelationViewModel match) { return (match.sm_end == myRelations.sm_end || match.sm_start == myRelations.sm_end) && match.sm_relation != myRelations.sm_relation; });
                        if (Partnerbeziehung != null) { break; }
                    }

                    // Partners of different gender: the man comes first.
                    if (Partnerbeziehung != null && this.sm_person.sm_gender != y.sm_person.sm_gender)
                    {
                        if (this.sm_person.sm_gender == "m")
                            return -1;
                        else
                            return 1;
                    }
                }
                /* Personen haben die selben Eltern */
                if (this.sm_parent1 != null && y.sm_parent1 != null)
                {
                    if (this.sm_parentHash == y.sm_parentHash)
                    {
                        /* mehrere Personen haben die selben Namen und oder Eltern */
                        return this.sm_person.sm_birthdate.CompareTo(y.sm_person.sm_birthdate);
                    }
                    else
                    {
                        /* jemand hat hat den Eltern verloren */
                        /* derjenige mit der kleineren Location kommt zuerst*/
                        return this.sm_parent1.sm_locationX.CompareTo(y.sm_parent1.sm_locationX);
                    }
                }
                else if (this.sm_parent1 != null && y.sm_parent1 == null)
                {
                    /* es scheint jemand keine Eltern zu haben, (z.B. wenn man die Daten richtig im Genogramm einbinden möchte, wenn vorher an verschiedenen Bereichen des SocialMaps herumgedrehlt worden ist */
                    return -1;
                }
                else if (this.sm_parent1 == null && y.sm_parent1 != null)
                {
                    /* es scheint jemand keine Eltern zu haben */
                    return 1;
                }
                else if (this.sm_person.sm_gender != y.sm_person.sm_gender)
                {
                    // Without parents or partner link the woman comes first, the reverse of the
                    // partner rule above.
                    if (this.sm_person.sm_gender == "m")
                        return 1;
                    else
                        return -1;
                }
                /* können egal sein */
                else
                {
                    return 0;
                }

            }
            return Compare;
        }

        /// <summary>
        /// Orders only by generation; persons of the same generation compare as 0.
        /// </summary>
        public int CompareTo(SM_FamilyTreePersonViewModel y)
        {
            int Compare;
            CompareBase(y, out Compare);
            return Compare;

        }


        public int CompareTo(object obj)
        {
            return CompareTo(obj as SM_FamilyTreePersonViewModel);
        }


    }
}
