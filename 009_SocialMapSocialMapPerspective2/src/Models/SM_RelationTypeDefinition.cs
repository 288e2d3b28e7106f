/*
 * Describes one relation type between persons: how its line is drawn (color, thickness, dash
 * style, line type), which role it plays (parent, child or quality relation, default for the
 * genogram or the eco map), its display order and an optional icon. sm_loadData fills everything
 * from one DataRow, using the setters below to turn raw column values into colors and enum
 * members. The display name and abbreviation are not stored in the row; they are looked up lazily
 * from the perspective's language data under the group "relationtypes", keyed by sm_name. The type
 * also serves as a combo box entry and reports which view style it belongs to.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using CALDARIX.Models;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_RelationTypeDefinition : IGenogram, IComboBoxableEntry
    {
        private const string SM_GROUPNAME = "relationtypes";
        /// <summary>
        /// Source of the language texts and the icon drawing data; it must be non-null for sm_text,
        /// sm_abbreviation and sm_setObjectDrawingData to work.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        public SM_RelationTypeDefinition(SM_SocialMapPerspectiveData PerspectiveData)
        {
            this._sm_perspectiveData = PerspectiveData;
        }

        #region Properties

        private string _sm_guid = String.Empty;

        public string sm_guid
        {
            get
            {
                 return this._sm_guid ;
            }
            set
            {
                 this._sm_guid = value;
            }
        }
        private Color _sm_lineColor = Color.Empty;

        public Color sm_lineColor
        {
            get { return _sm_lineColor; }
            set { _sm_lineColor = value; }
        }
        private short _sm_id = 0;

        public short sm_id
        {
            get { return _sm_id; }
            set { _sm_id = value; }
        }
        public void sm_setColor(int colorvalue)
        {
            try
            {
                // The int is read as packed ARGB: -16776961 (0xFF0000FF) gives alpha 255, red 0,
                // green 0, blue 255, an opaque blue. On an exception the error is logged and
                // IndianRed is used instead.
                this._sm_lineColor = Color.FromArgb(colorvalue);
            }
            catch (Exception ex)
            {
                CALDARIX.Helpers.DebugLogbook.write(ex);
                this._sm_lineColor = System.Drawing.Color.IndianRed;
            }
        }
        /// <summary>
        /// Stays -1 until the row supplies a linethickness.
        /// </summary>
        private float _sm_lineThickness = -1;
        public float sm_lineThickness
        {
            get { return _sm_lineThickness; }
            set { _sm_lineThickness = value; }
        }

        private void sm_setLinesType(string typ)
        {
            // Null and one-character values are ignored and keep the current line type.
            if (typ == null) { return; }
            if (typ.Length <= 1) { return; }


            // Only the first character is upper-cased and the rest is kept as is, and
            // Enum.IsDefined is case-sensitive. So "normal" becomes "Normal" and matches, while
            // "NORMAL" stays unchanged, fails IsDefined and is ignored, even though the
            // case-insensitive Parse below would accept it.
            typ = typ[0].ToString().ToUpper() + typ.Substring(1);

            if (System.Enum.IsDefined(typeof(SM_LineTypes), typ))
            {
                this.sm_linesType = (SM_LineTypes)System.Enum.Parse(typeof(SM_LineTypes), typ, true);
            }

        }
        public SM_LineTypes sm_linesType
        {
            get { return _sm_linesType; }
            set { _sm_linesType = value; }
        }

        private SM_LineTypes _sm_linesType = SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_LineTypes.Normal;

        private DashStyle _sm_drawStyles = DashStyle.Solid;
        public DashStyle sm_drawStyles
        {
            get { return _sm_drawStyles; }
            set { _sm_drawStyles = value; }
        }

        private SM_ObjektDrawingModel _sm_objectDrawingData = null;
        public SM_ObjektDrawingModel sm_objectDrawingData
        {
            get { return _sm_objectDrawingData; }
            set { _sm_objectDrawingData = value; }
        }

        /// <summary>
        /// Keeps short.MaxValue when the row has no displayorder.
        /// </summary>
        private short _sm_displayOrder = short.MaxValue;
        public short sm_displayOrder
        {
            get { return _sm_displayOrder; }
            set { _sm_displayOrder = value; }
        }
        /// <summary>
        /// setzt die Objektdaten anhand der ID
        /// </summary>
        /// <param name="fk_objects"></param>
        public void sm_setObjectDrawingData(string fk_objects)
        {
            // A value that is not a valid GUID leaves the current drawing data unchanged.
            if (EveryDayFunctions.isValidGuid(fk_objects))
                this._sm_objectDrawingData = this._sm_perspectiveData.sm_getObjectDrawingData(fk_objects);
        }

        public void sm_setDrawStyle(string dashstyle)
        {
            // The string must not be null. Unlike sm_setLinesType, the rest is lower-cased first,
            // so only one-word names can match. "dash " becomes "Dash" and sets DashStyle.Dash,
            // while "DashDot" becomes "Dashdot", fails IsDefined and is ignored. Strings shorter
            // than two characters after trimming are skipped.
            dashstyle = dashstyle.Trim().ToLower();
            if (dashstyle.Length < 2) { return; }
            dashstyle = dashstyle[0].ToString().ToUpper() + dashstyle.Substring(1);
            if (System.Enum.IsDefined(typeof(DashStyle), dashstyle))
            {
                this.sm_drawStyles = (DashStyle)System.Enum.Parse(typeof(DashStyle), dashstyle, true);
            }

        }

        private string _sm_name = String.Empty;
        public string sm_name
        {
            get { return this._sm_name; }
            set { this._sm_name = value; }
        }

        private string _sm_text = null;
        public string sm_text
        {
            get
            {
                // The text is cached only when the lookup returns a non-empty string, so an empty
                // result is looked up again on every read. Once cached, a later change of sm_name
                // no longer changes the text.
                if (String.IsNullOrEmpty(_sm_text))
                    _sm_text = this._sm_perspectiveData.sm_language.SM_GetText(this._sm_name, SM_GROUPNAME);

                return _sm_text;
            }
        }
        private string _sm_abbreviation = null;
        /// <summary>
        /// Die Abkürzung für den Beziehungstyp
        /// </summary>
        public string sm_abbreviation
        {
            get
            {
                if (String.IsNullOrEmpty(_sm_abbreviation))
                {
                   
                        // The abbreviation is the tooltip text of the same name and group. It is
                        // cached the same way as sm_text.
                        _sm_abbreviation = this._sm_perspectiveData.sm_language.SM_GetToolTipText(this._sm_name, SM_GROUPNAME);


                }
                return _sm_abbreviation;

            }
        }
        private bool _sm_multiUse = false;
        public bool sm_multiUse
        {
            get
            {
                return this._sm_multiUse;
            }
            set
            {
                this._sm_multiUse = value;
            }
        }
        private bool _sm_defaultSocialMapType = false;
        public bool sm_defaultSocialMapType
        {
            get { return _sm_defaultSocialMapType; }
            set { _sm_defaultSocialMapType = value; }
        }
        private bool _sm_defaultGenogramType = false;
        public bool sm_defaultGenogramType
        {
            get { return _sm_defaultGenogramType; }
            set { _sm_defaultGenogramType = value; }
        }
        private bool _sm_hasPeriod = true;
        public bool sm_hasPeriod
        {
            get { return _sm_hasPeriod; }
            set { _sm_hasPeriod = value; }
        }
        
        private bool _sm_isQualityRelationType = false;
        public bool sm_isQualityRelationType
        {
            get { return _sm_isQualityRelationType; }
            set { _sm_isQualityRelationType = value; }
        }
        private bool _sm_isParentRelationType = false;
        public bool sm_isParentRelationType
        {
            get { return _sm_isParentRelationType; }
            set { _sm_isParentRelationType = value; }
        }
        private bool _sm_isChildRelationType = false;
        public bool sm_isChildRelationType
        {
            get { return _sm_isChildRelationType; }
            set { _sm_isChildRelationType = value; }
        }

        private bool _sm_isVisibleForUse = false;
        public bool sm_isVisibleForUse
        {
            get { return _sm_isVisibleForUse; }
            set { _sm_isVisibleForUse = value; }
        }
        private bool _sm_isTextVisibleOnRelation = true;
        /// <summary>
        /// Backed by the field _sm_isTextVisibleOnRelation. It is true unless the row's
        /// show_icon_on_relation column says otherwise.
        /// </summary>
        public bool sm_isIconVisibleOnRelation
        {
            get { return _sm_isTextVisibleOnRelation; }
            set { _sm_isTextVisibleOnRelation = value; }
        }
        #endregion

        /// <summary>
        /// Lädt alle Daten anhand des übergebenen DataRows
        /// </summary>
        /// <param name="RelationTypesRow"></param>
        /// <returns></returns>
        public bool sm_loadData(DataRow RelationTypesRow)
        {
            try
            {
                // These throws land in the catch below, so a null row or a missing relation name
                // makes the method log the error and return false.
                if (RelationTypesRow == null) { throw new NullReferenceException("DataRow is null"); }
                if (RelationTypesRow["relationname"] == DBNull.Value) { throw new NullReferenceException("Relationname is null"); }
                // The guid column must hold a string; a database null here throws
                // InvalidCastException and the load fails. Properties assigned before a failing
                // step keep their new values, so a failed load can leave the object partly filled.
                this.sm_guid = (string)RelationTypesRow["guid"];
                this.sm_name = (string)RelationTypesRow["relationname"];
                if (RelationTypesRow["fk_objects"] != DBNull.Value)
                {
                    sm_setObjectDrawingData((string)RelationTypesRow["fk_objects"]);
                }

                // The casts need the exact column types: linecolor and linethickness int,
                // displayorder short, the flags bool. Any other type throws InvalidCastException
                // and ends the load with false. linethickness is widened to float.
                if (RelationTypesRow["linecolor"] != DBNull.Value) { sm_setColor((int)RelationTypesRow["linecolor"]); }
                if (RelationTypesRow["drawstyle"] != DBNull.Value) { sm_setDrawStyle((string)RelationTypesRow["drawstyle"]); }
                if (RelationTypesRow["linethickness"] != DBNull.Value) { sm_lineThickness = (int)RelationTypesRow["linethickness"]; }
                if (RelationTypesRow["displayorder"] != DBNull.Value) { sm_displayOrder = (short)RelationTypesRow["displayorder"]; }
                if (RelationTypesRow["multiuse"] != DBNull.Value) { sm_multiUse = (bool)RelationTypesRow["multiuse"]; }
                if (RelationTypesRow["defaultsocialmaptype"] != DBNull.Value) { sm_defaultSocialMapType = (bool)RelationTypesRow["defaultsocialmaptype"]; }
                if (RelationTypesRow["defaultgenogramtype"] != DBNull.Value) { sm_defaultGenogramType = (bool)RelationTypesRow["defaultgenogramtype"]; }
                
                // From here on, the columns are tested with IsNull, while the ones above compare
                // with DBNull.Value. Both skip database nulls and keep the defaults.
                if (!RelationTypesRow.IsNull("hasperiod")) { sm_hasPeriod = (bool)RelationTypesRow["hasperiod"]; }

                if (RelationTypesRow["linestype"] != DBNull.Value) { this.sm_setLinesType(RelationTypesRow["linestype"].ToString()); }
                if (!RelationTypesRow.IsNull("childrelationtype")) { sm_isChildRelationType = (bool)RelationTypesRow["childrelationtype"]; }
                if (!RelationTypesRow.IsNull("parentrelationtype")) { sm_isParentRelationType = (bool)RelationTypesRow["parentrelationtype"]; }
                if (!RelationTypesRow.IsNull("qualityrelationtype")) { sm_isQualityRelationType = (bool)RelationTypesRow["qualityrelationtype"]; }

                if (!RelationTypesRow.IsNull("show_icon_on_relation")) { this.sm_isIconVisibleOnRelation = (bool)RelationTypesRow["show_icon_on_relation"]; }
                if (!RelationTypesRow.IsNull("visible")) { this.sm_isVisibleForUse = (bool)RelationTypesRow["visible"]; }

                // The id goes through ToString and short.Parse, so any numeric column type works
                // as long as the value lies between -32768 and 32767. A larger value throws
                // OverflowException and the load returns false.
                if (RelationTypesRow["id"] != DBNull.Value) { sm_id = short.Parse(RelationTypesRow["id"].ToString()); }
                
                return true;
            }
            catch (Exception ex)
            {
                CALDARIX.Helpers.DebugLogbook.write(ex);
            }
            return false;
        }

        public override string ToString()
        {
            // Returns the localized text from sm_text, which triggers the language lookup on first
            // use.
            return this.sm_text;
        }

        #region IGenogram Member

        public SM_ViewStyles sm_viewStyle
        {
            get
            {
                // The checks run in this order, so the default flags win over the role flags. A
                // type marked both defaultgenogramtype and childrelationtype reports Genogram, not
                // GenogramChild, and a type with no flag set reports EcoMap.
                if (this.sm_defaultGenogramType)
                    return SM_ViewStyles.Genogram;
                else if (this.sm_defaultSocialMapType)
                    return SM_ViewStyles.EcoMap;
                else if (this.sm_isParentRelationType)
                    return SM_ViewStyles.Genogram;
                else if (this.sm_isChildRelationType)
                    return SM_ViewStyles.GenogramChild;
                else return SM_ViewStyles.EcoMap;

            }
            // Assigned values are discarded; the style is derived only from the flags above.
            set
            {


            }
        }
        #endregion

        #region IComboBoxableEntry Member

        public ComboBoxItemCALDARIX sm_comboBoxItem
        {
            // A new item is built on each read, from the localized text, the guid, the icon image
            // (null when there is no drawing data) and this object.
            get { return new ComboBoxItemCALDARIX(this.sm_text, this.sm_guid, this.sm_objectDrawingData != null ? this.sm_objectDrawingData.sm_image : null, this); }
        }
        #endregion
    }
}
