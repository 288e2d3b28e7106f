/*
 * Holds one consumption pattern tied to an SM_AddictionModel: days without consumption, and an
 * amount over a number of days for medium and for maximum consumption, all nullable. Unit and
 * addiction type are read through the linked addiction and are null without one. The three text
 * properties turn these numbers into display strings that end in a shared, lazily loaded
 * translation of the word for days. They return an empty string when nothing meaningful is set.
 */
using System.Collections.Generic;
using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// Represents a consumer behavior model
    /// </summary>
    public class SM_ConsumerBehaviorModel : SM_ModelBase
    {
        #region Members

        
        /// <summary>
        /// May be null. The unit and type lookups then return null, and the texts leave out the
        /// unit.
        /// </summary>
        private SM_AddictionModel _sm_addiction;

        private int? _sm_dayWithOutConsume;
        private int? _sm_daysWithMiddleConsume;
        /// <summary>
        /// Static cache shared by all instances and filled on the first read of LANGUAGE_DAY.
        /// </summary>
        private static string _LANGUAGE_DAY;
        private double? _sm_amountWithMiddleConsume;
        private int? _sm_daysWithMaxConsume;
        private double? _sm_amountWithMaxConsume;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new instance of SM_ConsumerBehaviorModel
        /// </summary>
        public SM_ConsumerBehaviorModel(SM_AddictionModel addiction)
        {
            // The addiction is kept by reference, so later changes to its unit or type show up in
            // the texts.
            _sm_addiction = addiction;
        }

        /// <summary>
        /// Creates a new instance of SM_ConsumerBehaviorModel
        /// </summary>
        public SM_ConsumerBehaviorModel() : this(null) { }

        #endregion

        #region Properties



        /// <summary>
        /// Access to property sm_addiction
        /// </summary>
        public SM_AddictionModel sm_addiction
        {
            get { return _sm_addiction; }
            set { _sm_addiction = value; }
        }

        /// <summary>
        /// Access to property sm_amountUnit
        /// </summary>
        public SM_AddictionUnitModel sm_amountUnit
        {
            get
            {
                if (_sm_addiction != null)
                    return _sm_addiction.sm_addictionUnit;

                return null;
            }
        }

        /// <summary>
        /// Access to property sm_addictionType
        /// </summary>
        public SM_ControllerAddictionType sm_addictionType
        {
            get 
            {
                if (_sm_addiction != null)
                    return _sm_addiction.sm_addictionType;

                return null;
            }
        }
 
        /// <summary>
        /// Access to property sm_daysWithOutConsume
        /// </summary>
        public int? sm_daysWithOutConsume
        {
            get { return _sm_dayWithOutConsume; }
            set { _sm_dayWithOutConsume = value; }
        }

         
        /// <summary>
        /// Access to property sm_daysWithMiddleConsume
        /// </summary>
        public int? sm_daysWithMiddleConsume
        {
            get { return _sm_daysWithMiddleConsume; }
            set { _sm_daysWithMiddleConsume = value; }
        }

        /// <summary>
        /// Returns the language text for the word "day" (Tag)
        /// </summary>
        public static string LANGUAGE_DAY
        {
            get 
            {
                // The language file is loaded and the text fetched only while the cache is null;
                // if GetText returns null, this repeats on every read.
                if (_LANGUAGE_DAY == null)
                {
                    CALDARIX.Helpers.Language.LoadFile("SocialMap.Main.lang.xml", false);
                    _LANGUAGE_DAY = CALDARIX.Helpers.Language.GetText("words.days");
                }

                return _LANGUAGE_DAY;
            }
        }

        /// <summary>
        /// Access to sm_middleConsumeText
        /// </summary>
        public string sm_middleConsumeText
        {
            get
            {
                string summiddleComsumeText = string.Empty;

                // With neither an amount nor a day count set, the text is empty.
                if (!_sm_amountWithMiddleConsume.HasValue && !_sm_daysWithMiddleConsume.HasValue)
                    return summiddleComsumeText;

                // Missing values count as 0 here, so an amount of 0 with the days unset also gives
                // an empty text.
                if (_sm_amountWithMiddleConsume.GetValueOrDefault() == 0 && _sm_daysWithMiddleConsume.GetValueOrDefault() == 0)
                    return summiddleComsumeText;



                // For example, amount 2.5, unit text "g" and 7 days give "2.5 g / 7" followed by
                // the day word. A missing side prints "?", and without a unit the amount is
                // followed by two spaces. The amount uses the current culture's number format.
                summiddleComsumeText =
                    string.Format("{0} {1} / {2} {3}", 
                    _sm_amountWithMiddleConsume.HasValue ? _sm_amountWithMiddleConsume.Value.ToString() : "?",
                    sm_hasUnit ? _sm_addiction.sm_addictionUnit.sm_text : string.Empty, 
                    _sm_daysWithMiddleConsume.HasValue? _sm_daysWithMiddleConsume.Value.ToString() : "?", 
                    LANGUAGE_DAY);

                return summiddleComsumeText;
            }
        }

        /// <summary>
        /// Access:sm_withoutConsumeText
        /// </summary>
        public string sm_withoutConsumeText
        {
            get
            {
                // A value of 0 or an unset value gives an empty text; 5 gives "5" followed by the
                // day word.
                if (_sm_dayWithOutConsume.HasValue && _sm_dayWithOutConsume.Value != 0)
                    return string.Format("{0} {1}", _sm_dayWithOutConsume.Value, LANGUAGE_DAY);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Access to sm_maxConsumeText
        /// </summary>
        public string sm_maxConsumeText
        {
            get
            {
                string sm_maxConsumeText = string.Empty;

                // The same empty-text rules as for medium consumption apply: both values unset, or
                // both 0 once missing values count as 0.
                if (!_sm_amountWithMaxConsume.HasValue && !_sm_daysWithMaxConsume.HasValue)
                    return sm_maxConsumeText;

                if (_sm_amountWithMaxConsume.GetValueOrDefault() == 0 && _sm_daysWithMaxConsume.GetValueOrDefault() == 0)
                    return sm_maxConsumeText;


                // Built in the same pattern as sm_middleConsumeText. For example, amount 4 with
                // the days unset gives "4 <unit> / ?" followed by the day word.
                sm_maxConsumeText = string.Format("{0} {1} / {2} {3}", _sm_amountWithMaxConsume.HasValue ? _sm_amountWithMaxConsume.Value.ToString() : "?",
                    sm_hasUnit? _sm_addiction.sm_addictionUnit.sm_text : string.Empty,  _sm_daysWithMaxConsume.HasValue ? _sm_daysWithMaxConsume.Value.ToString() : "?" , LANGUAGE_DAY);

                return sm_maxConsumeText;               
            }
        }

        /// <summary>
        /// Returns true, if the behavior has unit information
        /// </summary>
        public bool sm_hasUnit
        {
            get
            {
                // True only when the linked addiction has both a type and a unit. The text
                // properties read sm_addictionUnit.sm_text only after this check passes.
                return _sm_addiction != null && _sm_addiction.sm_addictionType != null
                    && _sm_addiction.sm_addictionUnit != null;
            }
        }

        /// <summary>
        /// Access to property sm_amountWithMiddleConsume
        /// </summary>
        public double? sm_amountWithMiddleConsume
        {
            get { return _sm_amountWithMiddleConsume; }
            set { _sm_amountWithMiddleConsume = value; }
        }

        /// <summary>
        /// Access to property sm_daysWithMaxConsume
        /// </summary>
        public int? sm_daysWithMaxConsume
        {
            get { return _sm_daysWithMaxConsume; }
            set { _sm_daysWithMaxConsume = value; }
        }

        /// <summary>
        /// Access to property sm_amountWithMaxConsume
        /// </summary>
        public double? sm_amountWithMaxConsume
        {
            get { return _sm_amountWithMaxConsume; }
            set { _sm_amountWithMaxConsume = value; }
        }

        #endregion

    }
}
