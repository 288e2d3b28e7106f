/*
 * Holds one consumption-history entry for a substance: the addiction model, its rate, the age at
 * which use began, an amount, and flags for abstinence symptoms and loss of control. The addiction
 * model supplies the type and unit that sm_amountAsText uses to print the amount with or without
 * decimals. sm_ageAsText joins the age with a label loaded lazily from a language file, and
 * sm_ComputeYear turns the age into a calendar year using a birthday.
 */
namespace SocialMap.AddictionAnamnesis.Models {
    using Core.Models;
    using CALDARIX.Functions;
    using CALDARIX.Helpers;
    using CALDARIX.Models;

    /// <summary>
    /// Mit dieser klasse werden die daten für einen Suchtanamnese gesetzt.
    /// </summary>
    public class SM_ControllerConsumerBehaviorHistory : SM_ModelBase {

        #region class members...
        /// <summary>
        /// Cached age label; it stays null until AGE_TEXT is first read.
        /// </summary>
        private string _AGE_TEXT = null;
        private SM_AddictionModel _sm_addiction = null;
        private SM_AddictionRateController _sm_addictionRate = null;
        /// <summary>
        /// An sbyte holds -128 to 127; sm_ComputeYear treats 0 or below as having no age.
        /// </summary>
        private sbyte _sm_age = 0;
        private double _sm_amount = 0;
        private bool _sm_abstinenceSymptoms = false;
        private bool _sm_reduceControl = false;
        #endregion


        /// <summary>
        /// Der Konstruktor der Klasse - verschiedene Daten initialisieren.
        /// </summary>
		public SM_ControllerConsumerBehaviorHistory(SM_AddictionModel addiction, SM_AddictionRateController addictionRate) {
            // Both arguments may be null; the parameterless constructor passes null for each.
            _sm_addiction = addiction;
            _sm_addictionRate = addictionRate;
        }


        /// <summary>
        /// Der Konstruktor der Klasse - verschiedene Daten initialisieren.
        /// </summary>
		public SM_ControllerConsumerBehaviorHistory() : this(null, null) {
            // konstruktor
        }


        #region properties
        #region AGE_TEXT
        public string AGE_TEXT {
            get {
                if (_AGE_TEXT == null) {
                    // The language file is loaded only while no text is cached; if GetText gives
                    // null, the next read loads the file and asks again.
                    Language.LoadFile("SocialMap.AddictionAnamnesis.ConsumerBehaviorHistory.lang.xml", false);
                    _AGE_TEXT = Language.GetText("socialmap.consumerbehaviorhistory.age");
                }
                return _AGE_TEXT;
            }
        }
        #endregion


        #region sm_addiction
        public SM_AddictionModel sm_addiction {
            get {
                return _sm_addiction;
            }
            set {
                _sm_addiction = value;
            }
        }
        #endregion
        #region sm_addictionType
        /// <summary>
        /// Liefert AddictionHelp zurück
        /// </summary>
        public SM_ControllerAddictionType sm_addictionType {
            get {
                // Gives null while no addiction is set, and sm_amountAsText then returns an empty
                // string.
                if (_sm_addiction != null) {
                    return _sm_addiction.sm_addictionType;
                }
                return null;
            }
        }
        #endregion
        #region sm_addictionRate
        public SM_AddictionRateController sm_addictionRate {
            get {
                return _sm_addictionRate;
            }
            set {
                _sm_addictionRate = value;
            }
        }
        #endregion
        #region sm_age
        /// <summary>
        /// Alter
        /// </summary>
        public sbyte sm_age {
            get {
                return _sm_age;
            }
            set {
                _sm_age = value;
            }
        }
        #endregion
        #region sm_amount
        /// <summary>
        /// Menge
        /// </summary>
        public double sm_amount {
            get {
                return this._sm_amount;
            }
            set {
                _sm_amount = value;
            }
        }
        #endregion        
        #region sm_abstinenceSymptoms
        /// <summary>
        /// Entzugssymptome
        /// </summary>
        public bool sm_abstinenceSymptoms {
            get {
                return _sm_abstinenceSymptoms;
            }
            set {
                _sm_abstinenceSymptoms = value;
            }
        }
        #endregion
        #region sm_reduceControl
        /// <summary>
        /// Kontrollverlust
        /// </summary>
        public bool sm_reduceControl {
            get {
                return _sm_reduceControl;
            }
            set {
                _sm_reduceControl = value;
            }
        }
        #endregion
        #region sm_amountAsText
        /// <summary>
        /// Liefert amount als Text zurück
        /// </summary>
        public string sm_amountAsText {
            get {
                // Gives an empty string when the amount is 0 or below or there is no addiction
                // type. Casting to int drops the fraction, so 2.5 becomes "2.50" plus the unit,
                // while 3.0 becomes "3" plus the unit.
                if ((sm_amount > 0) && (sm_addictionType != null)) {
                    if ((int) sm_amount != sm_amount) {
                        // sm_addiction cannot be null here, because a non-null sm_addictionType is
                        // read from it.
                        if (sm_addiction.sm_addictionUnit != null) {
                            return string.Format("{0} {1}", sm_amount.ToString("#0.00"), sm_addiction.sm_addictionUnit.sm_text);
                        }
                        else {
                            return sm_amount.ToString("#0.00");
                        }
                    }
                    else if (sm_addiction.sm_addictionUnit != null) {
                        // The "#" format prints a whole amount with no decimals, for example 3 as
                        // "3".
                        return string.Format("{0} {1}", sm_amount.ToString("#"), sm_addiction.sm_addictionUnit.sm_text);
                    }
                    return sm_amount.ToString("#");
                }
                return string.Empty;
            }
        }
        #endregion
        #region sm_ageAsText
        /// <summary>
        /// Liefert age als Text zurück
        /// </summary>
        public string sm_ageAsText {
            get {
                // An age of 16 gives "16" followed by a space and the translated label; reading
                // AGE_TEXT here triggers the lazy load.
                return string.Format("{0} {1}", sm_age, AGE_TEXT);
            }
        }
        #endregion
        #endregion


        #region class methods...
        #region sm_ComputeYear
        /// <summary>
        /// sm_ComputeYear
        /// </summary>
        /// <param name="birthday"></param>
        /// <returns></returns>
        public int sm_ComputeYear(DateCALDARIX birthday) {
            // Gives the year the use began by adding the age to the birth year, e.g. 1980 +
            // 16 = 1996; returns 0 when there is no birthday or the age is 0 or below.
            if ((birthday != null) && (sm_age > 0)) {
                return (birthday.year + sm_age);
            }
            return 0;
        }
        #endregion
        #endregion
    }
}
