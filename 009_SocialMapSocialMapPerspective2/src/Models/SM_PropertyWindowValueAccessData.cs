/*
 * Bundles one property-window value with the model that controls how it is displayed and with the
 * current user's access rights. The value-related properties forward to a wrapped
 * SM_PropertyWindowValueData and fall back to null, false or a no-op when none is set.
 */
namespace SocialMap.SocialMapPerspective2.Models
{
    using System.Data;
    using SocialMap.Core.Models;

    public class SM_PropertyWindowValueAccessData
    {
        #region Felder

        private SM_AccessRightViewModel _sm_accessRights;
        private SM_PropertyWindowModel _sm_propertyWindowData;
        private SM_PropertyWindowValueData _sm_valueData;

        #endregion

        #region Konstruktors

        /// <summary>
        /// Builds the wrapped value data from an explicit value and optional icon and third-party
        /// flags. The same display model is passed to it and also kept here.
        /// </summary>
        public SM_PropertyWindowValueAccessData(SM_PropertyWindowModel propertyWindowData, object value, bool? showIcon, bool? markAsThirdParty, SM_AccessRightViewModel accessRights)
        {
            _sm_valueData = new SM_PropertyWindowValueData(propertyWindowData, value, showIcon, markAsThirdParty);
            sm_propertyWindowData = propertyWindowData;
            _sm_accessRights = accessRights;
        }

        /// <summary>
        /// Builds the wrapped value data from a table row instead of a single value.
        /// </summary>
        public SM_PropertyWindowValueAccessData(SM_PropertyWindowModel propertyWindowData, DataRow zeile, SM_AccessRightViewModel accessRights)
        {
            _sm_valueData = new SM_PropertyWindowValueData(propertyWindowData, zeile);
            sm_propertyWindowData = propertyWindowData;
            _sm_accessRights = accessRights;
        }

        /// <summary>
        /// This constructor leaves the value data and access rights null. Until sm_valueData is
        /// assigned, sm_value reads null, writes to it are dropped, sm_showIcon is null and
        /// sm_containsValue is false.
        /// </summary>
        public SM_PropertyWindowValueAccessData(SM_PropertyWindowModel propertyWindowData)
        {
            sm_propertyWindowData = propertyWindowData;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// gebe die Zugriffsrechte des laufenden Users wieder 
        /// </summary>
        public SM_AccessRightViewModel sm_accessRights
        {
            get { return _sm_accessRights; }
            set { _sm_accessRights = value; }
        }

        /// <summary>
        /// This is null when no value data exists, so callers cannot tell "no data" from a null
        /// flag inside the data.
        /// </summary>
        public bool? sm_showIcon
        {
            get
            {
                if (sm_valueData != null)
                {
                    return sm_valueData.sm_showIcon;
                }

                return null;
            }
        }

        /// <summary>
        /// setzt bzw. gibt die gesetzten Daten wieder
        /// </summary>
        public object sm_value
        {
            get
            {
                if (sm_valueData != null)
                {
                    return sm_valueData.sm_value;
                }

                return null;
            }
            // With no wrapped value data, the assignment is silently ignored. It does not create
            // the data.
            set
            {
                if (sm_valueData != null)
                {
                    sm_valueData.sm_value = value;
                }
            }
        }

        /// <summary>
        /// gebe die Eigenschaften wieder die entscheiden wie der Wert im Windows angezeigt wird
        /// </summary>
        public SM_PropertyWindowModel sm_propertyWindowData
        {
            get { return _sm_propertyWindowData; }
            set { _sm_propertyWindowData = value; }
        }

        public SM_PropertyWindowValueData sm_valueData
        {
            get { return _sm_valueData; }
            set { _sm_valueData = value; }
        }

        public bool sm_containsValue
        {
            // The value must be non-null and have a non-empty text form. An empty string gives
            // false, the integer 0 gives "0" and so true, and DBNull.Value gives an empty string
            // and so false.
            get { return sm_valueData != null && sm_valueData.sm_value != null && !string.IsNullOrEmpty(sm_valueData.sm_value.ToString()); }
        }

        #endregion
    }
}
