using System;
using System.Linq;
using CALDARIX;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using System.Data;
using SocialMap.Core.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    /// <summary>
    /// The version, minimum core version and name properties return constants. Only sm_update
    /// changes data. sm_core is stored here but not read anywhere in this class.
    /// </summary>
    class SM_Update1300 : IXMLFileUpdater
    {
         private SM_Data _sm_core;

        public Version sm_version
        {
            get { return new Version(1,3,0,0); }
        }

        public SM_Data sm_core
        {
            get
            {
                return _sm_core;
            }
            set
            {
                _sm_core = value;
            }


        }

        /// <summary>
        /// The DataSet is changed in place. The per-table methods only alter columns and rows,
        /// never the Tables collection, so enumerating daten.Tables while they run does not
        /// invalidate the loop.
        /// </summary>
        public void sm_update(System.Data.DataSet daten)
        {

            DebugLogbook.write(LogbookActions.MethodStart);
            //Verarbeitung

            daten.BeginInit();

            foreach (DataTable table in daten.Tables)
            {
                // Each table name is compared exactly against the enum member's name, so a table
                // whose name differs in case matches no branch.
                if (table.TableName == SM_DataTables.cases.ToString())
                {
                   sm_updateTableCases(table);
                }
                else if (table.TableName == SM_DataTables.history.ToString())
                {
                    sm_updateTableHistory(table);
                }
                else if (table.TableName == SM_DataTables.objects_anamnesis.ToString())
                {
                    sm_udateTablesObjectsAnamnesis(table);
                }
                else if (table.TableName == SM_DataTables.lines_anamnesis.ToString())
                {
                    sm_udateTablesLinesAnamnesis(table);
                }
                else if (table.TableName == SM_DataTables.objects_case.ToString())
                {
                    sm_udateTableObjectsCase(table);
                }
                else if (table.TableName == SM_DataTables.trackbars_linescase.ToString())
                {
                    sm_updateTableLinesTrackbars(table);
                }
                else if (table.TableName == SM_DataTables.trackbars_objectscase.ToString())
                {
                    sm_updateTableObjectsTrackbars(table);
                }
                else if (table.TableName == SM_DataTables.lines_case.ToString())
                {
                    sm_updateTableLinesCase(table);
                }
                // This runs for every table, including ones no branch matched. It commits the row
                // edits made above, such as the history defaults, so they are not left in the
                // Modified state.
                table.AcceptChanges();
            }
           
            

            daten.EndInit();
            // Commits the whole set once EndInit has closed the initialization bracket opened
            // before the loop.
            daten.AcceptChanges();
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        private void sm_updateTableCases(System.Data.DataTable table)
        {
            //recordkey
            if (!table.Columns.Contains("recordkey"))
            {
                // A column added to a table that already has rows gets DBNull in those rows; no
                // key is filled in here.
                table.Columns.Add("recordkey", typeof(string));
            }
        }

        private void sm_updateTableLinesTrackbars(System.Data.DataTable table)
        {
            if (table.Columns.Contains("value"))
            {
                // Runs whenever the column exists, with no check of its current type, so it is
                // called again on data that was already upgraded.
                EveryDayFunctions.ColumnDuplicate(ref table, "value", typeof(float));
            }
        }

        private void sm_updateTableObjectsTrackbars(System.Data.DataTable table)
        {
            if (table.Columns.Contains("value"))
            {
                EveryDayFunctions.ColumnDuplicate(ref table, "value", typeof(float));
            } 
        }

        private void sm_updateTableLinesCase(System.Data.DataTable table)
        {
        }

        private void sm_updateTableHistory(System.Data.DataTable table)
        {
            //-Ergänzung Import-Flag im History-Eintrag:
            if (!table.Columns.Contains("imported"))
            {
                // The row loop below reads "imported" and "fk_historyphases" in every row, so both
                // columns must be added before that loop runs.
                table.Columns.Add("imported", typeof(bool));
            }
            //–Ergänzung Original-Zeitstempel (Import Flag = true):
            if (!table.Columns.Contains("t_orginal"))
            {
                table.Columns.Add("t_orginal", typeof(DateTime));
            }
            //–Ergänzung akteurbezogener Fall-Identifier („SecondKey uuid“):
            if (!table.Columns.Contains("youngwelfareofficeid"))
            {
                table.Columns.Add("youngwelfareofficeid", typeof(string));
            }
            //–Ergänzung Bearbeitungsphasen-Identifier (4 Bearbeitungsphasen: „Fall antragen“,(SecondKey: Fall-bezogene Phasen-Id (sämtliche Akteure in Fall X haben Fall-bezogene Phasen-Id X))
            if (!table.Columns.Contains("fk_historyphases"))
            {
                table.Columns.Add("fk_historyphases", typeof(string));
                
            }
           
            if (table.Columns.Contains("total_scalefactor"))
            {
                // Same pattern as the trackbar tables, but the target type here is double.
                EveryDayFunctions.ColumnDuplicate(ref table, "total_scalefactor", typeof(double));

            }

            // Example: a row with imported = DBNull and an empty fk_historyphases leaves with
            // imported = false and the last phase id listed below. A row with imported = true
            // keeps it. t_orginal and youngwelfareofficeid stay DBNull.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i]["imported"] == DBNull.Value || !((bool)table.Rows[i]["imported"]))
                {
                    table.Rows[i]["imported"] = false;
                }
                // Null and empty values are treated alike; both receive the default phase id.
                if (table.Rows[i]["fk_historyphases"].ToString() == string.Empty || table.Rows[i]["fk_historyphases"] == DBNull.Value)
                {
                    table.Rows[i]["fk_historyphases"] = "8FF3538B-C494-4B81-836A-5986C3D89D7D"; ;
                }
                //Setzen von „fk_historyphases“ =
                //- 2775D157-1A72-41E0-991A-1F76C6DF3F6D („Erstgespräch“),
                //- 10E73FFA-1297-480F-8AAE-63E8DBB6A659 („Anamnese“), 
                //- 0240E3EF-B760-4148-BCCF-4004A983CF41 („Hilfeplanung“)  
                //- 8FF3538B-C494-4B81-836A-5986C3D89D7D („Sonstiges“). 

            }
           
        }

        private void sm_udateTableObjectsCase(System.Data.DataTable table)
        {
            //Ergänzung Tabelle dbo.SM_Objects um „fk_orginal“ analog zu „dbo.SM_ObjectsAnamnesis/ „fk_orginal“. 
            if (!table.Columns.Contains("fk_orginal"))
            {
                // Existing rows get DBNull here; the column is not filled from "guid".
                table.Columns.Add("fk_orginal", typeof(string));
            }
            //Spaltendatentyp und Semantik wie Spalte „guid“. Wert ist dabei die Orginal-Gui d
        }

        private void sm_udateTablesLinesAnamnesis(System.Data.DataTable table)
        {
            //Umbenennung von „tst_savesm“ in „t_save“
            if (table.Columns.Contains("tst_savesm")&&!table.Columns.Contains("t_save"))
            {
                table.Columns["tst_savesm"].ColumnName = "t_save";
                // Renaming first means ColumnDuplicate is handed the new name together with
                // DateTime.
                EveryDayFunctions.ColumnDuplicate(ref table, "t_save", typeof(DateTime));
            }

            //Umbenennung von „tst_lastchangesm“ in „t_lastchange“
            if (table.Columns.Contains("tst_lastchangesm") && !table.Columns.Contains("t_lastchange"))
            {
                table.Columns["tst_lastchangesm"].ColumnName = "t_lastchange";
                EveryDayFunctions.ColumnDuplicate(ref table, "t_lastchange", typeof(DateTime));
            }

            //Umbenennung von „ts_savedb“ in „ts_linesanamnesis“ 
            if (table.Columns.Contains("ts_savedb")&&!table.Columns.Contains("ts_linesanamnesis"))
            {
                // The third rename target is table-specific; the objects variant below uses
                // ts_objectsanamnesis.
                table.Columns["ts_savedb"].ColumnName = "ts_linesanamnesis";
                EveryDayFunctions.ColumnDuplicate(ref table, "ts_linesanamnesis", typeof(DateTime));
            }
        }

        /// <summary>
        /// Makes the same three guarded renames as the lines-anamnesis method, except for the third
        /// target name, and also adds a bool thirdpartycontent column that stays DBNull in existing
        /// rows.
        /// </summary>
        private void sm_udateTablesObjectsAnamnesis(System.Data.DataTable table)
        {
            //Umbenennung von „tst_savesm“ in „t_save“
            if (table.Columns.Contains("tst_savesm") && !table.Columns.Contains("t_save"))
            {
                table.Columns["tst_savesm"].ColumnName = "t_save";
                EveryDayFunctions.ColumnDuplicate(ref table, "t_save", typeof(DateTime));

            }

            //Umbenennung von „tst_lastchangesm“ in „t_lastchange“
            if (table.Columns.Contains("tst_lastchangesm") && !table.Columns.Contains("t_lastchange"))
            {
                table.Columns["tst_lastchangesm"].ColumnName = "t_lastchange";
                EveryDayFunctions.ColumnDuplicate(ref table, "t_lastchange", typeof(DateTime));
            }

            //Umbenennung von „ts_savedb“ in „ts_objectsanamnesis“ 
            if (table.Columns.Contains("ts_savedb") && !table.Columns.Contains("ts_objectsanamnesis"))
            {
                table.Columns["ts_savedb"].ColumnName = "ts_objectsanamnesis";
                EveryDayFunctions.ColumnDuplicate(ref table, "ts_objectsanamnesis", typeof(DateTime));
            }

            if (!table.Columns.Contains("thirdpartycontent"))
            {
                table.Columns.Add("thirdpartycontent", typeof(bool));
                
            }

        }


        #region IDisposable Members

        /// <summary>
        /// Holds no resources of its own. It only suppresses finalization, and the finalizer below
        /// calls it.
        /// </summary>
        public void Dispose()
        {
          
            GC.SuppressFinalize(this);
        }

        ~SM_Update1300()
        {
            Dispose();
        }

        #endregion
        #region IPlugin Members


        /// <summary>
        /// Constant 2.0.0.1465, the same value SM_Update2200 returns.
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2,0,0,1465); }
        }


        public string name
        {
            get { return "xml-connector-update-1.3.0.0"; }
        }

        #endregion
    }
}
