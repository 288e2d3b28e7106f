using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Die Definition einer Objektart (Zeile der Tabelle objects): Bild, Umriss, Geschlecht,
    /// Generation und die Gruppen der Schieberegler und Indikatoren, die an Objekten dieser Art
    /// möglich sind. Die Texte stehen in der Sprachdatei im Namensraum "objects" unter der Guid.
    /// </summary>
    public class SM_ObjektDrawingModel : IxSocialMapPerspectiveData
    {
        #region constants

        /// <summary>
        /// Namensraum der Texte
        /// </summary>
        public const string LANGUAGE_NAMESPACE = "objects";

        #endregion

        #region fields

        private float _sm_imageScaleFactor = 1f;
        private List<SM_IndicatorGroupDefinition> _sm_indicatorGroupDefinitions;
        private List<SM_TrackDataGroupsDefinition> _sm_trackDataGroupDefinition;

        #endregion

        #region properties

        /// <summary>
        /// Die Daten der Perspektive
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

        /// <summary>
        /// Guid der Objektart
        /// </summary>
        public string sm_guid { get; set; }

        /// <summary>
        /// Elementtyp der Objektart (Spalte role)
        /// </summary>
        public SM_ElementTypes sm_elementType { get; set; }

        /// <summary>
        /// Geschlecht ("m", "w" oder leer)
        /// </summary>
        public string sm_gender { get; set; }

        /// <summary>
        /// Reihenfolge (Spalte draworder)
        /// </summary>
        public int sm_order { get; set; }

        /// <summary>
        /// Guid der Objektart, deren Variante diese ist (für ein anderes Geschlecht)
        /// </summary>
        public string sm_parentObjectsGuid { get; set; }

        /// <summary>
        /// Bild der Objektart
        /// </summary>
        public Image sm_image { get; set; }

        /// <summary>
        /// Faktor, mit dem der Umriss eines Bitmaps skaliert wird
        /// </summary>
        public float sm_imageScaleFactor
        {
            get { return this._sm_imageScaleFactor; }
            set { this._sm_imageScaleFactor = value; }
        }

        /// <summary>
        /// Umriss des Bildes
        /// </summary>
        public PathData sm_pathData { get; set; }

        /// <summary>
        /// Stift für den Umriss
        /// </summary>
        public Pen sm_pen { get; set; }

        /// <summary>
        /// Hat die Objektart ein Bild?
        /// </summary>
        public bool sm_containsDrawData
        {
            get { return this.sm_image != null; }
        }

        /// <summary>
        /// Generation der Objektart im Genogramm, null wenn keine
        /// </summary>
        public SM_GenerationModel sm_generationData { get; set; }

        /// <summary>
        /// Name der Objektart
        /// </summary>
        public string sm_text
        {
            get { return Language.GetText(this.sm_guid, LANGUAGE_NAMESPACE); }
        }

        /// <summary>
        /// Name, den ein neues Objekt dieser Art bekommt
        /// </summary>
        public string sm_objectname
        {
            get { return Language.GetText(Language.combineNameSpaceAndKey(this.sm_guid, "objectname"), LANGUAGE_NAMESPACE); }
        }

        /// <summary>
        /// Name der Objektart beim Anlegen, leer wenn die Sprachdatei keinen hat
        /// </summary>
        public string sm_newText
        {
            get { return sm_getOptionalText(Language.combineNameSpaceAndKey(this.sm_guid, "new")); }
        }

        /// <summary>
        /// Name eines neuen Objektes dieser Art als Indexperson, leer wenn die Sprachdatei keinen hat
        /// </summary>
        public string sm_newObjectName
        {
            get { return sm_getOptionalText(Language.combineNameSpaceAndKey(this.sm_guid, "new", "objectname")); }
        }

        /// <summary>
        /// Die Indikatorgruppen, die an Objekten dieser Art möglich sind
        /// </summary>
        public List<SM_IndicatorGroupDefinition> sm_indicatorGroupDefinitions
        {
            get
            {
                if (this._sm_indicatorGroupDefinitions == null)
                {
                    this._sm_indicatorGroupDefinitions = this.sm_perspectiveData.sm_getIndicatorGroupDefinitions(this.sm_elementType, this.sm_guid);
                }
                return this._sm_indicatorGroupDefinitions;
            }
        }

        /// <summary>
        /// Die Gruppen der Schieberegler, die an Objekten dieser Art möglich sind
        /// </summary>
        public List<SM_TrackDataGroupsDefinition> sm_trackDataGroupDefinition
        {
            get
            {
                if (this._sm_trackDataGroupDefinition == null)
                {
                    this._sm_trackDataGroupDefinition = this.sm_perspectiveData.sm_getTrackDataGroupsDefinitions(this.sm_elementType, this.sm_guid);
                }
                return this._sm_trackDataGroupDefinition;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Lädt die Objektart aus einer Zeile der Tabelle objects (ohne Bild und Umriss, die setzt
        /// der Lader)
        /// </summary>
        public void sm_loadData(DataRow row)
        {
            this.sm_guid = row["guid"].ToString();
            this.sm_elementType = SM_SocialMapFunctions.sm_convertStringToElementType(row["role"].ToString());
            this.sm_gender = row["gender"].ToString().Trim();
            if (!row.IsNull("draworder"))
            {
                this.sm_order = Convert.ToInt32(row["draworder"]);
            }
        }

        /// <summary>
        /// Text zum Schlüssel, leer wenn keine geladene Sprachdatei ihn hat
        /// </summary>
        private static string sm_getOptionalText(string key)
        {
            LanguageEntry entry = Language.GetLanguageEntry(key, LANGUAGE_NAMESPACE);
            return entry.file == null ? string.Empty : entry.text;
        }

        #endregion
    }
}
