using System;
using System.Collections.Generic;
using SocialMap.Core.Models;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Data;
using CALDARIX.Interfaces;
using System.ComponentModel;
using System.Data;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Properties;
using SocialMap.SocialMapPerspective2.Interfaces;
using System.Collections.Specialized;
using System.Windows.Forms;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// SocialMapPerspective2 Daten für TrackBars
    /// </summary>
    public class SM_TrackDataGroupsDefinition : SM_ModelBase, ILanguage, IxSocialMapPerspectiveData, ITranslate, ICloneable
    {
        #region Variablen und Konstanten

        /// <summary>
        /// Konstanter Ström. Translation Namespace für die übersetzten Strömungsspalten.
        /// </summary>
        public const string TRANSLATION_NAMESPACE = "socialmap.trackbars.groups";
        /// <summary>
        /// extrahierte Standardströmungsdefinitionen
        /// </summary>
        private List<SM_TrackDataDefinition> _sm_trackDataStandardDefinitions;
        /// <summary>
        /// Liste mit Standardströmungsdefinitionen
        /// </summary>
        private StringCollection _defaults;
        /// <summary>
        /// Member Variable für die Eigenschaft sm_text
        /// </summary>
        private string _sm_text;
        ///<summary>
        ///  Memberfeld, das angibt, ob die Übersetzung bereits geladen wurde.
        ///</summary>
        private bool _sm_isTranslated;
        private bool _sm_useTranslation = true;
        protected string _sm_toolTipText = string.Empty;
        #endregion
        #region Eigenschaften
        #region sm_trackDataDefinitions
        /// <summary>
        /// Liste mit allen Ströabfolgen von allen Strömungen in dieser Gruppierung
        /// </summary>
        public List<SM_TrackDataDefinition> sm_trackDataDefinitions { get; private set; }
        #endregion
        #region sm_defaultTrackDataDefinitions
        /// <summary>
        /// Liste mit allen standard Ströabfolgen von allen Strömungen in dieser Gruppierung
        /// </summary>
        public List<SM_TrackDataDefinition> sm_defaultTrackDataDefinitions
        {
            get
            {
                // The list is built once, on first read, and then cached. Definitions or defaults
                // added by a later sm_load do not show up in it.
                if (_sm_trackDataStandardDefinitions == null)
                {
                    _sm_trackDataStandardDefinitions = new List<SM_TrackDataDefinition>();
                    for (int i = 0; i < sm_trackDataDefinitions.Count; i++)
                    {
                        // It filters sm_trackDataDefinitions in order, so the defaults keep the
                        // displayorder sequence of the full list.
                        if (sm_isDefault(sm_trackDataDefinitions[i])) _sm_trackDataStandardDefinitions.Add(sm_trackDataDefinitions[i]);
                    }
                }
                return _sm_trackDataStandardDefinitions;
            }
        }
        #endregion

        #region sm_isDefault
        /// <summary>
        /// findet heraus, ob diese Strömungsdefinition zu den Standardströmungen gehört.
        /// </summary>
        public bool sm_isDefault(SM_TrackDataDefinition def)
        {
            // Matching is by guid string only, using the guids collected in sm_load. The
            // comparison is exact and case-sensitive.
            return _defaults.Contains(def.sm_guid);
        }
        /// <summary>
        /// findet heraus, ob die Strömungsdefinition mit dieser Guid zu den Standardströmungen gehört.
        /// </summary>
        public bool sm_isDefault(string trackDataDefGuid)
        {
            return _defaults.Contains(trackDataDefGuid);
        }

        #endregion
        #region sm_perspectiveData
        /// <summary>
        /// Löst das Interface IxPerspectiveData auf.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

        #endregion
        #endregion
        #region Konstruktor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_TrackDataGroupsDefinition()
        {
            _defaults = new StringCollection();
            sm_trackDataDefinitions = new List<SM_TrackDataDefinition>();
        }
        #endregion
        #region Methoden

        #region sm_load
        /// <summary>
        /// lädt die Gruppe mit ihren Strömungsdefinitionen aus einer Datenzeile
        /// </summary>
        public bool sm_load(DataRow dataRow)
        {
            try
            {
                // Both checks throw into the catch below, so a missing row or missing perspective
                // data is logged and ends in a rethrow or a false result.
                if (dataRow == null) throw new ArgumentNullException("dataRow");
                if (sm_perspectiveData == null) throw new ArgumentNullException("sm_perspectiveData");
                sm_guid = (string)dataRow["guid"];
                sm_name = (string)dataRow["groupname"];
                // Single quotes in the guid are doubled so the DataTable filter stays a valid
                // string literal. The rows come sorted by displayorder, and definitions are added
                // in that order.
                DataRow[] connectRows = sm_perspectiveData.sm_elementData.Tables[SM_DataTables.trackbars_trackbargroups_mapping.ToString()].Select("fk_trackbargroups = '" + sm_guid.Replace("'", "''") + "'", "displayorder ASC");
                SM_TrackDataDefinition trackData;
                for (int i = 0; i < connectRows.Length; i++)
                {
                    trackData = new SM_TrackDataDefinition();
                    trackData.sm_perspectiveData = sm_perspectiveData;
                    // Each link row is paired with its trackbar row, found by primary key through
                    // fk_trackbars. A definition whose load fails is skipped entirely: it is
                    // neither listed nor marked as a default.
                    if (trackData.sm_loadData(connectRows[i], sm_perspectiveData.sm_elementData.Tables[SM_DataTables.trackbars.ToString()].Rows.Find(connectRows[i]["fk_trackbars"])))
                    {
                        // A DBNull in the standard column counts as not default.
                        if (connectRows[i]["standard"] != DBNull.Value)
                        {
                            if ((bool)connectRows[i]["standard"])
                            {
                                _defaults.Add(trackData.sm_guid);
                            }
                        }

                        sm_trackDataDefinitions.Add(trackData);
                        // Every definition is also registered in the perspective-wide list.
                        // Loading the same group twice therefore adds duplicates both here and
                        // there.
                        sm_perspectiveData.sm_trackDataDefinitions.Add(trackData);

                    }
                }
                // This runs after sm_name is set, because translationKey is sm_name.
                translate();
                trackData = null;
                return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                // When logging is active, the exception reaches the caller. Otherwise the method
                // falls through and returns false.
                if (DebugLogbook.useLog) throw ex;
            }
            return false;
        }
        #endregion
        #region sm_language

        /// <summary>
        /// Sprache, die vom Universum verwendet wird.
        /// </summary>
        public Language sm_language { get { return Language.Instance(); } }
        #endregion
        #region translate
        /// <summary>
        /// Methode, die die jeweiligen Übersetzungen holt.
        /// </summary>
        public void translate()
        {
            _sm_text = sm_language.SM_GetText(translationKey, translationNameSpace);
            _sm_toolTipText = sm_language.SM_GetToolTipText(translationKey, translationNameSpace);
            _sm_isTranslated = true;
        }
        #endregion
        #region ITranslate Member

        /// <summary>
        /// The setter ignores its value, so the key always follows sm_name.
        /// </summary>
        public string translationKey
        {
            get
            {
                return sm_name;
            }
            set
            {
            }
        }

        /// <summary>
        /// With useTranslation off, the raw name is shown. With it on, the result is null until
        /// translate() has run.
        /// </summary>
        public string sm_text
        {
            get
            {
                if (useTranslation)
                    return _sm_text;
                return this.sm_name;

            }
        }

        public bool useTranslation
        {
            get
            {
                return _sm_useTranslation;
            }
            set
            {
                _sm_useTranslation = value;
            }
        }

        /// <summary>
        /// The setter ignores its value, so the namespace is always TRANSLATION_NAMESPACE.
        /// </summary>
        public string translationNameSpace
        {
            get
            {
                return SM_TrackDataGroupsDefinition.TRANSLATION_NAMESPACE;
            }
            set
            {
            }
        }

        /// <summary>
        /// Sind alle vorraussetzung da, um die übersetzung zu aktivieren
        /// </summary>
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        [Category("Translation")]
        public bool canUseTranslation
        {
            get
            {
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }
        /// <summary>
        /// This follows the same rule as sm_text: the translated tooltip when useTranslation is on,
        /// otherwise the name.
        /// </summary>
        public string toolTipText
        {
            get
            {
                if (useTranslation)
                    return _sm_toolTipText;
                return sm_name;
            }
        }
        #endregion

        #region ILanguage Member


        /// <summary>
        /// gibt an, ob die Übersetzung bereits geladen wurde.
        /// </summary>
        public bool isTranslated
        {
            get
            {
                return _sm_isTranslated;
            }
        }


        /// <summary>
        /// Tooltip zu dieser Strömung
        /// </summary>
        [Browsable(false),
            EditorBrowsable(EditorBrowsableState.Never),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get
            {
                // This always returns null and the setter ignores its value.
                return null;
            }
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// This is a shallow copy. The definition list, the cached default list and the perspective
        /// data are shared with the original. _defaults is shared as well, so sm_isDefault on the copy
        /// matches the original. sm_defaultTrackDataDefinitions on the copy returns the
        /// original's cached list if that list was already built.
        /// </summary>
        public SM_TrackDataGroupsDefinition sm_clone()
        {
            SM_TrackDataGroupsDefinition def = new SM_TrackDataGroupsDefinition();
            def._sm_guid = sm_guid;
            def._sm_name = sm_name;
            def._sm_order = sm_order;
            // The resolved display text is copied, which is the plain name when useTranslation is
            // off.
            def._sm_text = sm_text;
            def._sm_toolTipText = toolTipText;
            def.toolTip = toolTip;


            def.sm_trackDataDefinitions = sm_trackDataDefinitions;
            def.sm_perspectiveData = sm_perspectiveData;
            def._defaults = _defaults;

            def._sm_trackDataStandardDefinitions = _sm_trackDataStandardDefinitions;
            def._sm_isTranslated = this.isTranslated;

            return def;
        }

        #region ICloneable Members

        public object Clone()
        {
            return sm_clone();
        }

        #endregion

        /// <summary>
        /// Statische Methode, die eine Liste von SM_TrackDataGroupsDefinitions sortiert
        /// </summary>
        /// <param name="list"></param>
        public static void sm_sort(List<SM_TrackDataGroupsDefinition> list, ListSortDirection direction)
        {
            if (list == null)
                return;

            // List.Sort is not stable, so groups with equal sm_order may come out in either order.
            list.Sort(delegate(SM_TrackDataGroupsDefinition x, SM_TrackDataGroupsDefinition y)
            {
                if (direction == ListSortDirection.Ascending)
                {
                    return x.sm_order.CompareTo(y.sm_order);
                }
                else
                {
                    return y.sm_order.CompareTo(x.sm_order);
                }
            }
            );
        }
        #endregion

    }
}
