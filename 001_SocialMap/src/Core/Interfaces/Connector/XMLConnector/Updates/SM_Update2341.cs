/*
 * Wraps XML values stored in objects_anamnesis in an extra element that names their kind. Values
 * that begin with the XML declaration followed by a value element with an age attribute are
 * wrapped in agetextbox. Those whose value element starts with a checked attribute are wrapped in
 * checkedtextbox. A null DataSet, a missing table or a missing value column logs a warning and
 * returns without changes. sm_core is stored but never read here.
 */
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using System;
using System.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    /// <summary>
    /// This class is to update the XML content
    /// that is stored within objects
    /// </summary>
    class SM_Update2341 : IXMLFileUpdater
    {
        public const string ASPECT_YOUTH_COUNSELUNG_GUID = "E211EE93-A479-4420-B9DB-79A67F0B528A";
        public const string ASPECT_COLUMN_NAME = "fk_aspects";

        #region IXMLFileUpdater Members
        public Version sm_version { get { return new Version(2, 3, 4, 1); } }

        private SM_Data _sm_core;
        public SM_Data sm_core { get { return _sm_core; } set { _sm_core = value; } } 

        /// <summary>
        /// Methode je datei update aufzurufen.
        /// DataSet-Container ist eine temporäre Kopie
        /// </summary>
        /// <param name="daten">Dataset welches aktualisert werden soll</param>
        public void sm_update(DataSet daten)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            if (daten == null)
            {
                DebugLogbook.write(
                    LogbookActions.MethodStart,
                    LogbookStates.Warning,
                    "Parameter daten is null");
                return;
            }
            if (!daten.Tables.Contains(
                SM_DataTables.objects_anamnesis.ToString()))
            {
                DebugLogbook.write(
                    LogbookActions.MethodStart,
                    LogbookStates.Warning,
                    "table objects_anamnesis didn't exists");
                return;
            }
            if (!daten.Tables[
                SM_DataTables.objects_anamnesis.ToString()].Columns.Contains("value"))
            {
                DebugLogbook.write(
                    LogbookActions.MethodStart,
                    LogbookStates.Warning,
                    "column value didn't exists");
                return;
            }
            // LIKE with a trailing % is a prefix match. For example "<?xml…?><value
            // age=…>x</value>" becomes "<?xml…?><agetextbox><value age=…>x</value></agetextbox>".
            // After this the value no longer starts with "<value", so a second run leaves it
            // alone.
            DataRow[] filter_rows = daten.Tables[
                SM_DataTables.objects_anamnesis.ToString()].Select(
                "value LIKE '<?xml version=\"1.0\" encoding=\"utf-16\"?><value age%'");

            string tempvalue;
            if (filter_rows != null)
            {
                foreach (DataRow row in filter_rows)
                {
                    if (row["value"] != null && row["value"] != DBNull.Value)
                    {
                        tempvalue = row["value"].ToString();
                        if (!string.IsNullOrEmpty(tempvalue))
                        {
                            // Replace changes every occurrence, so each value element in the
                            // string is wrapped, not just the outer one.
                            tempvalue = tempvalue.Replace("<value", "<agetextbox><value");
                            tempvalue = tempvalue.Replace("</value>","</value></agetextbox>");
                            row["value"] = tempvalue; 
                        }
                    }
                }
            }

            // Same wrapping for values whose value element starts with a checked attribute, using
            // checkedtextbox.
            filter_rows = daten.Tables[
                SM_DataTables.objects_anamnesis.ToString()].Select(
                "value LIKE '<?xml version=\"1.0\" encoding=\"utf-16\"?><value checked%'");

            if (filter_rows != null)
            {
                foreach (DataRow row in filter_rows)
                {
                    if (row["value"] != null && row["value"] != DBNull.Value)
                    {
                        tempvalue = row["value"].ToString();
                        if (!string.IsNullOrEmpty(tempvalue))
                        {
                            tempvalue = tempvalue.Replace("<value", "<checkedtextbox><value");
                            tempvalue = tempvalue.Replace("</value>", "</value></checkedtextbox>");
                            row["value"] = tempvalue;
                        }
                    }
                }
            }
           
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Nothing is held that needs releasing; Dispose only suppresses finalization, and the
        /// finalizer just calls Dispose.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~SM_Update2341()
        {
            this.Dispose();
        }
        #endregion
        #region IPlugin Members

        public Version minimumCoreVersion
        {
            get { return new Version(2, 0, 0, 1465); }
        }

        /// <summary>
        /// Fixed plugin name carrying the target version.
        /// </summary>
        public string name
        {
            get { return "xml-connector-update-2.3.4.1"; }
        }
        #endregion
    }
}
