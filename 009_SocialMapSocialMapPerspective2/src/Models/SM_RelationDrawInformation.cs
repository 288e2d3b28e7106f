using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.Core.Interfaces;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Egyegy relációvonal építéséhez szükséges tulajdonságok csomagja
    /// </summary>
    public class SM_RelationDrawInformation : IGenogram
    {
        /// <summary>
        /// Kiválasztott Viewstyle érték
        /// </summary>
        private SM_ViewStyles _sm_viewStyles = SM_ViewStyles.EcoMap;
        /// <summary>
        /// Az eredeti relációvonal megépítésének engedélyezése
        /// </summary>
        private bool _sm_createOriginalRelationLine;
        /// <summary>
        /// Rejtet relációvonal aktívvá tételének engedélyezése
        /// </summary>
        private bool _sm_activedHiddenRelationLine;
        /// <summary>
        /// Aktiválási relációvonal vezérlő referencia
        /// </summary>
        private SM_RelationLine _sm_relationLineForActivation;
        /// <summary>
        /// Eredeti relációvonal vezérlő referencia
        /// </summary>
        private SM_RelationLine _sm_originalRelationLine;
        /// <summary>
        /// Relációvonalduplikátumok vezérlő referenciái
        /// </summary>
        private List<SM_RelationLine> _sm_relationDuplicates;
        /// <summary>
        /// Aktuális tabpage-en lévő relációvonalduplikátum vezérlő referencia
        /// </summary>
        private SM_RelationLine _sm_relationDuplicateOnThisTabpage;
        /// <summary>
        /// Kirajzolható-e a relációvonal
        /// </summary>
        private bool _sm_drawable;

        /// <summary>
        /// Eredeti relációvonal létrehozásának pillanatnyi engedélyezése
        /// </summary>
        public bool sm_createOriginalRelationLine
        {
            // These flags and references are plain storage: setting one never updates or checks
            // the others, so callers must keep them consistent.
            get
            {
                return _sm_createOriginalRelationLine;
            }
            set
            {
                _sm_createOriginalRelationLine = value;
            }
        }

        /// <summary>
        /// Rejtet relációvonal aktívvá tételének pillanatnyi engedélyezése
        /// </summary>
        public bool sm_activedHiddenRelationLine
        {
            get
            {
                return _sm_activedHiddenRelationLine;
            }
            set
            {
                _sm_activedHiddenRelationLine = value;
            }
        }

        /// <summary>
        /// Kiválasztott Viewstyle érték
        /// </summary>
        public SM_ViewStyles sm_viewStyle
        {
            // Unless a caller assigns another style, a new instance reports sm_point_and_dashed_1.
            get
            {
                return _sm_viewStyles;
            }
            set
            {
                _sm_viewStyles = value;
            }
        }

        /// <summary>
        /// Aktiválási relációvonal vezérlő referencia
        /// </summary>
        public SM_RelationLine sm_relationLineForActivation
        {
            // May be null, since nothing here sets it; readers must check before using the line.
            get
            {
                return _sm_relationLineForActivation;
            }
            set
            {
                _sm_relationLineForActivation = value;
            }
        }

        /// <summary>
        /// Eredeti relációvonal vezérlő referencia
        /// </summary>
        public SM_RelationLine sm_originalRelationLine
        {
            // May be null, since nothing here sets it; readers must check before using the line.
            get
            {
                return _sm_originalRelationLine;
            }
            set
            {
                _sm_originalRelationLine = value;
            }
        }

        /// <summary>
        /// Relációvonalduplikátumok vezérlő referenciái
        /// </summary>
        public List<SM_RelationLine> sm_relationDuplicates
        {
            // Starts as null: no list is created here, so callers must assign one or check for
            // null before adding or enumerating.
            get
            {
                return _sm_relationDuplicates;
            }
            // Stores the caller's list reference as is, so later changes to that list through
            // either reference are seen by both.
            set
            {
                _sm_relationDuplicates = value;
            }
        }

        /// <summary>
        /// Aktuális tabpage-en lévő relációvonalduplikátum vezérlő referencia
        /// </summary>
        public SM_RelationLine sm_relationDuplicateOnThisTabpage
        {
            // Kept apart from sm_relationDuplicates; the setter does not add this line to that
            // list or check that it is in it.
            get
            {
                return _sm_relationDuplicateOnThisTabpage;
            }
            set
            {
                _sm_relationDuplicateOnThisTabpage = value;
            }
        }

        /// <summary>
        /// Kirajzolható-e a relációvonal
        /// </summary>
        public bool sm_drawable
        {
            // Defaults to false, so a new instance reports the line as not drawable until a caller
            // sets this to true.
            get
            {
                return _sm_drawable;
            }
            set
            {
                _sm_drawable = value;
            }
        }
    }
}
