using CALDARIX.Helpers;
using SocialMap.Core.Models;

namespace SocialMap.AddictionAnamnesis.Models
{
    /// <summary>
    /// A single addiction (substance) of an addiction type, with its unit and the consumption data it
    /// records (days without, average and maximum consumption).
    /// </summary>
    public class SM_AddictionModel : SM_ModelBase
    {
        private string _sm_toolTipText;
        private string _sm_text;
        private bool _sm_hasAvgData = false;
        private bool _sm_hasMaxData = false;
        private bool _sm_hasWithoutData = false;
        private SM_AddictionUnitModel _sm_addictionUnit;
        private SM_ControllerAddictionType _sm_addictionType;

        public const string LANGUAGE_NAMESPACE = "socialmap.addictionanamnesis.addictions";

        /// <summary>
        /// Creates a new instance of SM_AddictionModel
        /// </summary>
        public SM_AddictionModel(SM_ControllerAddictionType addictionType)
        {
            Language.LoadFile("SocialMap.AddictionAnamnesis.Addictions.lang.xml", false);
            _sm_addictionType = addictionType;
        }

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
        /// The addiction records an average consumption (days and amount)
        /// </summary>
        public bool sm_hasAvgData
        {
            get { return _sm_hasAvgData; }
            set { _sm_hasAvgData = value; }
        }

        /// <summary>
        /// The addiction records a maximum consumption (days and amount)
        /// </summary>
        public bool sm_hasMaxData
        {
            get { return _sm_hasMaxData; }
            set { _sm_hasMaxData = value; }
        }

        /// <summary>
        /// The addiction records the days without consumption
        /// </summary>
        public bool sm_hasWithoutData
        {
            get { return _sm_hasWithoutData; }
            set { _sm_hasWithoutData = value; }
        }

        public SM_AddictionUnitModel sm_addictionUnit
        {
            get { return _sm_addictionUnit; }
            set { _sm_addictionUnit = value; }
        }

        public SM_ControllerAddictionType sm_addictionType
        {
            get { return _sm_addictionType; }
        }

        public override string ToString()
        {
            return sm_text;
        }
    }
}
