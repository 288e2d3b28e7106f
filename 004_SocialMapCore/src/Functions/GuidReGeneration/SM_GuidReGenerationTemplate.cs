/*
 * Builds fresh GUIDs for a DataSet and keeps the foreign-key columns that point at them in step,
 * using one SM_GuidReGenerationMatrix per table. Each matrix pairs a table's guid column with the
 * columns in other tables, or in the same table, that hold that guid. sm_generate hands a copy of
 * the input and thirteen of these matrices to SM_GuidReGenerationFactory, runs it and returns the
 * factory's data. The matrices are built lazily and cached in private fields. The lookup methods
 * therefore read the same matrix objects the factory was given, until Dispose clears them.
 */
using System;
using System.Data;
using CALDARIX;
using System.Windows.Forms;

using SocialMap.Core.Data;


namespace SocialMap.Core.Functions.GuidReGeneration
{
    /// <summary>
    /// Holds the cached matrices and the last factory, so one instance ties a sm_generate run to
    /// the later old-to-new GUID lookups on that same instance.
    /// </summary>
    public class SM_GuidReGenerationTemplate : IDisposable
    {

        /// <summary>
        /// Replaced by a new factory on each sm_generate call and cleared by Dispose.
        /// </summary>
        private SM_GuidReGenerationFactory _guidReGenFactory;
        /// <summary>
        /// Every matrix field starts null and is filled by its property getter on first access.
        /// Dispose sets them back to null, and the next access then builds a new matrix.
        /// </summary>
        private SM_GuidReGenerationMatrix _sm_matrixCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixHistoryGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixObjectsCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixLinesGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixLinesAnamnesisGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixObjectsAnamnesisGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixObjectsGroupsCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixCaseHypothesisGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixTrackbarLinesCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixTrackbarObjectsCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixGenerationsCaseGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixDocumentGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixLinesCaseRelationstypesMappingGuid = null;
        private SM_GuidReGenerationMatrix _sm_matrixSymptomsGuid = null;

        /// <summary>
        /// Does no work; each matrix is only created when its property is first read, which
        /// sm_generate does for thirteen of them.
        /// </summary>
        public SM_GuidReGenerationTemplate()
        {
            
        }

        /// <summary>
        /// Returns the factory's sm_reGenerationData, not BaseDataSet itself. The factory works on
        /// a copy, so the rows in BaseDataSet keep their old GUIDs.
        /// </summary>
        public DataSet sm_generate(DataSet BaseDataSet)
        {
            // Switching EnforceConstraints off stops the DataSet from checking unique and
            // foreign-key constraints while key columns are rewritten. It is set on the caller's
            // DataSet, is not restored, and stays false after the method returns.
            BaseDataSet.EnforceConstraints = false;
            // Reading each property here creates any matrix not yet cached, so the matrices the
            // factory fills are the ones kept in the fields. sm_matrixCaseGuid is not in this
            // array.
            this._guidReGenFactory = new SM_GuidReGenerationFactory(BaseDataSet.Copy(), new SM_GuidReGenerationMatrix[] {
                                                                 this.sm_matrixHistoryGuid,         
                                                                 this.sm_matrixObjectsCaseGuid,     
                                                                 this.sm_matrixLinesCaseGuid,       
                                                                 this.sm_matrixLinesAnamnesisGuid,  
                                                                 this.sm_matrixObjectsAnamnesisGuid,
                                                                 this.sm_matrixObjectsGroupsCaseGuid,
                                                                 this.sm_matrixGenerationsCaseGuid,
                                                                 this.sm_matrixDocumentGuid,
                                                                 this.sm_matrixLinesCaseRelationstypesMappingGuid,
                                                                 this.sm_matrixSymtomsGuid,
                                                                 this.sm_matrixCaseHypothesisGuid,
                                                                 this.sm_matrixTrackbarLinesCaseGuid,
                                                                 this.sm_matrixTrackbarObjectsCaseGuid }
                );
            // Runs the regeneration over the copied data with the matrices above. The result is
            // read on the next line, so this call must come first.
            this._guidReGenFactory.sm_exec();

            // Each call builds a new factory, so the returned DataSet reflects only this run.
            return this._guidReGenFactory.sm_reGenerationData;
        }

        /// <summary>
        /// Looks up OldGuid in the matrix's sm_replacements and returns null when it is absent,
        /// instead of failing on the missing key. For example, if sm_replacements maps "A" to "B",
        /// passing "A" returns "B" and passing "C" returns null.
        /// </summary>
        public string sm_getNewGuidFrom(SM_GuidReGenerationMatrix matrix, string OldGuid)
        {
            if (!matrix.sm_replacements.ContainsKey(OldGuid))
                return null;
            else
               return matrix.sm_replacements[OldGuid];
            
        }
        /// <summary>
        /// Reads from the cached history matrix, the only one whose sm_saveReplacements is set to
        /// true. After Dispose the getter builds a new, empty history matrix.
        /// </summary>
        public string sm_getNewHistoryGuid(string OldHistoryGuid)
        {
            return this.sm_getNewGuidFrom(this.sm_matrixHistoryGuid, OldHistoryGuid);
        }

