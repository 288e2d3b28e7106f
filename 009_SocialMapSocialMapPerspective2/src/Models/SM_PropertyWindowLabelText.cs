/*
 * Holds the language key, vertical position and optional attached control name for one property
 * window label.
 */
using System;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_PropertyWindowLabelText
    {
        #region Instace Variables
        private String _sm_languageKey;
        private Int32 _sm_topLocation;
        private String _sm_attachedControlName;
        #endregion

        #region Constructors
        public SM_PropertyWindowLabelText(String langKey, Int32 topLocation, String attachedControlName)
        {
            // Values are assigned through the properties, which store them unchanged.
            sm_languageKey = langKey;
            sm_topLocation = topLocation;
            sm_attachedControlName = attachedControlName;
        }

        /// <summary>
        /// This overload leaves sm_attachedControlName null.
        /// </summary>
        public SM_PropertyWindowLabelText(String langKey, Int32 topLocation)
            : this(langKey, topLocation, null)
        { }

        #endregion


        #region Properties
        public String sm_languageKey
        {
            get { return _sm_languageKey; }
            set { _sm_languageKey = value; }
        }

        public Int32 sm_topLocation
        {
            get { return _sm_topLocation; }
            set { _sm_topLocation = value; }
        }

        public String sm_attachedControlName
        {
            get { return _sm_attachedControlName; }
            set { _sm_attachedControlName = value; }
        }
        #endregion
    }
}
