/*
 * Keeps the genogram's generation lines in step with two tables of the shared element DataSet.
 * Rows in generations_case record which generation definition exists at which history moment, and
 * the fk_generationscase column of objects_case links each object to one of those rows.
 * Definitions sit in the in-memory sm_generationData list and drawn lines in sm_generationLines,
 * matched to rows by the guid of the generations_case row. Every change to the rows is announced
 * through four events. Nothing in this class adds to sm_generationLines; it only searches and
 * removes from it, so new lines come from subscribers of sm_generationAdd or other callers.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using SocialMap.Core.Data;
    using SocialMap.Core.Interfaces;
    using SocialMap.Core.Models;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Models;
    using SocialMap.Core.Functions;

    public class SM_GenogramData
    {
        /// <summary>
        /// Owner of the element DataSet, user data and object list that every table access below
        /// goes through.
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>
        /// Generation definitions, searched by guid or by order; filled by callers through the
        /// public getter.
        /// </summary>
        private List<SM_GenerationModel> _sm_generationData = new List<SM_GenerationModel>();
        /// <summary>
        /// Drawn lines, one per generations_case row, looked up by row guid or by definition guid.
        /// </summary>
        private List<SM_GenerationLine> _sm_generationLines = new List<SM_GenerationLine>();


        #region events

        public event SM_ObjektAddToGeneration sm_objektAddToGeneration;       // to add a new object to a generation

        public event SM_ObjektRemovedFromGeneration sm_objektRemovedFromGeneration; // to remove the objekt from the generation

        public event SM_GenerationAdd sm_generationAdd;

        public event SM_GenerationRemoved sm_generationRemoved;

        /// <summary>
        /// Counts subscribed handlers over all four events, so a caller can see whether subscribers
        /// were attached or detached; e.g. two generation-added handlers and one object-added
        /// handler give 3.
        /// </summary>
        public int sm_eventCheck()
        {
            int result = 0;

            if (this.sm_generationAdd != null)
            {
                var events = this.sm_generationAdd.GetInvocationList();

                result += (events as Array).Length;
            }

            if (this.sm_generationRemoved != null)
            {
                var events = this.sm_generationRemoved.GetInvocationList();

                result += (events as Array).Length;
            }

            if (this.sm_objektAddToGeneration != null)
            {
                var events = this.sm_objektAddToGeneration.GetInvocationList();

                result += (events as Array).Length;
            }

            if (this.sm_objektRemovedFromGeneration != null)
            {
                var events = this.sm_objektRemovedFromGeneration.GetInvocationList();

                result += (events as Array).Length;
            }

            return result;
        }


        /// <summary>
        /// True only when both object events have handlers; the generation events are not checked.
        /// </summary>
        public bool sm_hasCustomEvents()
        {

            if (this.sm_objektAddToGeneration != null &&
                this.sm_objektRemovedFromGeneration != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each raiser checks for null first, because invoking an event with no subscribers would
        /// throw NullReferenceException.
        /// </summary>
        protected void sm_onGenerationAdd(SM_GenerationResultModel Generation)
        {
            if (this.sm_generationAdd != null)
            {
                this.sm_generationAdd(Generation);
            }
        }

        protected void sm_onGenerationRemoved(SM_GenerationLine Generation)
        {
            if (this.sm_generationRemoved != null)
            {
                this.sm_generationRemoved(Generation);
            }
        }

        protected void sm_onObjektRemovedFromGeneration(SM_Objekte objekt, SM_GenerationLine Generation)
        {
            if (this.sm_objektRemovedFromGeneration != null)
            {
                this.sm_objektRemovedFromGeneration(objekt, Generation);
            }
        }


        /// <summary>
        /// x is passed through unchanged; sm_removeObjektFromGeneration supplies -1, but that call
        /// takes the unlink branch, so -1 never reaches this event.
        /// </summary>
        protected void sm_onObjektAddToGeneration(SM_Objekte objekt, SM_GenerationLine Generation, int x)
        {
            if (this.sm_objektAddToGeneration != null)
            {
                this.sm_objektAddToGeneration(objekt, Generation, x);
            }
        }
        #endregion

        public SM_GenogramData(SM_SocialMapPerspectiveData perspectiveData)
        {
            sm_perspectiveData = perspectiveData;
        }

        private DataSet sm_elementDaten
        {
            get
            {
                return sm_perspectiveData.sm_elementData;
            }
        }

        /// <summary>
        /// Looked up by name on each access; Rows.Find on this table needs its primary key to be
        /// set.
        /// </summary>
        private DataTable sm_tableGenerationCase
        {
            get
            {
                return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.generations_case.ToString()];
            }
        }

        public DataTable sm_tableObjectsCase
        {
            get
            {
                return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_case.ToString()];
            }
        }

        public List<SM_GenerationLine> sm_generationLines
        {
            get
            {
                return _sm_generationLines;
            }
        }

        /// <summary>
        /// Marks the result's generations_case row deleted, then drops the line built from its
        /// definition and raises sm_generationRemoved. Returns false when the result is null, its
        /// row is missing, or no line matches its definition; in that last case the row has already
        /// been marked deleted.
        /// </summary>
        public bool sm_removeGeneration(SM_GenerationResultModel generationdResult, string HistoryGuid)
        {

            if (generationdResult == null)
            {
                return false;
            }


            DataRow currentRow = this.sm_tableGenerationCase.Rows.Find(generationdResult.sm_guid);

            if (currentRow == null)
            {
                return false;
            }

            currentRow.Delete();

            SM_GenerationLine GenLine = this.sm_getGenerationLine(generationdResult.sm_generationData);

            if (GenLine == null)
            {
                return false;
            }

            sm_generationLines.Remove(GenLine);
            this.sm_onGenerationRemoved(GenLine);

            return true;
        }

        public List<SM_GenerationModel> sm_generationData
        {
            get
            {
                return _sm_generationData;
            }
        }

        /// <summary>
        /// Returns the first definition with this guid, or null when none matches.
        /// </summary>
        public SM_GenerationModel sm_getGenerationData(string guid)
        {
            return this._sm_generationData.Find(gd => gd.sm_guid == guid);
        }

        /// <summary>
        /// Existing rows for the history moment are re-announced in generation order; only when
        /// there are none and the standard-lines switch is on are the standard definitions created,
        /// each as a new row.
        /// </summary>
        public void sm_createGenerations(string historyguid)
        {


            List<SM_GenerationResultModel> CaseGenerations = this.sm_getCaseGenerations(historyguid);

            if (CaseGenerations == null || CaseGenerations.Count == 0)
            {
                if (SM_Variablen.GENERATIONLINES_CREATE_STANDARDLINES)
                {
                    List<SM_GenerationModel> GenerationModels = this.sm_getStandardGenerationData();

                    for (int i = 0; i < GenerationModels.Count; i++)
                    {
                        this.sm_createGeneration(GenerationModels[i], historyguid);
                    }

                    GenerationModels = null;
                }
            }
            else
            {
                // Existing rows get no new row, only the add event, so subscribers can draw them
                // again.
                for (int i = 0; i < CaseGenerations.Count; i++)
                {
                    this.sm_onGenerationAdd(CaseGenerations[i]);
                }
            }

            CaseGenerations = null;
        }

        /// <summary>
        /// Adds one generations_case row for a definition at a history moment and raises
        /// sm_generationAdd with a new result model keyed by a fresh Guid; nothing happens when a
        /// row for the same definition and history already exists.
        /// </summary>
        public void sm_createGeneration(SM_GenerationModel generationdata, string HistoryGuid)
        {

            //dont add two generations at one historymoment
            if (this.sm_tableGenerationCase.Select(string.Format("fk_generations = '{0}' AND fk_history='{1}'",
                                            sm_escapeFilterValue(generationdata.sm_guid), sm_escapeFilterValue(HistoryGuid))).Length > 0)
            {

                return;
            }

            SM_GenerationResultModel GenerationResult = new SM_GenerationResultModel();

            GenerationResult.sm_generationData = generationdata;
            GenerationResult.sm_guid = Guid.NewGuid().ToString();
            GenerationResult.sm_historyGuid = HistoryGuid;


            DataRow newGenerationCaseRow = this.sm_tableGenerationCase.NewRow();

            newGenerationCaseRow["guid"] = GenerationResult.sm_guid;
            newGenerationCaseRow["fk_history"] = GenerationResult.sm_historyGuid;
            newGenerationCaseRow["fk_generations"] = GenerationResult.sm_generationData.sm_guid;
            newGenerationCaseRow["fk_container"] = "11111111-1111-1111-1111-111111111111"; // dummy value -> must be check in sql script "fk_container can not be null
            // Stamps the row with the logged-in user's guid.
            newGenerationCaseRow["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;
            newGenerationCaseRow["generationtext"] = GenerationResult.sm_generationData.sm_text;

            // The row is in the table before the event, so a handler that searches
            // generations_case for this guid finds it.
            sm_tableGenerationCase.Rows.Add(newGenerationCaseRow);

            //we add the GenerationModels 
            this.sm_onGenerationAdd(GenerationResult);

        }

        /// <summary>
        /// Links an object to a line by writing the line's guid to the object's fk_generationscase,
        /// or unlinks it when genline is null. Throws when the object has no objects_case row, on
        /// the unlink path as well.
        /// </summary>
        public void sm_addObjektToGeneration(SM_GenerationLine genline, SM_Objekte objekt, int x)
        {

            DataRow objektData = this.sm_tableObjectsCase.Rows.Find(objekt.sm_guid);


            if (objektData == null)
            {
                throw new NullReferenceException("Coudn't find row for this objekt in objects_case");
            }

            if (genline != null)
            {

                //add link 

                objektData["fk_generationscase"] = genline.sm_guid;

                // Raised after the link is written, so handlers see the new value.
                this.sm_onObjektAddToGeneration(objekt, genline, x);



            }
            else //or remove link
            {

                //remove
                this.sm_onObjektRemovedFromGeneration(objekt, this.sm_getGenerationLine(objekt));

                // Cleared only after the removal event, because sm_getGenerationLine(objekt) above
                // finds the old line through this very column; clearing it first would pass null
                // to handlers.
                objektData["fk_generationscase"] = DBNull.Value;
            }

            objektData = null;
        }

        /// <summary>
        /// Unlink shortcut; -1 is an x the unlink branch ignores.
        /// </summary>
        public void sm_removeObjektFromGeneration(SM_Objekte objekt)
        {
            this.sm_addObjektToGeneration(null, objekt, -1);
        }

        /// <summary>
        /// True when any current line was built from this definition; false for null.
        /// </summary>
        public bool sm_existsGenerationLine(SM_GenerationModel gd)
        {
            return this.sm_getGenerationLine(gd) != null;
        }

        /// <summary>
        /// Unlinks each of the line's objects (each raising sm_objektRemovedFromGeneration), raises
        /// sm_generationRemoved, then marks its generations_case row deleted. Throws
        /// InvalidDataException when sm_isAlive reports the line as gone and NullReferenceException
        /// when its row is missing; unlike sm_removeGeneration it leaves the line in
        /// sm_generationLines.
        /// </summary>
        public void sm_removeGenerationLine(SM_GenerationLine genline)
        {

            if (!SM_SocialMapElementDraft.sm_isAlive(genline))
            {
                throw new System.IO.InvalidDataException("the generationline ist allready died");
            }

            //remove all objekt links for this generation
            for (int i = 0; i < genline.sm_objekte.Count; i++)
            {
                this.sm_removeObjektFromGeneration(genline.sm_objekte[i]);
            }

            //remove knownGenerations item 
            DataRow currentRow = this.sm_tableGenerationCase.Rows.Find(genline.sm_guid);


            if (currentRow == null)
            {
                throw new NullReferenceException("Coudn't find row in " + SM_DataTables.generations_case.ToString());
            }

            //we send the event before we delete the datarow, in case the event changes something in the datarow


            this.sm_onGenerationRemoved(genline);

            // Delete only marks the row, which leaves the table on AcceptChanges, or at once if
            // the row was added and never accepted.
            currentRow.Delete();

            currentRow = null;

        }
        /// <summary>
        /// returns the Generationsinformations for the relevant information send as string
        /// </summary>
        /// <param name="order">-1 for new Generation on the right , all other values for generations in the history</param>
        public SM_GenerationModel sm_getGenerationData(int order)
        {

            return this._sm_generationData.Find(gd => gd.sm_order == order);
        }

        /// <summary>
        /// Two steps: the object's objects_case row gives a generations_case guid, which is then
        /// matched against line guids; null when the column is unset or no line has that guid.
        /// </summary>
        public SM_GenerationLine sm_getGenerationLine(SM_Objekte objekt)
        {
            DataRow objektData = this.sm_tableObjectsCase.Rows.Find(objekt.sm_guid);

            if (objektData == null)
            {
                throw new NullReferenceException("Coudn't find row for this objekt in objects_case");
            }

            // Covers a null value, an empty string and DBNull; DBNull.ToString() is already empty,
            // so the second test catches it before the third.
            if (objektData["fk_generationscase"] == null ||
               objektData["fk_generationscase"].ToString() == string.Empty ||
               objektData["fk_generationscase"] == DBNull.Value)
            {
                return null;
            }

            return this.sm_getGenerationLine(objektData["fk_generationscase"].ToString());
        }

        /// <summary>
        /// Returns the first line whose result was built from a definition with the same guid, or
        /// null.
        /// </summary>
        public SM_GenerationLine sm_getGenerationLine(SM_GenerationModel generationdata)
        {
            if (generationdata == null)
            {
                return null;
            }

            return this.sm_generationLines.Find(line =>
            {
                return line.sm_generationResult.sm_generationData.sm_guid == generationdata.sm_guid;

            }
            );
        }

        public SM_GenerationLine sm_getGenerationLine(string generationCaseGuid)
        {
            return this.sm_generationLines.Find(match => match.sm_guid == generationCaseGuid);
        }

        /// <summary>
        /// Standard definitions sorted ascending by sm_order, e.g. orders 2, 0, 1 come back as 0,
        /// 1, 2; FindAll returns a new list, so sorting leaves sm_generationData untouched.
        /// </summary>
        public List<SM_GenerationModel> sm_getStandardGenerationData()
        {

            List<SM_GenerationModel> result = this._sm_generationData.FindAll(gd => gd.sm_standard);
            result.Sort((x, y) =>
            {
                return x.sm_order.CompareTo(y.sm_order);
            });

            return result;

        }

        /// <summary>
        /// Reads each generations_case row for a history moment, keeps those whose sm_loadData
        /// returns true and sorts them by their definition's sm_order; the result is empty, not
        /// null, when nothing matches.
        /// </summary>
        public List<SM_GenerationResultModel> sm_getCaseGenerations(string historyguid)
        {

            List<SM_GenerationResultModel> result = new List<SM_GenerationResultModel>();
            SM_GenerationResultModel currentGeneration;

            // Quotes are doubled for the filter expression, e.g. a'b becomes a''b, so the value
            // stays one string literal.
            DataRow[] rows = sm_tableGenerationCase.Select("fk_history='" + sm_escapeFilterValue(historyguid) + "'");

            for (int i = 0; i < rows.Length; i++)
            {
                currentGeneration = new SM_GenerationResultModel();

                if (currentGeneration.sm_loadData(rows[i], this))
                {
                    result.Add(currentGeneration);
                }
            }

            currentGeneration = null;
            rows = null;

            //order by generation order

            result.Sort((x, y) =>
            {
                return x.sm_generationData.sm_order.CompareTo(y.sm_generationData.sm_order);
            });

            return result;
        }

        public bool sm_existsGenogramCopyOf(SM_Objekte objekt)
        {
            return this.sm_getGenogramCopyOf(objekt) != null;
        }

        /// <summary>
        /// Returns the first genogram-style object sharing the given object's original, or null;
        /// the given object's sm_original is dereferenced, so it must not be null.
        /// </summary>
        public SM_Objekte sm_getGenogramCopyOf(SM_Objekte objekt)
        {
            string SearchString = objekt.sm_original.sm_guid;

            return this.sm_perspectiveData.sm_objektsData.sm_objekts.Find((child) =>
                    {
                        return (child.sm_viewStyle == SM_ViewStyles.Genogram && child.sm_original.sm_guid == SearchString);
                    });
        }

        /// <summary>
        /// Null passes through, and the filters then format it as an empty literal.
        /// </summary>
        private static string sm_escapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private string _TempSearchString;
    }
}