        #region Matrixes

        /// <summary>
        /// Maps cases.guid to the single column history.fk_cases that holds it.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixCaseGuid
        {
            get
            {
                if (this._sm_matrixCaseGuid == null)
                {
                    this._sm_matrixCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.cases, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.history,"fk_cases")
                    });

                }
                return _sm_matrixCaseGuid;
            }
        }

        /// <summary>
        /// Maps history.guid to the fk_history column of six tables: case_hypothesis, objects_case,
        /// generations_case, documents, objectsgroups_case and lines_case.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixHistoryGuid
        {
            get
            {
                if (this._sm_matrixHistoryGuid == null)
                {
                    this._sm_matrixHistoryGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.history, "guid"),
                        new SM_TableColumn[] { new SM_TableColumn(SM_DataTables.case_hypothesis, "fk_history"),    
                                                new SM_TableColumn(SM_DataTables.objects_case,"fk_history"),
                                                new SM_TableColumn(SM_DataTables.generations_case, "fk_history"),
                                                new SM_TableColumn(SM_DataTables.documents, "fk_history"),
                                                new SM_TableColumn(SM_DataTables.objectsgroups_case, "fk_history"),
                                                new SM_TableColumn(SM_DataTables.lines_case,"fk_history"),
                    });
                    // Set once, only when the matrix is first created, and on this matrix alone.
                    // sm_getNewHistoryGuid reads this matrix's sm_replacements.
                    this._sm_matrixHistoryGuid.sm_saveReplacements = true;

                }
                return this._sm_matrixHistoryGuid;
            }
        }

        /// <summary>
        /// Maps objects_case.guid to thirteen referencing columns. Two of them, fk_container and
        /// fk_orginal, are in objects_case itself, so that table points at its own rows. Three are
        /// in lines_case: the start, end and container references.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixObjectsCaseGuid
        {
            get
            {
                if (this._sm_matrixObjectsCaseGuid == null)
                {
                    this._sm_matrixObjectsCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.objects_case, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.objects_case,"fk_container"),
                            new SM_TableColumn(SM_DataTables.objects_anamnesis,"fk_objectscase"),
                            new SM_TableColumn(SM_DataTables.objects_case,"fk_orginal"),               
                            new SM_TableColumn(SM_DataTables.lines_case,"fk_startobjectscase"),        
                            new SM_TableColumn(SM_DataTables.lines_case, "fk_endobjectscase"),     
                            new SM_TableColumn(SM_DataTables.lines_case, "fk_container"),          
                            new SM_TableColumn(SM_DataTables.symptoms, "fk_objectscase"),          
                            new SM_TableColumn(SM_DataTables.symptoms, "fk_symptom_objectscase"),
                            new SM_TableColumn(SM_DataTables.trackbars_objectscase,"fk_objectscase"), 
                            new SM_TableColumn(SM_DataTables.documents, "fk_objectscase"),
                            new SM_TableColumn(SM_DataTables.indicator_case,"fk_objectscase"),
                            new SM_TableColumn(SM_DataTables.objectscase_objectsgroupscase_mapping,"fk_objectscase")
                        });
                }
                return this._sm_matrixObjectsCaseGuid;
            }
        }

        /// <summary>
        /// Built into the field _sm_matrixLinesGuid even though the property is named
        /// sm_matrixLinesCaseGuid. lines_case refers to itself through fk_parentlinescase and
        /// fk_original, and four other tables refer to it.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixLinesCaseGuid
        {
            get
            {
                if (this._sm_matrixLinesGuid == null)
                {
                    this._sm_matrixLinesGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.lines_case, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.lines_case,"fk_parentlinescase"),
                            new SM_TableColumn(SM_DataTables.lines_case,"fk_original"),
                            new SM_TableColumn(SM_DataTables.lines_anamnesis,"fk_linescase"),
                            new SM_TableColumn(SM_DataTables.linescase_realationtypes_mapping,"fk_linescase"),
                            new SM_TableColumn(SM_DataTables.trackbars_linescase,"fk_linescase"),
                            new SM_TableColumn(SM_DataTables.indicator_case,"fk_linescase"),
                        });
                }
                return this._sm_matrixLinesGuid;
            }
        }
        /// <summary>
        /// Gives only the lines_anamnesis guid column. Its list of referencing columns holds a
        /// single SM_DataTables.None entry with an empty column name rather than a real table
        /// column. Several later matrices use the same pattern.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixLinesAnamnesisGuid
        {
            get
            {
                if (this._sm_matrixLinesAnamnesisGuid == null)
                {
                    this._sm_matrixLinesAnamnesisGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.lines_anamnesis, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixLinesAnamnesisGuid;
            }
        }
        /// <summary>
        /// Gives only objects_anamnesis.guid, with the same single SM_DataTables.None entry as its
        /// list of referencing columns.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixObjectsAnamnesisGuid
        {
            get
            {
                if (this._sm_matrixObjectsAnamnesisGuid == null)
                {
                    this._sm_matrixObjectsAnamnesisGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.objects_anamnesis, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixObjectsAnamnesisGuid;
            }
        }
        /// <summary>
        /// Only objectscase_objectsgroupscase_mapping.fk_objectsgroupscase points to group rows.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixObjectsGroupsCaseGuid
        {
            get
            {
                if (this._sm_matrixObjectsGroupsCaseGuid == null)
                {
                    // The mapping table column is the only reference listed, so no other column is
                    // updated when group GUIDs change.
                    this._sm_matrixObjectsGroupsCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.objectsgroups_case, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.objectscase_objectsgroupscase_mapping,"fk_objectsgroupscase")
                        });
                }
                return this._sm_matrixObjectsGroupsCaseGuid;
            }
        }
        /// <summary>
        /// Gives only case_hypothesis.guid. That table's fk_history column is covered by the
        /// history matrix, not here.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixCaseHypothesisGuid
        {
            get
            {
                if (this._sm_matrixCaseHypothesisGuid == null)
                {
                    this._sm_matrixCaseHypothesisGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.case_hypothesis, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixCaseHypothesisGuid;
            }
        }
        /// <summary>
        /// Gives only trackbars_linescase.guid. That table's fk_linescase column is updated through
        /// the lines_case matrix.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixTrackbarLinesCaseGuid
        {
            get
            {
                if (this._sm_matrixTrackbarLinesCaseGuid == null)
                {
                    this._sm_matrixTrackbarLinesCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.trackbars_linescase, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixTrackbarLinesCaseGuid;
            }
        }
        /// <summary>
        /// Gives only trackbars_objectscase.guid. That table's fk_objectscase column is updated
        /// through the objects_case matrix.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixTrackbarObjectsCaseGuid
        {
            get
            {
                if (this._sm_matrixTrackbarObjectsCaseGuid == null)
                {
                    this._sm_matrixTrackbarObjectsCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.trackbars_objectscase, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixTrackbarObjectsCaseGuid;
            }
        }
        /// <summary>
        /// Maps generations_case.guid to objects_case.fk_generationscase, the one column listed as
        /// holding it.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixGenerationsCaseGuid
        {
            get
            {
                if (this._sm_matrixGenerationsCaseGuid == null)
                {
                    this._sm_matrixGenerationsCaseGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.generations_case, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.objects_case,"fk_generationscase")
                        });
                }
                return this._sm_matrixGenerationsCaseGuid;
            }
        }
        /// <summary>
        /// Gives only documents.guid. The document row's fk_history and fk_objectscase columns are
        /// handled by the history and objects_case matrices.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixDocumentGuid
        {
            get
            {
                if (this._sm_matrixDocumentGuid == null)
                {
                    this._sm_matrixDocumentGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.documents, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixDocumentGuid;
            }
        }
        /// <summary>
        /// Gives only linescase_realationtypes_mapping.guid. Its fk_linescase column is listed
        /// under the lines_case matrix.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixLinesCaseRelationstypesMappingGuid
        {
            get
            {
                if (this._sm_matrixLinesCaseRelationstypesMappingGuid == null)
                {
                    this._sm_matrixLinesCaseRelationstypesMappingGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.linescase_realationtypes_mapping, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixLinesCaseRelationstypesMappingGuid;
            }
        }
        /// <summary>
        /// Backed by _sm_matrixSymptomsGuid. Gives only symptoms.guid. The two object columns in
        /// symptoms are listed under the objects_case matrix.
        /// </summary>
        public SM_GuidReGenerationMatrix sm_matrixSymtomsGuid
        {
            get
            {
                if (this._sm_matrixSymptomsGuid == null)
                {
                    this._sm_matrixSymptomsGuid = new SM_GuidReGenerationMatrix(
                        new SM_TableColumn(SM_DataTables.symptoms, "guid"),
                        new SM_TableColumn[] {
                            new SM_TableColumn(SM_DataTables.None,string.Empty)
                        });
                }
                return this._sm_matrixSymptomsGuid;
            }
        }
        
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases nothing beyond dropping references. After this call, reading a property builds
        /// a new matrix, so replacements stored during an earlier sm_generate can no longer be
        /// looked up.
        /// </summary>
        public void Dispose()
        {

            this._sm_matrixCaseGuid = null;
            this._sm_matrixCaseHypothesisGuid = null;
            this._sm_matrixDocumentGuid = null;
            this._sm_matrixGenerationsCaseGuid = null;
            this._sm_matrixHistoryGuid = null;
            this._sm_matrixLinesAnamnesisGuid = null;
            this._sm_matrixLinesCaseRelationstypesMappingGuid = null;
            this._sm_matrixLinesGuid = null;
            this._sm_matrixObjectsAnamnesisGuid = null;
            this._sm_matrixObjectsCaseGuid = null;
            this._sm_matrixObjectsGroupsCaseGuid = null;
            this._sm_matrixSymptomsGuid = null;
            this._sm_matrixTrackbarLinesCaseGuid = null;
            this._sm_matrixTrackbarObjectsCaseGuid = null;
            // Dropping the factory also drops this instance's reference to the copied DataSet it
            // worked on.
            this._guidReGenFactory = null;

        }

        #endregion
    }
}
