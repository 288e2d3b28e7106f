using System;
using System.Linq;
using CALDARIX;

using CALDARIX.Functions;
using System.Data;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    class SM_Update2344 : IXMLFileUpdater
    {
        public Version sm_version
        {
            get { return new Version(2, 3, 4, 4); }
        }

        public SM_Data sm_core { get; set; }

        public void sm_update(DataSet daten)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            //Verarbeitung

            if (daten == null)
            {
                DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information, "Parameter daten is null");
                return;
            }
            // The check on cases_base means a second run does not add the table or its rows again.
            if (!daten.Tables.Contains(SM_DataTables.cases_base.ToString()) &&daten.Tables.Contains(SM_DataTables.cases.ToString()))
            {
                daten.Tables.Add(SM_DataTables.cases_base.ToString());
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("pk_cases_base", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("case_name", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("record_key", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("fk_inserted", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("fk_updated", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("fk_aspects", typeof(string));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("is_closed", typeof(bool));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("updated", typeof(DateTime));
                daten.Tables[SM_DataTables.cases_base.ToString()].Columns.Add("inserted", typeof(DateTime));

                

                DataRow newCaseBase;
                // Example: a cases row with guid G, description D and recordkey R yields a base
                // row with pk_cases_base G, case_name D and fk_inserted R. The recordkey column
                // read here is the one that sm_updateTableCases in SM_Update1300 adds.
                foreach (DataRow case1 in daten.Tables[SM_DataTables.cases.ToString()].Rows)
                {
                    newCaseBase = daten.Tables[SM_DataTables.cases_base.ToString()].NewRow();
                    newCaseBase["pk_cases_base"] = case1["guid"];
                    newCaseBase["case_name"] = case1["description"];
                    newCaseBase["fk_inserted"] = case1["recordkey"];
                    newCaseBase["inserted"] = case1["ts_cases"];
                    newCaseBase["fk_aspects"] = case1["fk_aspects"];
                    // record_key, fk_updated and updated are not copied and stay DBNull. Every new
                    // base row starts with is_closed set to false.
                    newCaseBase["is_closed"] = false;
                    daten.Tables[SM_DataTables.cases_base.ToString()].Rows.Add(newCaseBase);
                }
                newCaseBase = null;
                // The rename comes after the loop, because the loop still reads the "guid" column.
                daten.Tables[SM_DataTables.cases.ToString()].Columns["guid"].ColumnName = "fk_cases_base";
            }

            // No AcceptChanges is called here, so the new cases_base rows keep the Added row
            // state.
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        ~SM_Update2344()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 0, 2300); }
        }

        public string name
        {
            get { return "xml-connector-update-2.3.4.4"; }
        }
    }
}
