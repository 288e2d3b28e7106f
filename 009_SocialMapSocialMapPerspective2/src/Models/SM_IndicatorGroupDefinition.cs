/*
 * Holds one indicator group and the indicator definitions that belong to it. sm_load reads the
 * group's guid and name from a row, selects the group's rows in the indicator-to-group mapping
 * table sorted by displayorder, and loads each indicator from the indicators table. Each indicator
 * that loads is added both to this group's list and to the perspective's shared indicator list.
 * The group's name then serves as the translation key in a fixed namespace: sm_text and
 * toolTipText return the translated strings, or the plain name when translation is off. sm_sort
 * orders lists of groups by sm_order.
 */
namespace SocialMap.SocialMapPerspective2.Models {
    using System;
	using System.Data;
	using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;

    using CALDARIX.Interfaces;
    using CALDARIX.Helpers;
    using CALDARIX.Functions;

    using SocialMap.Core.Data;
    using SocialMap.Core.Interfaces;
    using SocialMap.Core.Models;
    using SocialMap.Core.Controls;
    using SocialMap.Core.Functions;
    using SocialMap.SocialMapPerspective2.Data;
    using SocialMap.SocialMapPerspective2.Interfaces;
    using SocialMap.SocialMapPerspective2.Functions;
    
		
	public class SM_IndicatorGroupDefinition : SM_ModelBase, ITranslate, IxSocialMapPerspectiveData, ILanguage {
        public const string TRANSLATION_NAMESPACE = "socialmap.indicators.groups";

        private string _sm_text;
        private bool _sm_isTranslated;
        private bool _sm_useTranslation = true;
        /// <summary>
        /// Starts empty, so toolTipText returns an empty string until translate runs with
        /// translation on.
        /// </summary>
        private string _sm_toolTipTex = string.Empty;
		
		#region Constructor						
			public SM_IndicatorGroupDefinition() {
                this.sm_indicators = new List<SM_IndicatorDefinitionModel>();
			}
		#endregion
		
		#region Properties			
            public List<SM_IndicatorDefinitionModel> sm_indicators { get; private set; }

            public Language sm_language {
                get { return Language.Instance(); }
            }
		#endregion

        #region IxSocialMapPerspectiveData member
            public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

            /// <summary>
            /// The clone shares the same indicator list instance and the same perspective data.
            /// Adding to one group's indicators therefore changes the other's as well.
            /// </summary>
            public SM_IndicatorGroupDefinition sm_clone() {
                return new SM_IndicatorGroupDefinition() {
                    sm_perspectiveData = this.sm_perspectiveData,
                    sm_guid = this.sm_guid, _sm_name = this.sm_name, _sm_text = this.sm_text, _sm_toolTipTex = this.toolTipText,
                    toolTip = this.toolTip, sm_order = this.sm_order, 
                    sm_indicators = this.sm_indicators, _sm_useTranslation = this.useTranslation, _sm_isTranslated = this.isTranslated
                };
            }
            /// <summary>
            /// sm_perspectiveData must be set first, because its element data supplies the mapping
            /// and indicator tables. Returns false only for a null row. A caught exception is
            /// logged and, unless DebugLogbook.useLog is set, swallowed, so the method still
            /// returns true.
            /// </summary>
            public bool sm_load(DataRow indicatorGroupRow) {
                if (indicatorGroupRow == null) { return false; }

                try {
                    sm_guid = indicatorGroupRow["guid"].ToString();
                    sm_name = indicatorGroupRow["groupname"].ToString();

                    // Single quotes are doubled for the filter expression, e.g. a guid of ab'c
                    // becomes 'ab''c'.
                    DataRow[] indicatorDataRowCollection = sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicators_indicatorgroups_mapping.ToString()].Select("fk_indicatorgroups = '" + sm_guid.Replace("'", "''") + "'", "displayorder ASC");
                    foreach (DataRow dr in indicatorDataRowCollection) {
                        SM_IndicatorDefinitionModel indicator = new SM_IndicatorDefinitionModel(this);
                        indicator.sm_perspectiveData = this.sm_perspectiveData;
                        // Rows.Find looks up the mapping row's fk_indicator against the indicators
                        // table's primary key. Only indicators whose own sm_load succeeds are
                        // kept.
                        if (indicator.sm_load(dr, sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicators.ToString()].Rows.Find(dr["fk_indicator"]))) {
                            // displayorder is copied only when it is stored as a byte, e.g. 4
                            // gives sm_order 4. Any other column type leaves the indicator's order
                            // as it was.
                            if (dr["displayorder"] != DBNull.Value && dr["displayorder"] is byte) { indicator.sm_order = (int)(byte)dr["displayorder"]; }
                            sm_indicators.Add(indicator);

                            sm_perspectiveData.sm_indicatorsData.sm_indicators.Add(indicator);
                        }
                    }

                    // Translation runs after the indicators are added, using the name just read as
                    // the key.
                    this.translate();
                }
                catch (Exception ex) {
                    DebugLogbook.write(ex);
                    if (DebugLogbook.useLog) { throw ex; }
                }
                
                return true;
            }
        #endregion

        #region ITranslate member
            public void translate() {
                _sm_text = sm_language.SM_GetText(translationKey, translationNameSpace);
                _sm_toolTipTex = sm_language.SM_GetToolTipText(translationKey, translationNameSpace);
                _sm_isTranslated = true;
            }

            /// <summary>
            /// The key always follows sm_name, and any value assigned to it is ignored.
            /// </summary>
            public string translationKey {
                get { return sm_name; }
                set { }
            }

            [DefaultValue(true)]
            [Category("Translation")]
            [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
            public bool canUseTranslation {
                get { return TranslateFunctions.canUsetranslation(this); }
            }

            public string sm_text {
                get { return (useTranslation ? _sm_text : sm_name); }
            }

            public bool useTranslation {
                get { return _sm_useTranslation; }
                set { _sm_useTranslation = value; }
            }

            public string translationNameSpace {
                get { return TRANSLATION_NAMESPACE; }
                set { }
            }

            public string toolTipText {
                get { return (useTranslation ? _sm_toolTipTex : sm_name); }
            }

            public bool isTranslated {
                get { return _sm_isTranslated; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public ToolTip toolTip {
                // No tooltip control is kept: reads always return null and writes are dropped.
                get { return null; }
                set { }
            }
        #endregion

        #region Static methods
            /// <summary>
            /// A null list is left alone. The delegate compares sm_order ascending or reversed,
            /// e.g. orders 3, 1, 2 become 1, 2, 3 or 3, 2, 1. List.Sort is not stable, so groups
            /// with equal order may change places.
            /// </summary>
            public static void sm_sort(List<SM_IndicatorGroupDefinition> list, ListSortDirection direction) {
                if (list == null) { return; }

                list.Sort(delegate(SM_IndicatorGroupDefinition x, SM_IndicatorGroupDefinition y) {
                    if (direction == ListSortDirection.Ascending) {
                        return x.sm_order.CompareTo(y.sm_order);
                    }
                    else {
                        return y.sm_order.CompareTo(x.sm_order);
                    }
                });
            }
        #endregion
    }
}
