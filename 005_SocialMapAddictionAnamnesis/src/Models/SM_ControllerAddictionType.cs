/*
 * Represents one addiction type within an addiction group and holds the list of addictions filed
 * under it. Its text and tooltip are translated lazily by sm_name from the namespace
 * "socialmap.addictionanamnesis.types", and both are filled on the first read of either.
 */
using System.Collections.Generic;
using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    public class SM_ControllerAddictionType : SM_ModelBase
    {
        private string _sm_toolTipText;
        private string _sm_text;
        /// <summary>
        /// Created empty in the constructor and never replaced, so it is never null.
        /// </summary>
        private List<SM_AddictionModel> _sm_addictions;

        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.types";
        private SM_AddictionGroupModel _sm_addictionGroup;

        /// <summary>
        /// Each construction loads the addiction-type language file before storing the group and
        /// creating the empty addiction list.
        /// </summary>
        public SM_ControllerAddictionType(SM_AddictionGroupModel addictionGroup)
        {
            Language.LoadFile("SocialMap.AddictionAnamnesis.AddictionTypes.lang.xml", false);
            _sm_addictionGroup = addictionGroup;
            _sm_addictions = new List<SM_AddictionModel>();
        }

        /// <summary>
        /// One lookup sets both cached strings. A null text or tooltip from the entry means the
        /// lookup is repeated on each read of that property.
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
        /// Returns the live list itself, so callers add or remove addictions directly on this
        /// instance.
        /// </summary>
        public List<SM_AddictionModel> sm_addictions
        {
            get
            {
                return _sm_addictions;
            }
        }

        public SM_AddictionGroupModel sm_addictionGroup
        {
            get { return _sm_addictionGroup; }
        }

        /// <summary>
        /// Returns the translated text for display.
        /// </summary>
        public override string ToString()
        {
            return sm_text;
        }
    }
}
