/*
 * Replaces GUID strings in a DataSet with freshly generated GUIDs and carries each change into the
 * columns that reference it. Each matrix names one primary table and column plus a list of
 * secondary table and column pairs. sm_exec walks the matrices in order and gives each primary row
 * a new GUID. It can record the old-to-new pair in the matrix's replacement dictionary. It then
 * rewrites matching secondary cells and finally the primary cell. A missing table or column, or a
 * column that is not string-typed, is skipped without error.
 */
using System;
using System.Collections.Generic;

using System.Data;


namespace SocialMap.Core.Functions.GuidReGeneration
{
    public class SM_GuidReGenerationFactory
    {
        /// <summary>
        /// Changed in place; sm_reGenerationData returns this same DataSet after sm_exec.
        /// </summary>
        private DataSet _sm_reGenerationData;
        private String _NewHistoryGuid = String.Empty;

        /// <summary>
        /// List order matters: a later matrix sees values already rewritten by earlier ones.
        /// </summary>
        private List<SM_GuidReGenerationMatrix> _sm_guidMatrixes = new List<SM_GuidReGenerationMatrix>(); 

        /// <summary>
        /// With no matrices passed, sm_exec does nothing.
        /// </summary>
        public SM_GuidReGenerationFactory(DataSet ToReGeneration, params SM_GuidReGenerationMatrix [] matrixes)
        {
            this._sm_reGenerationData = ToReGeneration;
            this._sm_guidMatrixes.AddRange(matrixes);
        }

        public DataSet sm_reGenerationData { get { return _sm_reGenerationData; } }

        public void sm_exec()
        {
            string newlydGuid = string.Empty;
            string currentGuid = string.Empty;

            for (int j = 0; j < _sm_guidMatrixes.Count; j++)
            {
                SM_GuidReGenerationMatrix matrix = _sm_guidMatrixes[j];

                if (_sm_reGenerationData.Tables.Contains(matrix.sm_primary.sm_table))
                {
                    if ((_sm_reGenerationData.Tables[matrix.sm_primary.sm_table].Columns.Contains(matrix.sm_primary.sm_column)))
                    {
                        // A column typed as Guid rather than string is skipped entirely.
                        if (_sm_reGenerationData.Tables[matrix.sm_primary.sm_table].Columns[matrix.sm_primary.sm_column].DataType == typeof(string))
                        {
                            for (int i = 0; i < _sm_reGenerationData.Tables[matrix.sm_primary.sm_table].Rows.Count; i++)
                            {
                                DataRow row = _sm_reGenerationData.Tables[matrix.sm_primary.sm_table].Rows[i];

                                // A DBNull cell yields an empty string here, so secondary rows
                                // holding an empty string are matched too.
                                currentGuid = row[matrix.sm_primary.sm_column].ToString();
                                // Each row gets its own new GUID, so two primary rows sharing a
                                // value receive different replacements.
                                newlydGuid = Guid.NewGuid().ToString();

                                if (matrix.sm_saveReplacements)
                                {
                                    // A repeated old value overwrites the earlier entry, so the
                                    // dictionary keeps only the last replacement made for it.
                                    if (!matrix.sm_replacements.ContainsKey(currentGuid))
                                    {
                                        matrix.sm_replacements.Add(currentGuid, newlydGuid);
                                    }
                                    else
                                    {
                                        matrix.sm_replacements[currentGuid] = newlydGuid;
                                    }
                                }

                                // Secondary cells are matched against currentGuid, the old value
                                // held before this row's primary cell changes.
                                for (int k = 0; k < _sm_guidMatrixes[j].sm_secondaries.Count; k++)
                                {
                                    if (_sm_reGenerationData.Tables.Contains(_sm_guidMatrixes[j].sm_secondaries[k].sm_table))
                                    {
                                        if (_sm_reGenerationData.Tables[_sm_guidMatrixes[j].sm_secondaries[k].sm_table].Columns.Contains(_sm_guidMatrixes[j].sm_secondaries[k].sm_column))
                                        {
                                            if (_sm_reGenerationData.Tables[_sm_guidMatrixes[j].sm_secondaries[k].sm_table].Columns[_sm_guidMatrixes[j].sm_secondaries[k].sm_column].DataType == typeof(string))
                                            {
                                                // Single quotes in the value are doubled for the
                                                // filter syntax, so a value O'x becomes 'O''x'
                                                // inside the expression.
                                                DataRow[] secondaryRows = _sm_reGenerationData.Tables[_sm_guidMatrixes[j].sm_secondaries[k].sm_table].Select(_sm_guidMatrixes[j].sm_secondaries[k].sm_column + " = '" + currentGuid.Replace("'", "''") + "'");
                                                if (secondaryRows.Length != 0)
                                                {
                                                    for (int l = 0; l < secondaryRows.Length; l++)
                                                    {
                                                        secondaryRows[l][_sm_guidMatrixes[j].sm_secondaries[k].sm_column] = newlydGuid;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                // The primary cell is replaced only after every secondary
                                // reference has been redirected.
                                row[matrix.sm_primary.sm_column] = newlydGuid;
                            }
                        }
                    }
                }
            }
        }
    }
}
