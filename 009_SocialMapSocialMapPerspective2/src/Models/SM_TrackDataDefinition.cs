/*
 * Holds one trackbar definition built from two DataRows. The mapping row supplies the guid and
 * display order. The data row supplies the name, change method, min/max/default values and two
 * foreign keys. Those keys are only stored, and are resolved lazily against sm_perspectiveData on
 * the first read of sm_relationTypeDefinition or sm_trackbarColorData, so sm_perspectiveData must
 * be assigned before those reads. After loading, translate() caches texts looked up under the
 * fixed namespace with sm_name as the key. The display properties return these texts while
 * useTranslation is true, otherwise the name or the numeric values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Models {
    /// <summary>
    /// Einstellungen für den datentrackbarbereich im socialmap-steuerelement
    /// </summary>
    public class SM_TrackDataDefinition : SM_ModelBase, ILanguage, IxSocialMapPerspectiveData, ITranslate {
        /// <summary>
        /// Übersetzungsnamsraum
        /// </summary>
        public const string TRANSLATION_NAMESPACE = "socialmap.trackbars";
        #region membervariabeles
        /// <summary>
        /// Maximaltext
        /// </summary>
        private string _sm_maximumText;

        /// <summary>
        /// maximaltooltip
        /// </summary>
        private string _sm_maximumToolTipText;
        /// <summary>
        /// Minimaltext
        /// </summary>
        private string _sm_minimumText;

        /// <summary>
        /// Minimal tooltip
        /// </summary>
        private string _sm_minimumToolTipText;

        /// <summary>
        /// Entsprechender Beziehungstyp
        /// </summary>
        private SM_RelationTypeDefinition _sm_relationTypeDefinition;

        /// <summary>
        /// Farbdefinitionslisteh
        /// </summary>
        private List<SM_TrackbarColorData> _sm_trackbarColorData;

        /// <summary>
        /// haupttext
        /// </summary>
        private string _sm_text;

        /// <summary>
        /// Übersetztt
        /// </summary>
        private bool _sm_isTranslated;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Kunstruktor
        /// </summary>
        public SM_TrackDataDefinition() {
        }
        #endregion

        #region  methoden
        /// <summary>
        /// Ladet Daten-Track-Bereich aus der Datenquelle
        /// </summary>
        /// <param name="trackbarmappingrow">die Datenauswahl</param>
        /// <param name="dataRow">die Daten</param>
        /// <returns>erfolg oder nicht</returns>
        public bool sm_loadData(DataRow trackbarmappingrow, DataRow dataRow) {
            try {
                // Missing rows are raised as an exception so that they take the same catch path as
                // a bad column value.
                if (dataRow == null || trackbarmappingrow == null) {
                    throw new NullReferenceException("DataRow is null");
                }
                // Direct string casts throw on DBNull; the catch block below then handles the
                // failure.
                sm_guid = (string)trackbarmappingrow["guid"];
                sm_name = (string)dataRow["name"];
                // Only a byte value is taken. Other numeric column types leave sm_order unchanged;
                // a byte 3 becomes order 3.
                if (trackbarmappingrow["displayorder"] != DBNull.Value && trackbarmappingrow["displayorder"] is byte) {
                    sm_order = (int)(byte)trackbarmappingrow["displayorder"];
                }
                if (dataRow["methodbinding"] != DBNull.Value) {
                    // Stored as text; sm_changeMethod later compares it with enum member names.
                    _BindMethod = (string)dataRow["methodbinding"];
                }
                if (dataRow["minval"] != DBNull.Value) {
                    // Parsing via ToString accepts any integer-typed column. A null column keeps
                    // the -1 default, and text that is not an integer throws FormatException into
                    // the catch.
                    sm_minimumValue = int.Parse(dataRow["minval"].ToString());
                }
                if (dataRow["maxval"] != DBNull.Value) {
                    sm_maximumValue = int.Parse(dataRow["maxval"].ToString());
                }
                if (dataRow["defaultval"] != DBNull.Value) {
                    sm_defaultValue = int.Parse(dataRow["defaultval"].ToString());
                }
                if (dataRow["fk_relationtypes"] != DBNull.Value) {
                    // Only the key is kept; sm_relationTypeDefinition resolves it on first read.
                    _relationTypeGuid = dataRow["fk_relationtypes"].ToString();
                }
                if (dataRow["fk_trackbarcolor"] != DBNull.Value) {
                    _trackbarColorDataGuid = dataRow["fk_trackbarcolor"].ToString();
                }
                // Must run after sm_name is set, because translationKey returns sm_name.
                translate();
                return true;
            } catch (Exception e) {
                // The error is logged, then rethrown when logging is active; otherwise the method
                // falls through and returns false.
                DebugLogbook.write(e);
                if (DebugLogbook.useLog) {
                    throw e;
                }
            }
            // Reached only when an exception was caught and not rethrown.
            return false;
        }
        #endregion

        #region properties

        #region SocialMdapControl bezogen

        /// <summary>
        /// Minimalvalue
        /// </summary>
        private int _sm_minValue = -1;

        /// <summary>
        /// minimalwert für den datenbereich im trackbar
        /// </summary>
        public int sm_minimumValue {
            get { return _sm_minValue; }
            set { _sm_minValue = value; }
        }
        /// <summary>
        /// maximalvalue
        /// </summary>
        private int _sm_maxValue = -1;

        /// <summary>
        /// maximalwert für den datenbereich im trackbar
        /// </summary>
        public int sm_maximumValue {
            get { return _sm_maxValue; }
            set { _sm_maxValue = value; }
        }
        /// <summary>
        /// default value
        /// </summary>
        public int _sm_defaultValue = -1;

        /// <summary>
        /// default value
        /// </summary>
        public int sm_defaultValue {
            get { return _sm_defaultValue; }
            set { _sm_defaultValue = value; }
        }
        /// <summary>
        /// maximaltext holen
        /// </summary>
        public string sm_maximumText {
            // With translation on, the value cached by translate() is returned, which stays null
            // until translate() has run. With translation off, the numeric maximum is returned as
            // text, e.g. "-1" when maxval was null.
            get { return useTranslation ? _sm_maximumText : sm_maximumValue.ToString(); }
        }

        /// <summary>
        /// maximaltooptipp holen
        /// </summary>
        public string sm_maximumToolTipText {
            get { return useTranslation ? _sm_maximumToolTipText : sm_maximumValue.ToString(); }
        }

        /// <summary>
        /// minimaltext holen
        /// </summary>
        public string sm_minimumText {
            get { return useTranslation ? _sm_minimumText : sm_minimumValue.ToString(); }
        }

        /// <summary>
        /// ToolTip für minumim text holen
        /// </summary>
        public string sm_minimumToolTipText {
            get {
                return useTranslation ? _sm_minimumToolTipText : sm_minimumValue.ToString();
            }
        }

        /// <summary>
        /// change methode
        /// </summary>
        private string _BindMethod = String.Empty;

        /// <summary>
        /// Art der Änderung
        /// </summary>
        public SM_TrackbarChangeMethods sm_changeMethod {
            get {
                // Precedence is ChangeColor, then ChangeThickness, then ChangeLineStyle when a
                // relation type resolves, then None. A binding of "ChangeColor" wins even when a
                // relation type exists. The comparison is exact and case-sensitive.
                if (_BindMethod == SM_TrackbarChangeMethods.ChangeColor.ToString()) {
                    return SM_TrackbarChangeMethods.ChangeColor;
                }
                if (_BindMethod == SM_TrackbarChangeMethods.ChangeThickness.ToString()) {
                    return SM_TrackbarChangeMethods.ChangeThickness;
                }
                // This read may trigger the lazy relation-type lookup, which needs
                // sm_perspectiveData.
                if (this.sm_relationTypeDefinition != null) {
                    return SM_TrackbarChangeMethods.ChangeLineStyle;
                }
                return SM_TrackbarChangeMethods.None;
            }
        }
        #endregion
        #region SM_TrackDataDefinition spezifisch

        /// <summary>
        /// Entsprechender Beziehungstyp
        /// </summary>
        public SM_RelationTypeDefinition sm_relationTypeDefinition {
            get {
                // The found definition is cached. A failed Find leaves the field null, so the
                // lookup repeats on each read.
                if (this._sm_relationTypeDefinition == null && this._relationTypeGuid != String.Empty) {
                    this._sm_relationTypeDefinition = this.sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions.Find(rdef => (rdef.sm_guid == this._relationTypeGuid));
                }
                return this._sm_relationTypeDefinition;
            }
        }

        /// <summary>
        /// Relationtype (DBKey)
        /// </summary>
        private string _relationTypeGuid = string.Empty;

        /// <summary>
        /// farbdefintionsliste
        /// </summary>
        public List<SM_TrackbarColorData> sm_trackbarColorData {
            get {
                // FindAll returns a new list, so an empty match is cached as an empty list and the
                // lookup is not repeated. Without a color key the property returns null.
                if (this._trackbarColorDataGuid != string.Empty && this._sm_trackbarColorData == null) {
                    this._sm_trackbarColorData = this.sm_perspectiveData.sm_trackbarColorData.FindAll(cd => (cd.sm_groupKey == this._trackbarColorDataGuid));
                }
                if (this._sm_trackbarColorData != null) {
                    // The cached list is re-sorted by sm_order on every read. Both branches
                    // compare the same key, so entries with equal order compare as 0, and
                    // List.Sort keeps no fixed relative order for them.
                    this._sm_trackbarColorData.Sort(
                        delegate(SM_TrackbarColorData x, SM_TrackbarColorData y) {
                            int returns = x.sm_order.CompareTo(y.sm_order);
                            if (returns != 0) {
                                return returns;
                            } else {
                                return x.sm_order.CompareTo(y.sm_order);
                            }
                        }
                    );
                }
                return _sm_trackbarColorData;
            }
        }

        /// <summary>
        /// Farbdefinitionsschüssel
        /// </summary>
        private string _trackbarColorDataGuid = string.Empty;

        #endregion

        #region IxSocialMapPerspectiveData Members

        /// <summary>
        /// Besonderheit der akten am ort
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData {
            get;
            set;
        }

        #endregion

        #region ILanguage Members

        /// <summary>
        /// Wir nutzen die Languageklasse
        /// </summary>
        public Language sm_language {
            // Language.Instance() is read on every access; no instance is stored here.
            get { return Language.Instance(); }
        }
        #endregion
        #endregion

        #region ITranslate Members

        #region translate methods
        /// <summary>
        /// Übersetzt
        /// </summary>
        public void translate() {
            // Text and tooltip come from TranslateFunctions using this object's key and namespace.
            // The max and min entries combine the fixed namespace, sm_name and the suffix
            // "maxtext" or "mintext". Each of these combined keys serves both a text lookup and a
            // tooltip lookup.
            _sm_text = TranslateFunctions.getText(this);
            _sm_toolTipTex = TranslateFunctions.getToolTip(this);
            _sm_maximumText =
                sm_language.sm_getText2(
                    Language.combineNameSpaceAndKey(TRANSLATION_NAMESPACE, this.translationKey, "maxtext"));
            _sm_maximumToolTipText =
                sm_language.sm_getTooltipText2(
                    Language.combineNameSpaceAndKey(TRANSLATION_NAMESPACE, this.translationKey, "maxtext"));

            _sm_minimumText =
                sm_language.sm_getText2(
                    Language.combineNameSpaceAndKey(TRANSLATION_NAMESPACE, this.translationKey, "mintext"));
            _sm_minimumToolTipText =
                sm_language.sm_getTooltipText2(
                    Language.combineNameSpaceAndKey(TRANSLATION_NAMESPACE, this.translationKey, "mintext"));
            // Set only after all six lookups have completed.
            _sm_isTranslated = true;
        }
        #endregion

        #region properties

        /// <summary>
        /// translation key
        /// </summary>
        public string translationKey {
            // Derived from sm_name; the setter ignores assigned values, so renaming the definition
            // changes the lookup key.
            get { return this.sm_name; }
            set {
            }
        }
        /// <summary>
        /// kann übersetzen
        /// </summary>
        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation {
            get { return TranslateFunctions.canUsetranslation(this); }
        }
        /// <summary>
        /// text
        /// </summary>
        public string sm_text {
            // Falls back to sm_name when translation is off.
            get { return useTranslation ? _sm_text : this.sm_name; }
        }

        /// <summary>
        /// translaiton verwendet
        /// </summary>
        private bool _sm_useTranslation = true;

        /// <summary>
        /// use translation
        /// </summary>
        public bool useTranslation {
            get { return _sm_useTranslation; }
            set { _sm_useTranslation = value; }
        }
        /// <summary>
        /// namespace of translation
        /// </summary>
        public string translationNameSpace {
            // Always the fixed namespace; assignments are ignored.
            get { return TRANSLATION_NAMESPACE; }
            set {
            }
        }
        /// <summary>
        /// toooltip der steurung
        /// </summary>
        private string _sm_toolTipTex = string.Empty;

        /// <summary>
        /// tooptip
        /// </summary>
        public string toolTipText {
            // Like sm_text, returns sm_name when translation is off.
            get { return useTranslation ? _sm_toolTipTex : this.sm_name; }

        }
        /// <summary>
        /// is translater
        /// </summary>
        public bool isTranslated {
            get { return _sm_isTranslated; }
        }
        /// <summary>
        /// Können wir momentan nicht nutz en
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolTip toolTip {
            get {
                // Always returns null, and the setter discards values.
                return null;
            }
            set {
            }
        }
        #endregion
        #endregion

        #region statcis methodes

        /// <summary>
        /// Sortieren
        /// </summary>
        /// <param name="list">die definitions</param>
        /// <param name="direction">aufsteigend oder absteigend</param>
        public static void sm_sort(List<SM_TrackDataDefinition> list, ListSortDirection direction) {
            // A null list is left as is and no exception is thrown.
            if (list == null) {
                return;
            }
            list.Sort(delegate(SM_TrackDataDefinition x, SM_TrackDataDefinition y) {
                // Any direction other than Ascending sorts descending. For example, orders 2, 5, 1
                // become 1, 2, 5 ascending and 5, 2, 1 descending.
                if (direction == ListSortDirection.Ascending) {
                    return x.sm_order.CompareTo(y.sm_order);
                } else {
                    return y.sm_order.CompareTo(x.sm_order);
                }
            });
        }
        #endregion
    }
}
