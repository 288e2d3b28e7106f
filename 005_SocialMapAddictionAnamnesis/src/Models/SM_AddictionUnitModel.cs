namespace SocialMap.AddictionAnamnesis.Models {

    using Core.Models;
    using CALDARIX.Helpers;

    /// <summary>
    /// This class for the substance units. Inside of this class there are methods and propertys 
    /// to get the right steel and set the database valuse of the units. 
    /// Every substance can have a different unit. Here begins a new pattern to produce better software.
    /// </summary>
    public class SM_AddictionUnitModel : SM_ModelBase {
        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.units";
        private bool _sm_hasComma = false;
        private string _sm_toolTipText = null;
        private string _sm_text = null;


        /// <summary>
        /// Der Konstruktor der Klasse - verschiedene Daten initialisieren.
        /// </summary>
		public SM_AddictionUnitModel() {
            // Konstruktor
            Language.LoadFile("SocialMap.AddictionAnamnesis.AddictionUnits.lang.xml", false);
        }


        #region class methods...
        /// <summary>
        /// sm_translate
        /// </summary>
        private void sm_translate() {
            // Looked up by sm_name in the units namespace; the lang file loaded in the constructor
            // has to contain that entry.
            LanguageEntry entry = Language.GetLanguageEntry(sm_name, LANGUAGE_NAMESPACE);
            _sm_toolTipText = entry.toolTip;
            _sm_text = entry.text;
            entry = null;
        }
        #endregion


        #region properties
        #region sm_hasComma
        public bool sm_hasComma {
            get {
                return _sm_hasComma;
            }
            set {
                _sm_hasComma = value;
            }
        }
        #endregion
        #region sm_toolTpText
        /// <summary>
        /// Liefert den ToolTipText
        /// </summary>
        public string sm_toolTipTex {
            get {
                // The lookup runs again for as long as the entry stays null, so a missing
                // translation is searched on every read.
                if (_sm_toolTipText == null) {
                    sm_translate();
                }
                return _sm_toolTipText;
            }
        }
        #endregion
        #region sm_text
        /// <summary>
        /// Liefert den Text
        /// </summary>
        public string sm_text {
            get {
                if (_sm_text == null) {
                    sm_translate();
                }
                return _sm_text;
            }
        }
        #endregion
        #endregion
    }
}
