using CALDARIX.Helpers;
using SocialMap.Core.Models;
using SocialMap.Core.Controls.Window;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// The model of an result of an indicator draft
    /// </summary>
    public class SM_IndicatorResultModel : SM_ModelBase
    {
        #region private Fields
        /// <summary>
        /// The definition is fixed at construction; the track data result and element can be
        /// replaced later.
        /// </summary>
        private SM_IndicatorDefinitionModel _sm_indicatorDefinition;
        private SM_TrackDataResultModel _sm_trackDataResult;
        private SM_SocialMapElementDraft _sm_element;
        #endregion

        #region constructor
        /// <summary>
        /// Konstruktor of SM_IndicatorResultModel
        /// </summary>
        /// <param name="def">the definition of the indicator</param>
        public SM_IndicatorResultModel(SM_IndicatorDefinitionModel def)
        { 
            // def must not be null: its sm_order is read at once, and the group and property
            // window getters read it later too.
            _sm_indicatorDefinition = def;
            // The result takes the definition's order once; later changes to the definition's
            // order are not picked up.
            _sm_order = def.sm_order;
        }
        #endregion

        #region public Properties
        /// <summary>
        /// the SM_IndicatorDefinitionModel
        /// </summary>
        public SM_IndicatorDefinitionModel sm_indicatorDefinition
        {
            get
            {
                return _sm_indicatorDefinition;
            }
        }

        /// <summary>
        /// the SM_IndicatorGroupDefinition of _sm_indicatorDefinition
        /// </summary>
        public SM_IndicatorGroupDefinition sm_indicatorGroupDefinition
        {
            get
            {
                // Reads through to the definition each time, so this shows the definition's
                // current group.
                return _sm_indicatorDefinition.sm_indicatorGroupDefinition;
            }
        }

        /// <summary>
        /// the SM_PropertyWindowData of _sm_indicatorDefinition
        /// </summary>
        public SM_PropertyWindowModel sm_propertyWindowData
        {
            get
            {
                // Reads through to the definition each time, so this shows the definition's
                // current property window data.
                return _sm_indicatorDefinition.sm_propertyWindowData;
            }
        }

        /// <summary>
        /// the SM_TrackDataResult of the indicator
        /// </summary>
        public SM_TrackDataResultModel sm_trackDataResult
        {
            get
            {
                // Stays null until set; nothing in this class fills it.
                return _sm_trackDataResult;
            }
            set
            {
                _sm_trackDataResult = value;
            }
        }

        /// <summary>
        /// the Element on that the indicator is drawn
        /// </summary>
        public SM_SocialMapElementDraft sm_element
        {
            get
            {
                // Stays null until set; a result only knows its element once one is assigned.
                return _sm_element;
            }
            set
            {
                _sm_element = value;
            }
        }
        #endregion
    }
}
