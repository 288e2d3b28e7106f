/*
 * Represents one help entry that belongs to an addiction group. Its display text and tooltip are
 * looked up lazily by sm_name in the language namespace "socialmap.addictionanamnesis.helps". The
 * first read of either property fills both from one language entry.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    public class SM_AddictionHelpModel : SM_ModelBase
    {
        private string _sm_toolTipText;
        private string _sm_text;

        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.helps";

        private SM_AddictionGroupModel _sm_addictionGroup;

        /// <summary>
        /// Each construction calls Language.LoadFile for the help language file before storing the
        /// group.
        /// </summary>
        public SM_AddictionHelpModel(SM_AddictionGroupModel addictionGroup)
        {
            Language.LoadFile("SocialMap.AddictionAnamnesis.AddictionHelps.lang.xml", false);
            _sm_addictionGroup = addictionGroup;
        }

        /// <summary>
        /// Fills both cached strings from one lookup. If the entry's tooltip or text is null, that
        /// property repeats the lookup on every read.
        /// </summary>
        private void sm_translate()
        {
            var buffer = Language.GetLanguageEntry(sm_name, LANGUAGE_NAMESPACE);
            _sm_toolTipText = buffer.toolTip;
            _sm_text = buffer.text;
        }

        public string sm_toolTipTex
        {
            get
            {
                if (_sm_toolTipText == null)
                {
                    sm_translate();
                }
                return _sm_toolTipText;
            }
        }

        public string sm_text
        {
            get
            {
                if (_sm_text == null)
                {
                    sm_translate();
                }
                return _sm_text;
            }
        }

        /// <summary>
        /// Shows the translated text, so lists that display the model get the localized name.
        /// </summary>
        public override string ToString()
        {
            return sm_text;
        }

        public SM_AddictionGroupModel sm_addictionGroup
        {
            get
            {
                return _sm_addictionGroup;
            }
        }
    }
}
