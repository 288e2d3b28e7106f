using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Die Dokumente eines Falls (Tabelle documents): Dateien, die als Base64 an einer Historie,
    /// einem Objekt oder einer Beziehungslinie hängen. Die Spalte control hält den Eintrag, der
    /// das Dokument anzeigt und öffnet.
    /// </summary>
    public class SM_AttachedDocumentsData
    {
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_AttachedDocumentsData(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_perspectiveData = perspectiveData;
        }

        private DataTable sm_tableDocuments
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.documents.ToString()]; }
        }

        /// <summary>
        /// Die Dokumente einer Historie; mit Objekt oder Linie nur die, die daran hängen
        /// </summary>
        private DataRow[] sm_getRows(string historyGuid, string objectsCaseGuid, string linesCaseGuid)
        {
            string filter = string.Format("fk_history = '{0}'", historyGuid);
            if (!string.IsNullOrEmpty(objectsCaseGuid))
            {
                filter += string.Format(" AND fk_objectscase = '{0}'", objectsCaseGuid);
            }
            if (!string.IsNullOrEmpty(linesCaseGuid))
            {
                filter += string.Format(" AND fk_linescase = '{0}'", linesCaseGuid);
            }
            return this.sm_tableDocuments.Select(filter, "creationdate ASC");
        }

        /// <summary>
        /// Die Guids der Dokumente einer Historie, eines Objektes oder einer Linie
        /// </summary>
        public string[] sm_getGuids(string historyGuid, string objectsCaseGuid, string linesCaseGuid)
        {
            return EveryDayFunctions.DataRowArray2StringArray(this.sm_getRows(historyGuid, objectsCaseGuid, linesCaseGuid), "guid");
        }

        /// <summary>
        /// Die Namen der Dokumente einer Historie, eines Objektes oder einer Linie, je Zeile einer
        /// </summary>
        public string sm_getAsString(string historyGuid, string objectsCaseGuid, string linesCaseGuid)
        {
            List<string> names = new List<string>();
            foreach (DataRow row in this.sm_getRows(historyGuid, objectsCaseGuid, linesCaseGuid))
            {
                names.Add(row["filename"].ToString() + "." + row["extension"].ToString());
            }
            return string.Join(Environment.NewLine, names.ToArray());
        }

        /// <summary>
        /// Die Zeile eines Dokumentes
        /// </summary>
        /// <returns>die Zeile oder null</returns>
        public DataRow SM_GetDocumentRow(string documentGuid)
        {
            return this.sm_tableDocuments.Rows.Find(documentGuid);
        }

        /// <summary>
        /// Löscht die Zeile eines Dokumentes
        /// </summary>
        public void SM_DeleteDocumentRow(string documentGuid)
        {
            DataRow row = this.SM_GetDocumentRow(documentGuid);
            if (row != null)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Nimmt eine Datei als Dokument der Historie, einer Linie oder eines Objektes auf
        /// </summary>
        /// <returns>die Guid des Dokumentes, leer wenn die Datei nicht gelesen werden konnte</returns>
        public string SM_NewDocumentRow(string historyGuid, string linesCaseGuid, string objectsCaseGuid, SM_ElementTypes elementType, FileInfo file)
        {
            try
            {
                DataRow row = this.sm_tableDocuments.NewRow();
                row["guid"] = Guid.NewGuid().ToString();
                row["fk_history"] = historyGuid;
                row["fk_objectscase"] = string.IsNullOrEmpty(objectsCaseGuid) ? (object)DBNull.Value : objectsCaseGuid;
                row["fk_linescase"] = string.IsNullOrEmpty(linesCaseGuid) ? (object)DBNull.Value : linesCaseGuid;
                row["filename"] = Path.GetFileNameWithoutExtension(file.Name);
                row["extension"] = file.Extension.TrimStart('.');
                row["directory"] = file.DirectoryName;
                row["content"] = CryptFunctions.convertFileToBase64String(file.FullName);
                row["description"] = string.Empty;
                row["filesize"] = file.Length;
                row["creationdate"] = file.CreationTime;
                row["lastchangedate"] = file.LastWriteTime;
                row["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
                this.sm_tableDocuments.Rows.Add(row);
                return row["guid"].ToString();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Ist ein Dokument der Historie in einem anderen Programm geöffnet?
        /// </summary>
        public bool SM_IsDocumentOpen(string historyGuid)
        {
            foreach (DataRow row in this.sm_getRows(historyGuid, null, null))
            {
                SM_DocumentEntry entry = row["control"] as SM_DocumentEntry;
                if (entry != null && !entry.IsDisposed && entry.SM_IsFileOpen)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Schließt die geöffneten Dokumente der Historie und löst ihre Einträge von den Zeilen
        /// </summary>
        public void SM_ClearOpenDocuments(string historyGuid)
        {
            foreach (DataRow row in this.sm_getRows(historyGuid, null, null))
            {
                SM_DocumentEntry entry = row["control"] as SM_DocumentEntry;
                row["control"] = DBNull.Value;
                if (entry != null && !entry.IsDisposed)
                {
                    ((IDisposable)entry).Dispose();
                }
            }
        }
    }
}
