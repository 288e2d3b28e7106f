/*
 * Holds one generation entry of a case history: the row's own guid, the guid of its history, the
 * generation data it points to, and the generation line drawn for it. sm_loadData fills the first
 * three from a data row, resolving the generation through the genogram data. The name, text and
 * order properties then read through to that generation data, and fall back to empty text or -1
 * when none is loaded.
 */
using System.Linq;
using CALDARIX.Helpers;
using System.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_GenerationResultModel
    {
        #region New Members

        private SM_GenerationModel _sm_generationData;
        /// <summary>
        /// the current loaded GenerationData
        /// </summary>
        public SM_GenerationModel sm_generationData
        {
            get { return _sm_generationData; }
            set { _sm_generationData = value; }
        }

        /// <summary>
        /// Filled from the row's fk_history column by sm_loadData.
        /// </summary>
        private string _sm_historyGuid;

        /// <summary>
        /// the guid of the associated sm_historyModel
        /// </summary>
        public string sm_historyGuid
        {
            get { return _sm_historyGuid; }
            set { _sm_historyGuid = value; }
        }

        private string _sm_guid;
        /// <summary>
        /// the guid of the obj_caseobjektsets row
        /// </summary>
        public string sm_guid
        {
            get { return _sm_guid; }
            set { _sm_guid = value; }
        }

        public string sm_name
        {
            get
            {
                if (_sm_generationData != null)
                {
                    return _sm_generationData.sm_name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string sm_text
        {
            get
            {
                if (_sm_generationData != null)
                {
                    // Reads the generation data's sm_textb value; empty when no generation data is
                    // loaded.
                    return _sm_generationData.sm_textb;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public int sm_order
        {
            get
            {
                if (_sm_generationData != null)
                {
                    return _sm_generationData.sm_order;
                }
                else
                {
                    // Returned when no generation data is loaded.
                    return -1;
                }
            }
        }

        /// <summary>
        /// Not touched by sm_loadData; only the setter assigns it.
        /// </summary>
        private SM_GenerationLine _sm_generationLine;

        /// <summary>
        /// the drawn generationline, this object belongs to
        /// </summary>
        public SM_GenerationLine sm_generationLine
        {
            get { return _sm_generationLine; }
            set { _sm_generationLine = value; }
        }

        /// <summary>
        /// loads the data from an datarow into this.
        /// </summary>
        /// <param name="GenerationCaseRow">datarow from obj_casehistorie</param>
        /// <param name="genogram">the classinstance to query for the real generationobject</param>
        /// <returns>true if succeed</returns>
        public bool sm_loadData(DataRow GenerationCaseRow, SM_GenogramData genogram)
        {
            // A null row fails at once and is written to the debug logbook as an error.
            if (GenerationCaseRow == null)
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, @"GenerationCaseRow is null, Why?");
                return false;
            }

            // Column values are turned into strings with ToString, so a DBNull column becomes an
            // empty string rather than an error.
            this.sm_guid = GenerationCaseRow["guid"].ToString();
            this.sm_historyGuid = GenerationCaseRow["fk_history"].ToString();
            // The generation is looked up by the fk_generations value. If nothing is found, the
            // method logs and returns false, but sm_guid and sm_historyGuid stay set from this row
            // and sm_generationData is left null.
            this.sm_generationData = genogram.sm_getGenerationData(GenerationCaseRow["fk_generations"].ToString());
            if (this.sm_generationData == null)
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, @"GenerationdData is null, Why?");
                return false;
            }

            return true;

        }

        #endregion
    }
}
