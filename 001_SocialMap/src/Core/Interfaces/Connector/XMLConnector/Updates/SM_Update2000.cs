using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Models;
using System.Collections;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    /// <summary>
    /// Aktualisierung auf Version 2.0.0.0
    /// </summary>
    class SM_Update2000 : IXMLFileUpdater
    {
        /// <summary>
        /// Assigned at the start of sm_update and read by all helper routines, which therefore only
        /// work while sm_update runs.
        /// </summary>
        private DataSet _DataSet;
        /// <summary>
        /// Cache behind sm_perspectiveData; null until that property is first read.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        #region IXMLFileUpdater Members
        public Version sm_version
        {
            get { return new Version(2, 0, 0, 0); }
        }

        /// <summary>
        /// Must be assigned before sm_update; the socialmap table schema, relation types, current
        /// version guid and perspective data all come from here.
        /// </summary>
        public SM_Data sm_core { get; set; }

        /// <summary>
        /// Methode je datei update aufzurufen.
        /// DataSet-Container ist eine temporäre Kopie
        /// </summary>
        /// <param name="daten">Dataset welches aktualisert werden soll</param>
        public void sm_update(DataSet daten)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            // Stored first because sm_addTableSocialMap and every table routine work through
            // _DataSet.
            _DataSet = daten;
            _DataSet.BeginInit();
            // Runs before the loop, so the added socialmap table is also visited and falls into
            // the final else branch.
            this.sm_addTableSocialMap();              
            // Tables.Count is read again on every pass, so tables appended during the loop, such
            // as the relation types mapping table, are visited too and only get AcceptChanges.
            for (int i = 0; i < daten.Tables.Count; i++)
            {
                if (daten.Tables[i].TableName == SM_DataTables.cases.ToString())
                {
                    sm_updateTableCases(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.lines_case.ToString())
                {
                    sm_udateTableLinesCase(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.history.ToString())
                {
                    sm_updateTableHistory(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.trackbars_objectscase.ToString())
                {
                    sm_updateTableObjectsTrackbars(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.trackbars_linescase.ToString())
                {
                    sm_updateTableLinesTrackbars(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.lines_anamnesis.ToString())
                {
                    sm_udateTableLinesRelationTypesMapping(daten.Tables[i]);
                }
                else if (daten.Tables[i].TableName == SM_DataTables.objects_case.ToString())
                {
                    sm_updateTableObjectsCase(daten.Tables[i]);
                }
                else
                {
                    // Tables with no 2.0 changes only have their pending edits committed.
                    daten.Tables[i].AcceptChanges();
                }
            }            
            _DataSet.EndInit();
            // Commits all edits at once; rows marked with Delete() by the relation types routine
            // are removed here.
            _DataSet.AcceptChanges();
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        /// <summary>
        /// Read once from sm_core's extension data by a fixed key and then cached; the as-cast
        /// gives null when the stored entry has another type.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                    _sm_perspectiveData = sm_core.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                return _sm_perspectiveData;
            }
        }
        #endregion

        #region Trackbars
        /// <summary>
        /// Hides line trackbars that duplicate a lines_anamnesis setting. Only rows that are
        /// visible on screen and hold the value 50 are checked. When their definition changes color
        /// or thickness and the same line has a lines_anamnesis row with the matching property and
        /// value, visible_on_screen is set to false. Without a lines_anamnesis table nothing is
        /// changed.
        /// </summary>
        private void sm_updateTableLinesTrackbars(DataTable dataTable)
        {
            if (!this._DataSet.Tables.Contains(SM_DataTables.lines_anamnesis.ToString()))
                return;
            // The empty filter selects every row, and sorting by definition key groups equal keys
            // so the single cached definition below is reused; for keys A, A, B only two lookups
            // are made instead of three.
            DataRow[] rows = dataTable.Select("", "fk_trackbarproperties ASC");
            DataRow[] mapping_rows;
            SM_TrackDataDefinition definition = null;
            string fklinescase, fktrackbardefinition;
            for (int i = 0; i < rows.Length; i++)
            {
                // DBNull is tested first because casting it to bool would throw.
                if (rows[i]["visible_on_screen"] != DBNull.Value && (bool)rows[i]["visible_on_screen"])
                {
                    // The value is parsed from its string form, so it works for any numeric column
                    // type.
                    if (int.Parse(rows[i]["value"].ToString()) == 50)
                    {
                        fktrackbardefinition = rows[i]["fk_trackbarproperties"].ToString();
                        fklinescase = rows[i]["fk_linescase"].ToString();
                        // Reloads the definition only when the key differs from the cached one.
                        if (definition == null || definition.sm_guid != fktrackbardefinition)
                        {
                            definition = this.sm_perspectiveData.SM_TrackBarsLines.sm_getTrackDataDefinition(fktrackbardefinition);
                        }
                        if (definition != null)
                        {
                            if (definition.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor || definition.sm_changeMethod == SM_TrackbarChangeMethods.ChangeThickness) 
                            {
                                if (definition.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor)
                                    mapping_rows = this._DataSet.Tables[SM_DataTables.lines_anamnesis.ToString()].Select(string.Format("fk_linescase = '{0}' AND fk_propertywindow = '{1}' AND value = '-2697514'", fklinescase, "50203daa-80c8-4240-a5fd-390463110a00"));
                                else
                                    mapping_rows = this._DataSet.Tables[SM_DataTables.lines_anamnesis.ToString()].Select(string.Format("fk_linescase = '{0}' AND fk_propertywindow = '{1}' AND value = '2'", fklinescase, "2e57ed2f-5ac5-462e-8400-bf42f51ed90e")); ;
                                // One matching property row is enough to hide the trackbar.
                                if (mapping_rows.Length != 0)
                                    rows[i]["visible_on_screen"] = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For object trackbars whose definition changes color, recomputes the color from the
        /// stored trackbar value and writes it as an ARGB int into the object's objects_anamnesis
        /// row for the color property. Unlike the line routine, visibility is not checked. Without
        /// an objects_anamnesis table nothing is changed.
        /// </summary>
        private void sm_updateTableObjectsTrackbars(DataTable dataTable)
        {
            if (!this._DataSet.Tables.Contains(SM_DataTables.objects_anamnesis.ToString()))
                return; 
            // Sorted by definition key for the same single-entry cache as in the line routine.
            DataRow[] rows = dataTable.Select("", "fk_trackbarproperties ASC");
            DataRow[] mapping_rows;
            SM_TrackDataDefinition definition = null;
            string fktrackbardefinition, fkobjectcase;
            SM_TrackDataResultModel model;
            for (int i = 0; i < rows.Length; i++)
            {
                fkobjectcase = rows[i]["fk_objectscase"].ToString();
                fktrackbardefinition = rows[i]["fk_trackbarproperties"].ToString();
                if (definition == null || definition.sm_guid != fktrackbardefinition)
                {
                    definition = this.sm_perspectiveData.SM_TrackBarsObjects.sm_getTrackDataDefinition(fktrackbardefinition);
                }
                if (definition != null)
                {
                    if (definition.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor)
                    {
                        mapping_rows = this._DataSet.Tables[SM_DataTables.objects_anamnesis.ToString()].Select(string.Format("fk_objectscase = '{0}' AND fk_propertywindow ='{1}'", fkobjectcase, "19aff10e-84a0-47fb-af88-30411ea984d3"));
                        if (mapping_rows.Length != 0)
                        {
                            // SM_TrackDataResultModel turns the definition plus sm_currentValue
                            // into sm_currentColor; only the first matching property row receives
                            // it.
                            model = new SM_TrackDataResultModel(definition);
                            model.sm_currentValue = int.Parse(rows[i]["value"].ToString());
                            mapping_rows[0]["value"] = model.sm_currentColor.ToArgb();
                        }   
                    }

                }
            }
        }

        /// <summary>
        /// Rewrites one fixed fk_objects reference to another in every row and drops the
        /// scale_factor column.
        /// </summary>
        private void sm_updateTableObjectsCase(DataTable table)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if ((string)table.Rows[i]["fk_objects"] == "536f65e6-ff1c-4959-9496-aa09da010159")
                    table.Rows[i]["fk_objects"] = "821aaae5-0894-40f2-82e0-982ba19db722";
            }

            // The Contains check lets the routine run on tables that no longer have the column.
            if (table.Columns.Contains("scale_factor"))
                table.Columns.Remove("scale_factor");
        }

        /// <summary>
        /// Methode um die Tabelle socialmap hinzuzufügen
        /// </summary>
        private void sm_addTableSocialMap()
        {
            // Clone copies only the schema, so the added socialmap table starts empty; an existing
            // table is left as it is.
            if (!this._DataSet.Tables.Contains(SM_DataTables.socialmap.ToString()))
                this._DataSet.Tables.Add(this.sm_core.SM_GetElementDaten().Tables[SM_DataTables.socialmap.ToString()].Clone());
        }

        /// <summary>
        /// Adds fk_socialmap to cases where needed and links every case without a value to
        /// sm_core's current version guid.
        /// </summary>
        private void sm_updateTableCases(DataTable table)
        {
            if (!table.Columns.Contains("fk_socialmap"))
                table.Columns.Add("fk_socialmap", typeof(string));
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // A freshly added column is DBNull in every row, and its ToString is empty, so all
                // rows are filled in that case.
                if (table.Rows[i]["fk_socialmap"].ToString() == string.Empty || table.Rows[i]["fk_socialmap"] == DBNull.Value)
                    table.Rows[i]["fk_socialmap"] = this.sm_core.sm_currentVersionGuid;
            }
        }

        /// <summary>
        /// Same linking as for cases; fk_history is added but left empty.
        /// </summary>
        private void sm_updateTableHistory(DataTable table)
        {
            if (!table.Columns.Contains("fk_socialmap"))
                table.Columns.Add("fk_socialmap", typeof(string));
            if (!table.Columns.Contains("fk_history"))
                table.Columns.Add("fk_history", typeof(string));
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i]["fk_socialmap"].ToString() == string.Empty || table.Rows[i]["fk_socialmap"] == DBNull.Value)
                    table.Rows[i]["fk_socialmap"] = this.sm_core.sm_currentVersionGuid;
            }
        }
        #endregion
    
        /// <summary>
        /// Upgrades lines_anamnesis in two steps. First, rows holding one fixed color value are
        /// given the line color of the first visible default relation type. Second, every relation
        /// type row whose value is known in guids_mapping becomes one or more rows in the
        /// linescase_realationtypes_mapping table, and the original row is removed.
        /// </summary>
        private void sm_udateTableLinesRelationTypesMapping(DataTable table)
        {
            DataRow[] filtered_rows = table.Select("fk_propertywindow='50203daa-80c8-4240-a5fd-390463110a00' AND value = '-9868951'");
            if (filtered_rows.Length > 0)
            {
                // Zero means no usable color was found, and the rows keep their value.
                int standard_startcolor = 0;
                // Only line colors strictly between the two bounds count; the first such relation
                // type found is used.
                DataRow[] row = this.sm_core.SM_GetElementDaten().Tables[SM_DataTables.relation_types.ToString()].Select("visible='true' AND defaultsocialmaptype = 'true' AND (linecolor > -16666512 AND linecolor < 16666512)");
                if(row.Length > 0)
                {
                    standard_startcolor = (int)row[0]["linecolor"];
                }
                if(standard_startcolor != 0)
                {
                    for(int i=0; i< filtered_rows.Length; i++)
                    {
                        filtered_rows[i]["value"] = standard_startcolor;
                    }
                }
            }
            string fk_proterty_relationTyp = "04aac730-86cb-4219-a416-5336b84ec2dd";
            string fk_proterty_relationinfo = "891737e0-8018-402d-a05b-e149f8fb9bd7";
            string fk_RelationType_Kernfamilie = "317395df-16d2-45b5-b0ad-32334f97f3b8";
            // Keys are matched by Equals, so "ohne", an empty string and DBNull all give
            // fk_RelationType_Kernfamilie, and matching is case-sensitive: a value like "Ohne" is
            // not found and its row stays untouched. "pflege" and "stief" map to the same guid.
            Hashtable guids_mapping = new Hashtable();
            guids_mapping.Add("ohne", fk_RelationType_Kernfamilie);
            guids_mapping.Add("", fk_RelationType_Kernfamilie);
            guids_mapping.Add(DBNull.Value, fk_RelationType_Kernfamilie);
            guids_mapping.Add("verboten","affaef5e-1daf-443f-87a8-43a454f2bb77");
            guids_mapping.Add("adoptiv", "0FE4D768-F8D9-4771-9610-111D4C344A1E");
            guids_mapping.Add("verwandtschaft", "aecda393-4a06-4d5a-9726-ea60304a33a8");
            guids_mapping.Add("befreundet", "3D7D1504-D836-47AD-B962-2D8BFCCE7AE2");
            guids_mapping.Add("pflege", "0BD08D65-3EF8-4A2C-8E9A-C3919B085FB7");
            guids_mapping.Add("beruflich", "3539EF95-9DD0-4E62-94B6-1B6D0CBB012F");
            guids_mapping.Add("sexuell", "7fd30109-5dbf-4c22-a821-b2e890423833");
            guids_mapping.Add("unverheiratet", "a20ba96a-f4f8-498b-b3fb-029a17e715ac");
            guids_mapping.Add("leiblich", "dd14a7b1-3327-4e25-bf8a-b1d65c7747df");
            guids_mapping.Add("verheiratet", "BE876BEC-7401-48CE-B1A0-B5165DEF6AE0");
            guids_mapping.Add("geschieden", "833AEC4F-1AC9-4049-B780-97B7FFCCC3B4");
            guids_mapping.Add("abgebrochen", "08FBA12F-DC5F-41A9-95F5-58A0391367CD");
            guids_mapping.Add("getrennt","23537B89-2F50-4FEE-B062-D8A4DDCFD754");
            guids_mapping.Add("stief", "0BD08D65-3EF8-4A2C-8E9A-C3919B085FB7");
            //Prüfung ob in SocialMap die Tabelle mit den neuen Tabellen angelegt wurde (2.5Beta)
            if (!this._DataSet.Tables.Contains(SM_DataTables.linescase_realationtypes_mapping.ToString()))
                this._DataSet.Tables.Add(this.sm_core.SM_GetElementDaten().Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].Clone());

            // All relation type rows, one or more per line.
            filtered_rows = table.Select("fk_propertywindow='" + fk_proterty_relationTyp + "'");
            string tempguid;
            DataRow[] temprow;
            string tempinfo;
            List<object> mappingtypes = new List<object>();
            for(int i=0; i< filtered_rows.Length; i++)
            {
                // The raw cell object is the key, which is how DBNull cells reach the DBNull
                // entry.
                if (guids_mapping.ContainsKey(filtered_rows[i]["value"]))
                {
                    tempguid = guids_mapping[filtered_rows[i]["value"]].ToString();

                    // The line's info row is used up: its text goes into the description and the
                    // row is marked deleted. Select skips deleted rows, so a second relation type
                    // row of the same line gets an empty description.
                    temprow = table.Select("fk_propertywindow='" + fk_proterty_relationinfo + "' AND fk_linescase='" + filtered_rows[i]["fk_linescase"] + "'");
                    if (temprow.Length > 0)
                    {
                        tempinfo = temprow[0]["value"].ToString();
                        temprow[0].Delete();
                    }
                    else
                        tempinfo = String.Empty;
                    // Example: a line with "verheiratet" then "ohne" gets the married mapping plus
                    // one empty-described fk_RelationType_Kernfamilie mapping, and "ohne" then
                    // adds nothing; in the reverse order "ohne" creates that mapping with the info
                    // text. Each mapped line thus ends with exactly one
                    // fk_RelationType_Kernfamilie row.
                    if (fk_RelationType_Kernfamilie == tempguid)
                    {
                        if (!mappingtypes.Contains(filtered_rows[i]["fk_linescase"]))
                        {
                            this.sm_createRelationType(tempguid, filtered_rows[i]["fk_linescase"], filtered_rows[i]["ts_linesanamnesis"], tempinfo);
                            mappingtypes.Add(filtered_rows[i]["fk_linescase"]);
                        }
                    }
                    else
                    {
                        this.sm_createRelationType(tempguid, filtered_rows[i]["fk_linescase"], filtered_rows[i]["ts_linesanamnesis"], tempinfo);

                    }
                    if (!mappingtypes.Contains(filtered_rows[i]["fk_linescase"]))
                    {
                        this.sm_createRelationType(fk_RelationType_Kernfamilie, filtered_rows[i]["fk_linescase"], filtered_rows[i]["ts_linesanamnesis"], string.Empty); 
                        mappingtypes.Add(filtered_rows[i]["fk_linescase"]);
                    }
                    // Remove takes the row out directly, unlike the info row that is only marked
                    // deleted.
                    table.Rows.Remove(filtered_rows[i]);

                }
            }
        }

        /// <summary>
        /// Appends one row with a fresh random guid to the mapping table, which must already exist;
        /// the calling routine creates it when missing.
        /// </summary>
        private void sm_createRelationType(string relationtypguid, object linescaseguid, object tsdatetime, string info)
        {
            DataRow row = this._DataSet.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].NewRow();
            row["guid"] = Guid.NewGuid().ToString();
            row["fk_relationstypes"] = relationtypguid;
            row["fk_linescase"] = linescaseguid;
            row["ts_linescaserelationtypesmapping"] = tsdatetime;
            row["relationdescription"] = info;
            this._DataSet.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].Rows.Add(row);
        }

        /// <summary>
        /// Aktuaisierung der Tabelle lines_case
        /// </summary>
        private void sm_udateTableLinesCase(DataTable table)
        {
            // Brings lines_case to the 2.0 columns, then resets every line to visible, viewstyle 1
            // and no parent or original, and copies fk_history and fk_container from the
            // objects_case row that is the line's end object.
            if (table.Columns.Contains("scalefactor"))
                table.Columns.Remove("scalefactor");
            if (!table.Columns.Contains("viewstyle"))
                table.Columns.Add("viewstyle", typeof(Int16));
            if (!table.Columns.Contains("fk_container"))
                table.Columns.Add("fk_container", typeof(string));
            if (!table.Columns.Contains("fk_history"))
                table.Columns.Add("fk_history", typeof(string));
            if (!table.Columns.Contains("fk_original"))
                table.Columns.Add("fk_original", typeof(string));
            if (!table.Columns.Contains("fk_parentlinescase"))
                table.Columns.Add("fk_parentlinescase", typeof(string));
            if (!table.Columns.Contains("visible"))
                table.Columns.Add("visible", typeof(bool));
            DataRow[] rows;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i]["visible"] = true;
                table.Rows[i]["viewstyle"] = (Int16)1;
                table.Rows[i]["fk_parentlinescase"] = DBNull.Value;
                table.Rows[i]["fk_original"] = DBNull.Value;
                // When no end object row is found, fk_history and fk_container keep their previous
                // value.
                rows = _DataSet.Tables[SM_DataTables.objects_case.ToString()].Select("guid='" + table.Rows[i]["fk_endobjectscase"].ToString() + "'");
                if (rows.Length > 0)
                {
                    table.Rows[i]["fk_history"] = rows[0]["fk_history"];
                    table.Rows[i]["fk_container"] = rows[0]["fk_container"];
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Nothing is held that needs releasing; Dispose only suppresses finalization, and the
        /// finalizer just calls Dispose.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~SM_Update2000()
        {
            this.Dispose();
        }
        #endregion
        #region IPlugin Members

        /// <summary>
        /// Lowest core version this updater declares it needs.
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 0, 0, 1465); }
        }

        /// <summary>
        /// Fixed plugin name carrying the target version.
        /// </summary>
        public string name
        {
            get { return "xml-connector-update-2.0.0.0"; }
        }
        #endregion
    }
}
