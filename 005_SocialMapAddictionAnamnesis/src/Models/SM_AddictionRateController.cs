using CALDARIX.Helpers;
using SocialMap.Core.Models;
using CALDARIX;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// Represents a single addictionrate
    /// </summary>
    public class SM_AddictionRateController : SM_ModelBase
    {
        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.rates";

        /// <summary>
        /// Creates a new instance of SM_AddictionRateController
        /// </summary>
        public SM_AddictionRateController()
        {
            // The rate language file is loaded by every new instance.
            Language.LoadFile("SocialMap.AddictionAnamnesis.AddictionRates.lang.xml", false);
        }

        private string _sm_toolTipText;
        private string _sm_text;

        /// <summary>
        /// translates this controller
        /// </summary>
        private void sm_translate()
        {
            // Tooltip and text are filled together from the language entry for sm_name.
            var langauge = Language.GetLanguageEntry(sm_name, LANGUAGE_NAMESPACE);

            _sm_toolTipText = langauge.toolTip;
            _sm_text = langauge.text;

            langauge = null;
        }

        /// <summary>
        /// Access to property sm_toolTipTex
        /// </summary>
        public string sm_toolTipTex
        {
            get
            {
                // A null field triggers translation; a language entry whose text is null is looked
                // up again on each read.
                if (_sm_toolTipText == null)
                    sm_translate();

                return _sm_toolTipText;
            }
        }

        /// <summary>
        /// Access to property sm_text
        /// </summary>
        public string sm_text
        {
            get
            {
                if (_sm_text == null)
                    sm_translate();

                return _sm_text;
            }
        }

        /// <summary>
        /// Overrides the basic ToString method
        /// </summary>
        public override string ToString()
        {
            // Returns the translated text, so list controls show the rate's display name.
            return sm_text;
        }
    }
}
