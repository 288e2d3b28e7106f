/*
 * Holds an addiction group whose display text and tooltip are looked up lazily by sm_name in
 * LANGUAGE_NAMESPACE. The constructor loads the group language file, and the first read of either
 * property fills both fields. ToString returns the text.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// An addiction group (e.g. substances), the root of the addiction types and helps a property
    /// window field shows.
    /// </summary>
    public class SM_AddictionGroupModel : SM_ModelBase
    {
        private string _sm_toolTipText;
        private string _sm_text;

        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.groups";

        public SM_AddictionGroupModel()
        {
            Language.LoadFile("SocialMap.AddictionAnamnesis.AddictionGroups.lang.xml", false);
        }

        /// <summary>
        /// One lookup fills both cached fields, so reading the text also caches the tooltip.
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
                // Caching relies on null: if the entry yields a null value, each read looks it up
                // again.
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

        public override string ToString()
        {
            return sm_text;
        }
    }
}
