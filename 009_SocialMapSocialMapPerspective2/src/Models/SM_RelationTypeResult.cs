/*
 * Describes one relation of a given type: its definition, guid, optional third-party id,
 * description, and start and end dates. sm_longDescription combines the definition's text with the
 * years, and that text labels both the combo box item and ToString.
 */
using System.Linq;
using CALDARIX.Models;
using CALDARIX.Controls.DotNetBar;
using SocialMap.SocialMapPerspective2.Data;
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_RelationTypeResult : CALDARIX.Interfaces.IComboBoxableEntry
    {
        #region New Members

        /// <summary>
        /// Set only by the constructor; sm_longDescription and sm_comboBoxItem read it, so they
        /// need a definition to have been passed.
        /// </summary>
        private SM_RelationTypeDefinition _sm_realtionTypeDef;

        /// <summary>
        /// the underlaying definition for the relation type
        /// </summary>
        public SM_RelationTypeDefinition sm_realtionTypeDef
        {
            get { return _sm_realtionTypeDef; }
        }

        private string _sm_guid = string.Empty;
        public string sm_guid
        {
            get { return _sm_guid; }
            set { _sm_guid = value; }
        }

        private string _sm_thirdPartyId;

        /// <summary>
        /// [optional] id for an thirty party source (will be saved as fk_third_party in obj_casefallgebilde)
        /// </summary>
        public string sm_thirdPartyId
        {
            get { return _sm_thirdPartyId; }
            set { _sm_thirdPartyId = value; }
        }

        /// <summary>
        /// gets if this genogram is a thirdParty relation/genrogram
        /// </summary>
        public bool sm_isThirdParty
        {
            get
            {
                // Any non-empty id marks a third-party relation; null and the empty string both
                // mean it isn't one.
                return (!string.IsNullOrEmpty(this.sm_thirdPartyId));
            }
        }

        private string _sm_description = string.Empty;
        /// <summary>
        /// Description saved in database
        /// </summary>
        public string sm_description
        {
            get { return _sm_description; }
            set
            {
                if (_sm_description != value)
                {
                    _sm_description = value;
                }
            }
        }

        private DateCALDARIX _sm_endDate = DateCALDARIX.sm_empty;
        public DateCALDARIX sm_endDate
        {
            get { return _sm_endDate; }
            set
            {
                if (_sm_endDate != value)
                {
                    _sm_endDate = value;
                }
            }
        }
        private DateCALDARIX _sm_startDate = DateCALDARIX.sm_empty;
        public DateCALDARIX sm_startDate
        {
            get { return _sm_startDate; }
            set
            {
                if (_sm_startDate != value)
                {
                    _sm_startDate = value;
                }
            }
        }

        public string sm_longDescription
        {
            get
            {
                // A year of 0 leaves that part out. Example: the text Marriage with start year
                // 1990 and end year 2005 gives "Marriage 1990 - 2005". With only the end year it
                // gives "Marriage - 2005", and with neither year it is just "Marriage".
                return this.sm_realtionTypeDef.sm_text + (this.sm_startDate.year != 0 ? " " + this.sm_startDate.year : string.Empty) + (this.sm_endDate.year != 0 ? " - " + this.sm_endDate.year : string.Empty);
            }
        }

        /// <summary>
        /// Returns a new Combobox Item from this object
        /// </summary>
        public ComboBoxItemCALDARIX sm_comboBoxItem
        {
            get
            {
                // The image comes from the definition's drawing data when there is any. Otherwise
                // null is passed, cast to Image so that the matching constructor overload is
                // chosen. The item carries the long description as text, the guid as value, and
                // this object.
                if (this.sm_realtionTypeDef.sm_objectDrawingData != null)
                {
                    return new ComboBoxItemCALDARIX(sm_longDescription, sm_guid, sm_realtionTypeDef.sm_objectDrawingData.sm_image, this);
                }
                else
                {
                    return new ComboBoxItemCALDARIX(sm_longDescription, sm_guid, (Image)null, this);
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return sm_longDescription;
        }

        /// <summary>
        /// CTor.
        /// </summary>
        /// <param name="definition">the underlaying obj_casefallgebilde_def for this instance</param>
        public SM_RelationTypeResult(SM_RelationTypeDefinition definition)
        {
            // The guid stays empty and both dates keep DateCALDARIX.sm_empty until they are set.
            this._sm_realtionTypeDef = definition;
        }
    }
}
