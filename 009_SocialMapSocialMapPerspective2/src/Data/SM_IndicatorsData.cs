using System;
using System.Collections.Generic;
using System.Data;
using CALDARIX.Functions;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Die Indikatoren: ihre Definitionen (SM_LoadIndicators) und die an Objekten und Linien
    /// gewählten (Tabelle indicator_case).
    /// </summary>
    public class SM_IndicatorsData
    {
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_IndicatorsData(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_perspectiveData = perspectiveData;
            this.sm_indicators = new List<SM_IndicatorDefinitionModel>();
            this.sm_indicatorGroups = new List<SM_IndicatorGroupDefinition>();
        }

        /// <summary>
        /// Alle Indikatoren
        /// </summary>
        public List<SM_IndicatorDefinitionModel> sm_indicators { get; private set; }

        /// <summary>
        /// Alle Indikatorgruppen
        /// </summary>
        public List<SM_IndicatorGroupDefinition> sm_indicatorGroups { get; private set; }

        private DataTable sm_tableIndicatorCase
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicator_case.ToString()]; }
        }

        /// <summary>
        /// Die Spalte, über die eine Zeile von indicator_case an diesem Element hängt
        /// </summary>
        private static string sm_getColumn(object element)
        {
            return element is SM_RelationLine ? "fk_linescase" : "fk_objectscase";
        }

        /// <summary>
        /// Die an einem Element gewählten Indikatoren
        /// </summary>
        public List<SM_IndicatorResultModel> sm_getResults(SM_SocialMapElementDraft element)
        {
            List<SM_IndicatorResultModel> results = new List<SM_IndicatorResultModel>();
            if (element == null || string.IsNullOrEmpty(element.sm_guid))
            {
                return results;
            }
            foreach (DataRow row in this.sm_tableIndicatorCase.Select(string.Format("{0} = '{1}'", sm_getColumn(element), element.sm_guid)))
            {
                SM_IndicatorDefinitionModel definition = this.sm_indicators.Find(match => StringFunctions.isEqual(match.sm_guid, row["fk_indicators"].ToString()));
                if (definition == null)
                {
                    continue;
                }
                SM_IndicatorResultModel result = new SM_IndicatorResultModel(definition);
                result.sm_guid = row["guid"].ToString();
                result.sm_element = element;
                // der Schieberegler des Indikators ist der Wert des Elementes zu seiner Trackbar
                if (definition.sm_trackDataDefinition != null)
                {
                    result.sm_trackDataResult = element.sm_trackDataResults.Find(match => match.sm_trackDataDefinition != null && match.sm_trackDataDefinition.sm_guid == definition.sm_trackDataDefinition.sm_guid);
                }
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// Wählt einen Indikator an einem Objekt oder einer Linie
        /// </summary>
        /// <param name="element">das Objekt oder die Linie</param>
        /// <param name="definition">der Indikator</param>
        /// <param name="order">Stelle des Indikators am Element</param>
        public SM_IndicatorResultModel sm_add(object element, SM_IndicatorDefinitionModel definition, byte order)
        {
            SM_SocialMapElementDraft draft = element as SM_SocialMapElementDraft;
            SM_IndicatorResultModel result = new SM_IndicatorResultModel(definition);
            result.sm_guid = Guid.NewGuid().ToString();
            result.sm_order = order;
            result.sm_element = draft;

            DataRow row = this.sm_tableIndicatorCase.NewRow();
            row["guid"] = result.sm_guid;
            row[sm_getColumn(element)] = draft.sm_guid;
            row["fk_indicators"] = definition.sm_guid;
            row["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
            this.sm_tableIndicatorCase.Rows.Add(row);
            return result;
        }

        /// <summary>
        /// Entfernt einen gewählten Indikator
        /// </summary>
        /// <returns>false, wenn es ihn nicht gibt</returns>
        public bool sm_remove(SM_IndicatorResultModel result)
        {
            DataRow row = result == null ? null : this.sm_tableIndicatorCase.Rows.Find(result.sm_guid);
            if (row == null)
            {
                return false;
            }
            row.Delete();
            return true;
        }
    }
}
