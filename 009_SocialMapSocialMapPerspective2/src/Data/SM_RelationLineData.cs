using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Datamodel for relation lines (tables lines_case, lines_anamnesis and
    /// linescase_realationtypes_mapping), the counterpart of SM_ObjektsData for lines.
    /// Copies of a line (lines between copies of objects) point to their original through
    /// fk_original; values and relation types are kept at the original.
    /// </summary>
    public class SM_RelationLineData
    {
        /// <summary>
        /// name of the column for the id of a line in another system
        /// </summary>
        public const string COLUMN_THIRDPARTYID = "thirdpartylinesid";

        /// <summary>
        /// Parent datamodel
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>
        /// all created lines of the opened case
        /// </summary>
        private List<SM_RelationLine> _sm_relationLines = new List<SM_RelationLine>();

        /// <summary>
        /// constructor
        /// </summary>
        public SM_RelationLineData(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_perspectiveData = perspectiveData;
            this.sm_relationTypeDefinitions = new List<SM_RelationTypeDefinition>();
        }

        #region tables

        private DataTable sm_tableLinesCase
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.lines_case.ToString()]; }
        }

        private DataTable sm_tableLinesAnamnesis
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.lines_anamnesis.ToString()]; }
        }

        private DataTable sm_tableRelationTypes
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()]; }
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs after a line was created or loaded
        /// </summary>
        public event SM_RelationLineAdded sm_relationLineAdded;

        /// <summary>
        /// Occurs after a line was added to a line (child line of a genogram couple)
        /// </summary>
        public event SM_ChildRelationLineAdded sm_childRelationLineAdded;

        /// <summary>
        /// Occurs before a line is removed; a subscriber can cancel
        /// </summary>
        public event SM_RelationLineRemoving sm_relationLineRemoving;

        /// <summary>
        /// Occurs after a line was removed
        /// </summary>
        public event SM_RelationLineRemoved sm_relationLineRemoved;

        /// <summary>
        /// Occurs after the color of a line has changed
        /// </summary>
        public event SM_RelationLineColorChanged sm_relationLineColorChanged;

        /// <summary>
        /// Occurs after the thickness of a line has changed
        /// </summary>
        public event SM_RelationLineTicknessChanged sm_relationLineTicknessChanged;

        /// <summary>
        /// Occurs after a value or an end of a line has changed
        /// </summary>
        public event SM_RelationLineContentChanged sm_relationLineContentChanged;

        /// <summary>
        /// Occurs before the context menu of a line opens
        /// </summary>
        public event SM_RelationLineContextMenuOpening sm_relationLineContextMenuOpening;

        /// <summary>
        /// Occurs before the visibility of a line changes; a subscriber can cancel
        /// </summary>
        public event SM_RelationLineVisibilityChanging sm_relationLineVisibilityChanging;

        /// <summary>
        /// Occurs after the visibility of a line has changed
        /// </summary>
        public event SM_RelationLineVisibilityChanged sm_relationLineVisibilityChanged;

        /// <summary>
        /// Occurs after a relation type was added to a line
        /// </summary>
        public event SM_RelationTypeAdded sm_relationTypeAdded;

        /// <summary>
        /// Occurs after a relation type of a line has changed
        /// </summary>
        public event SM_RelationTypeChanged sm_relationTypeChanged;

        /// <summary>
        /// Occurs before a relation type is removed; the line's own handler decides
        /// </summary>
        public event SM_RelationTypeRemoving sm_relationTypeRemoving;

        /// <summary>
        /// Occurs after a relation type was removed from a line
        /// </summary>
        public event SM_RelationTypeRemoved sm_relationTypeRemoved;

        /// <summary>
        /// Occurs after the content of a dimension point of a line has changed
        /// </summary>
        public event SM_DimensionPointContentChanged sm_DimensionPointContentChanged;

        /// <summary>
        /// Raise event after a line was initialized (loaded lines) and take it into the list
        /// </summary>
        public void sm_raiseRelationLineAdded(SM_RelationLine line)
        {
            if (!this._sm_relationLines.Contains(line))
            {
                this._sm_relationLines.Add(line);
            }
            if (this.sm_relationLineAdded != null)
            {
                this.sm_relationLineAdded(line);
            }
            if (line.sm_parentRelationLine != null && this.sm_childRelationLineAdded != null)
            {
                this.sm_childRelationLineAdded(line.sm_parentRelationLine, line);
            }
        }

        #endregion

        #region lists and definitions

        /// <summary>
        /// all lines of the opened case
        /// </summary>
        public List<SM_RelationLine> sm_relationLines
        {
            get { return this._sm_relationLines; }
        }

        /// <summary>
        /// all relation types (SM_LoadRelationTypes)
        /// </summary>
        public List<SM_RelationTypeDefinition> sm_relationTypeDefinitions { get; private set; }

        /// <summary>
        /// sorts the relation types by their display order
        /// </summary>
        public void sm_sortRelationTypeDefinitions()
        {
            this.sm_relationTypeDefinitions.Sort((x, y) => x.sm_displayOrder.CompareTo(y.sm_displayOrder));
        }

        /// <summary>
        /// the trackbar groups of lines (trackbargroups_elements_mapping with element type linie)
        /// </summary>
        public List<SM_TrackDataGroupsDefinition> sm_trackDataGroupsDefinitions
        {
            get { return this.sm_perspectiveData.sm_getTrackDataGroupsDefinitions(SM_ElementTypes.linie, null); }
        }

        /// <summary>
        /// the default trackbars of lines
        /// </summary>
        public List<SM_TrackDataDefinition> sm_defaultTrackDataDefinitions
        {
            get
            {
                List<SM_TrackDataDefinition> defaults = new List<SM_TrackDataDefinition>();
                foreach (SM_TrackDataGroupsDefinition group in this.sm_trackDataGroupsDefinitions)
                {
                    defaults.AddRange(group.sm_defaultTrackDataDefinitions);
                }
                return defaults;
            }
        }

        /// <summary>
        /// the line with this guid
        /// </summary>
        /// <returns>the line or null</returns>
        public SM_RelationLine sm_get(string guid)
        {
            return this._sm_relationLines.Find(line => StringFunctions.isEqual(line.sm_guid, guid));
        }

        /// <summary>
        /// the lines with these guids, in the order of the list of lines
        /// </summary>
        private List<SM_RelationLine> sm_getLines(DataRow[] rows)
        {
            List<string> guids = new List<string>();
            foreach (DataRow row in rows)
            {
                guids.Add(row["guid"].ToString());
            }
            return this._sm_relationLines.FindAll(line => guids.Contains(line.sm_guid));
        }

        /// <summary>
        /// Erstelle eine Liste mit den Linien der History in der Reihenfolge, in der sie gezeichnet
        /// werden: zuerst die Linien zwischen Objekten, dann die Kopien, dann die Linien, die an
        /// einer Linie beginnen
        /// </summary>
        public List<SM_RelationLineCreatingData> sm_getCreatingList(string historyGuid)
        {
            List<SM_RelationLineCreatingData> list = new List<SM_RelationLineCreatingData>();
            Dictionary<SM_RelationLineCreatingData, int> levels = new Dictionary<SM_RelationLineCreatingData, int>();
            foreach (DataRow row in this.sm_tableLinesCase.Select(string.Format("fk_history = '{0}'", historyGuid.Replace("'", "''"))))
            {
                SM_RelationLineCreatingData data = new SM_RelationLineCreatingData(this.sm_perspectiveData);
                if (!data.sm_loadData(row))
                {
                    continue;
                }
                list.Add(data);
                levels.Add(data, (EveryDayFunctions.isValidGuid(row["fk_parentlinescase"]) ? 2 : 0) + (EveryDayFunctions.isValidGuid(row["fk_original"]) ? 1 : 0));
            }
            // FindAll keeps the order of the table within one level
            List<SM_RelationLineCreatingData> sorted = new List<SM_RelationLineCreatingData>(list.Count);
            for (int level = 0; level < 4; level++)
            {
                sorted.AddRange(list.FindAll(data => levels[data] == level));
            }
            return sorted;
        }

        #endregion

        #region create and remove

        /// <summary>
        /// Creates the lines_case row of a new line, gives the line its guid and its standard
        /// relation type
        /// </summary>
        public void sm_create(SM_RelationLine line)
        {
            if (!SM_SocialMapElementDraft.sm_isAlive(line))
            {
                return;
            }
            if (string.IsNullOrEmpty(line.sm_guid))
            {
                // read before the guid is set: afterwards the original is looked up in the table
                SM_RelationLine original = line.sm_original;
                SM_RelationLine parent = line.sm_parentRelationLine;
                SM_Objekte start = line.sm_startObjekt;

                DataRow row = this.sm_tableLinesCase.NewRow();
                row["guid"] = Guid.NewGuid().ToString();
                row["fk_startobjectscase"] = start != null ? (object)start.sm_guid : DBNull.Value;
                row["fk_endobjectscase"] = line.sm_endObjekt.sm_guid;
                row["fk_parentlinescase"] = parent != null ? (object)parent.sm_guid : DBNull.Value;
                row["fk_original"] = original != null && original != line ? (object)original.sm_guid : DBNull.Value;
                row["viewstyle"] = (short)line.sm_viewStyle;
                row["visible"] = line.sm_visible;
                row["fk_container"] = line.sm_endObjekt.sm_ContainerAsString;
                row["fk_history"] = line.sm_endObjekt.sm_historyGuid;
                row["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
                row["saving_ignore"] = false;
                this.sm_tableLinesCase.Rows.Add(row);
                line.sm_guid = row["guid"].ToString();

                // a new original line starts with the standard type of its view style
                if (original == null || original == line)
                {
                    SM_RelationTypeResult standard = this.sm_setStandardRelationType(line);
                    if (standard != null)
                    {
                        this.sm_addRelationType(line, standard, false);
                    }
                }
            }
            this.sm_raiseRelationLineAdded(line);
        }

        /// <summary>
        /// removes the line with its copies, its child lines and all its data
        /// </summary>
        /// <param name="line">the line</param>
        /// <param name="UserAsk">ask the subscribers first</param>
        public void sm_remove(SM_RelationLine line, bool UserAsk)
        {
            if (line == null)
            {
                return;
            }
            if (UserAsk && this.sm_relationLineRemoving != null)
            {
                CancelEventArgs args = new CancelEventArgs(false);
                this.sm_relationLineRemoving(line, args);
                if (args.Cancel)
                {
                    return;
                }
            }

            string key = line.sm_guid;
            // child lines and copies go first, while this line still exists
            foreach (SM_RelationLine child in this.sm_getRelationsLines(line))
            {
                this.sm_remove(child, false);
            }
            if (!line.sm_isCopy)
            {
                foreach (SM_RelationLine copy in this.sm_getCopies(line))
                {
                    if (copy != line)
                    {
                        this.sm_remove(copy, false);
                    }
                }
            }

            this._sm_relationLines.Remove(line);
            if (this.sm_relationLineRemoved != null)
            {
                this.sm_relationLineRemoved(line);
            }

            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            string filter = string.Format("fk_linescase = '{0}'", key);
            sm_deleteRows(this.sm_tableLinesAnamnesis, filter);
            sm_deleteRows(this.sm_tableRelationTypes, filter);
            sm_deleteRows(this.sm_perspectiveData.SM_TrackBarsLines.sm_tableTrackbarsCase, filter);
            sm_deleteRows(this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicator_case.ToString()], filter);
            DataRow row = this.sm_tableLinesCase.Rows.Find(key);
            if (row != null)
            {
                row.Delete();
            }
        }

        private static void sm_deleteRows(DataTable table, string filter)
        {
            if (table == null)
            {
                return;
            }
            foreach (DataRow row in table.Select(filter))
            {
                row.Delete();
            }
        }

        #endregion

        #region ends, original and copies

        /// <summary>
        /// the element a line starts at: an object, or for a child line its parent line
        /// </summary>
        public SM_SocialMapElementDraft sm_getStartElement(SM_RelationLine line)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null)
            {
                return null;
            }
            if (EveryDayFunctions.isValidGuid(row["fk_parentlinescase"]))
            {
                return this.sm_get(row["fk_parentlinescase"].ToString());
            }
            return this.sm_perspectiveData.sm_objektsData.sm_getAsObjekt(row["fk_startobjectscase"].ToString());
        }

        /// <summary>
        /// sets the object a line starts at
        /// </summary>
        public void sm_setStartElement(SM_RelationLine line, SM_Objekte objekt)
        {
            this.sm_setEnd(line, "fk_startobjectscase", objekt);
        }

        /// <summary>
        /// the object a line ends at
        /// </summary>
        public SM_Objekte sm_getEndElement(SM_RelationLine line)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null)
            {
                return null;
            }
            return this.sm_perspectiveData.sm_objektsData.sm_getAsObjekt(row["fk_endobjectscase"].ToString());
        }

        /// <summary>
        /// sets the object a line ends at
        /// </summary>
        public void sm_setEndElement(SM_RelationLine line, SM_Objekte objekt)
        {
            this.sm_setEnd(line, "fk_endobjectscase", objekt);
        }

        private void sm_setEnd(SM_RelationLine line, string column, SM_Objekte objekt)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null || objekt == null || row[column].ToString() == objekt.sm_guid)
            {
                return;
            }
            row[column] = objekt.sm_guid;
            if (this.sm_relationLineContentChanged != null)
            {
                this.sm_relationLineContentChanged(line);
            }
        }

        /// <summary>
        /// the original of a line, the line itself if it is no copy
        /// </summary>
        public SM_RelationLine sm_getOriginal(SM_RelationLine line)
        {
            string original = this.sm_getOriginal(line.sm_guid);
            if (original == line.sm_guid)
            {
                return line;
            }
            return this.sm_get(original);
        }

        /// <summary>
        /// the guid of the original of a line, the guid itself if it is no copy
        /// </summary>
        public string sm_getOriginal(string guid)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(guid);
            if (row != null && EveryDayFunctions.isValidGuid(row["fk_original"]))
            {
                return row["fk_original"].ToString();
            }
            return guid;
        }

        /// <summary>
        /// all copies of the original of a line
        /// </summary>
        public List<SM_RelationLine> sm_getCopies(SM_RelationLine line)
        {
            string original = this.sm_getOriginal(line.sm_guid);
            return this.sm_getLines(this.sm_tableLinesCase.Select(string.Format("fk_original = '{0}'", original)));
        }

        /// <summary>
        /// the lines which start at this line (children of a genogram couple)
        /// </summary>
        public List<SM_RelationLine> sm_getRelationsLines(SM_RelationLine line)
        {
            if (string.IsNullOrEmpty(line.sm_guid))
            {
                return new List<SM_RelationLine>();
            }
            return this.sm_getLines(this.sm_tableLinesCase.Select(string.Format("fk_parentlinescase = '{0}'", line.sm_guid)));
        }

        /// <summary>
        /// the lines which start or end at an object
        /// </summary>
        public List<SM_RelationLine> sm_getRelationsLines(SM_Objekte objekt)
        {
            if (objekt == null || string.IsNullOrEmpty(objekt.sm_guid))
            {
                return new List<SM_RelationLine>();
            }
            return this.sm_getLines(this.sm_tableLinesCase.Select(string.Format("fk_startobjectscase = '{0}' OR fk_endobjectscase = '{0}'", objekt.sm_guid)));
        }

        /// <summary>
        /// an identifier for all lines between the same (original) elements in a view style
        /// </summary>
        public string sm_getLinesID(string guid, SM_ViewStyles viewStyle)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(guid);
            if (row == null)
            {
                return guid;
            }
            string start = EveryDayFunctions.isValidGuid(row["fk_parentlinescase"])
                ? this.sm_getLinesID(row["fk_parentlinescase"].ToString(), viewStyle)
                : this.sm_perspectiveData.sm_objektsData.sm_getOriginal(row["fk_startobjectscase"].ToString());
            string end = this.sm_perspectiveData.sm_objektsData.sm_getOriginal(row["fk_endobjectscase"].ToString());
            // the same pair in both directions gives the same id
            return (string.CompareOrdinal(start, end) < 0 ? start + end : end + start) + ((short)viewStyle).ToString();
        }

        /// <summary>
        /// the objects on a tab page which are related with the original of an object (through a
        /// visible line of its view style), but not yet with the object itself
        /// </summary>
        public List<SM_Objekte> sm_getAllreadyRelatedObjekts(SM_Objekte objekt, SM_SocialMapTabPageDraft page)
        {
            List<SM_Objekte> result = new List<SM_Objekte>();
            foreach (SM_RelationLine line in this._sm_relationLines)
            {
                if (!line.sm_visible || line.sm_viewStyle != objekt.sm_viewStyle || line.sm_startObjekt == null || line.sm_endObjekt == null)
                {
                    continue;
                }
                SM_Objekte other;
                if (line.sm_startObjekt.sm_original == objekt.sm_original)
                {
                    other = line.sm_endObjekt;
                }
                else if (line.sm_endObjekt.sm_original == objekt.sm_original)
                {
                    other = line.sm_startObjekt;
                }
                else
                {
                    continue;
                }
                SM_Objekte onPage = this.sm_perspectiveData.sm_objektsData.sm_getCopyIn(other, page);
                if (onPage != null && onPage != objekt && !result.Contains(onPage) && !this.sm_existsLine(objekt, onPage, objekt.sm_viewStyle))
                {
                    result.Add(onPage);
                }
            }
            return result;
        }

        private bool sm_existsLine(SM_Objekte start, SM_Objekte end, SM_ViewStyles viewStyle)
        {
            return this._sm_relationLines.Exists(line => line.sm_viewStyle == viewStyle &&
                ((line.sm_startObjekt == start && line.sm_endObjekt == end) || (line.sm_startObjekt == end && line.sm_endObjekt == start)));
        }

        /// <summary>
        /// can a line be drawn between two objects; tells which existing line to show again, which
        /// original the new line has, and in which view styles it can be drawn
        /// </summary>
        public SM_RelationDrawInformation sm_creatable(SM_Objekte start, SM_Objekte end)
        {
            SM_RelationDrawInformation info = new SM_RelationDrawInformation();
            info.sm_drawable = false;
            if (start == null || end == null || start == end)
            {
                return info;
            }

            // the lines between the same pair, on any tab page
            info.sm_relationDuplicates = this._sm_relationLines.FindAll(line => line.sm_startObjekt != null && line.sm_endObjekt != null &&
                ((line.sm_startObjekt == start && line.sm_endObjekt == end) || (line.sm_startObjekt == end && line.sm_endObjekt == start)));
            info.sm_relationDuplicateOnThisTabpage = info.sm_relationDuplicates.Find(line => line.sm_visible && line.sm_parentTabpage == end.sm_parentTabpage);
            info.sm_relationLineForActivation = info.sm_relationDuplicates.Find(line => !line.sm_visible);
            info.sm_activedHiddenRelationLine = info.sm_relationLineForActivation != null;

            // a line between copies belongs to the line between the originals
            if (start.sm_isCopy || end.sm_isCopy)
            {
                SM_Objekte originalStart = start.sm_original;
                SM_Objekte originalEnd = end.sm_original;
                info.sm_originalRelationLine = this._sm_relationLines.Find(line => !line.sm_isCopy &&
                    ((line.sm_startObjekt == originalStart && line.sm_endObjekt == originalEnd) || (line.sm_startObjekt == originalEnd && line.sm_endObjekt == originalStart)));
                info.sm_createOriginalRelationLine = info.sm_originalRelationLine == null;
            }

            // the eco map line is possible while there is no visible one; genogram lines only
            // between persons of the genogram
            SM_ViewStyles styles = (SM_ViewStyles)0;
            if (!info.sm_relationDuplicates.Exists(line => line.sm_visible && line.sm_viewStyle == SM_ViewStyles.EcoMap && line.sm_parentTabpage == end.sm_parentTabpage))
            {
                styles |= SM_ViewStyles.EcoMap;
            }
            if (start.sm_viewStyle == SM_ViewStyles.Genogram && end.sm_viewStyle == SM_ViewStyles.Genogram &&
                !info.sm_relationDuplicates.Exists(line => line.sm_visible && line.sm_viewStyle == SM_ViewStyles.Genogram))
            {
                styles |= SM_ViewStyles.Genogram;
            }
            info.sm_viewStyle = styles;
            info.sm_drawable = styles != (SM_ViewStyles)0;
            return info;
        }

        /// <summary>
        /// can a line be drawn from a genogram couple line to an object (its child)
        /// </summary>
        public SM_RelationDrawInformation sm_creatable(SM_RelationLine parent, SM_Objekte end)
        {
            SM_RelationDrawInformation info = new SM_RelationDrawInformation();
            info.sm_viewStyle = SM_ViewStyles.GenogramChild;
            info.sm_relationDuplicates = this.sm_getRelationsLines(parent).FindAll(line => line.sm_endObjekt == end);
            info.sm_relationLineForActivation = info.sm_relationDuplicates.Find(line => !line.sm_visible);
            info.sm_activedHiddenRelationLine = info.sm_relationLineForActivation != null;
            // a child docks on the bracket that a genogram-type couple line draws
            info.sm_drawable = parent != null && end != null && parent.sm_viewStyle == SM_ViewStyles.Genogram && parent.sm_lineType == SM_LineTypes.Genogram &&
                parent.sm_startObjekt != end && parent.sm_endObjekt != end && info.sm_relationDuplicates.Count == 0;
            return info;
        }

        #endregion

        #region visibility and saving

        /// <summary>
        /// sets the visibility of a line without asking the subscribers
        /// </summary>
        public void sm_setVisiblity(SM_RelationLine line, bool visible)
        {
            this.sm_setVisiblity(line, visible, false);
        }

        /// <summary>
        /// sets the visibility of a line
        /// </summary>
        /// <param name="line">the line</param>
        /// <param name="visible">new visibility</param>
        /// <param name="AskUser">ask the subscribers before</param>
        public void sm_setVisiblity(SM_RelationLine line, bool visible, bool AskUser)
        {
            if (line == null)
            {
                return;
            }
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null)
            {
                DebugLogbook.write(new NullReferenceException("can't find line in lines_case for this guid " + line.sm_guid));
                return;
            }
            if (!row.IsNull("visible") && (bool)row["visible"] == visible)
            {
                return;
            }
            if (AskUser && this.sm_relationLineVisibilityChanging != null)
            {
                SM_VisibilityChangingEventArgs args = new SM_VisibilityChangingEventArgs(visible);
                this.sm_relationLineVisibilityChanging(line, args);
                if (args.sm_cancel)
                {
                    return;
                }
            }
            row["visible"] = visible;
            if (this.sm_relationLineVisibilityChanged != null)
            {
                this.sm_relationLineVisibilityChanged(line, new SM_VisibilityChangedEventArgs(visible));
            }
        }

        /// <summary>
        /// ignore the line and its child lines when saving
        /// </summary>
        public void sm_setSavingIgnoreState(SM_RelationLine line, bool ignore)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null)
            {
                throw new NullReferenceException("lines_case(" + line.sm_guid + ") row isn't available");
            }
            foreach (DataRow child in this.sm_tableLinesCase.Select(string.Format("guid = '{0}' OR fk_parentlinescase = '{0}'", line.sm_guid)))
            {
                child["saving_ignore"] = ignore;
            }
        }

        /// <summary>
        /// is the line ignored when saving
        /// </summary>
        public bool sm_getSavingIgnoreState(SM_RelationLine line)
        {
            DataRow row = this.sm_tableLinesCase.Rows.Find(line.sm_guid);
            if (row == null || row.IsNull("saving_ignore"))
            {
                return false;
            }
            return (bool)row["saving_ignore"];
        }

        #endregion

        #region third party

        /// <summary>
        /// the id of a line in another system (if lines_case has the column)
        /// </summary>
        public bool sm_getThirdPartyId(string linesCaseGuid, out string thirdPartyId)
        {
            thirdPartyId = string.Empty;
            if (!this.sm_tableLinesCase.Columns.Contains(COLUMN_THIRDPARTYID))
            {
                return false;
            }
            DataRow row = this.sm_tableLinesCase.Rows.Find(this.sm_getOriginal(linesCaseGuid));
            if (row == null)
            {
                return false;
            }
            thirdPartyId = row[COLUMN_THIRDPARTYID].ToString();
            return !string.IsNullOrEmpty(thirdPartyId);
        }

        /// <summary>
        /// sets the id of a line in another system (if lines_case has the column)
        /// </summary>
        public void sm_setThirdPartyId(string linesCaseGuid, string thirdPartyId)
        {
            if (!this.sm_tableLinesCase.Columns.Contains(COLUMN_THIRDPARTYID))
            {
                return;
            }
            DataRow row = this.sm_tableLinesCase.Rows.Find(this.sm_getOriginal(linesCaseGuid));
            if (row != null)
            {
                row[COLUMN_THIRDPARTYID] = thirdPartyId;
            }
        }

        /// <summary>
        /// does the line come from another system
        /// </summary>
        public bool sm_isThirdParty(SM_RelationLine line)
        {
            string thirdPartyId;
            return this.sm_getThirdPartyId(line.sm_guid, out thirdPartyId);
        }

        #endregion

        #region values

        /// <summary>
        /// the text of a line: its elements and its relation types
        /// </summary>
        public string sm_getText(SM_RelationLine line)
        {
            string start = line.sm_parentRelationLine != null
                ? this.sm_getText(line.sm_parentRelationLine)
                : (line.sm_startObjekt != null ? this.sm_perspectiveData.sm_objektsData.sm_getText(line.sm_startObjekt, false) : string.Empty);
            string end = line.sm_endObjekt != null ? this.sm_perspectiveData.sm_objektsData.sm_getText(line.sm_endObjekt, false) : string.Empty;
            List<string> types = new List<string>();
            foreach (SM_RelationTypeResult type in this.sm_getRelationTypes(line))
            {
                types.Add(type.sm_longDescription);
            }
            return types.Count == 0
                ? string.Format("{0} - {1}", start, end)
                : string.Format("{0} - {1} ({2})", start, end, string.Join(", ", types.ToArray()));
        }

        /// <summary>
        /// the value of a property of a line, if it may be read
        /// </summary>
        /// <param name="linesCaseGuid">the line</param>
        /// <param name="propertyWindowGuid">the property</param>
        /// <param name="synchronizeWithOriginal">read the value of the original</param>
        public string sm_getValueAsString(string linesCaseGuid, string propertyWindowGuid, bool synchronizeWithOriginal)
        {
            if (synchronizeWithOriginal)
            {
                linesCaseGuid = this.sm_getOriginal(linesCaseGuid);
            }
            DataRow[] rows = this.sm_tableLinesAnamnesis.Select(string.Format("fk_linescase = '{0}' AND fk_propertywindow = '{1}'", linesCaseGuid, propertyWindowGuid));
            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.sm_getAccessRights(propertyWindowGuid);
            if (rows.Length > 0 && accessRight != null && accessRight.Read && !rows[0].IsNull("value"))
            {
                return rows[0]["value"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// fills the access rights and the value of a property of a line (copies which are
        /// synchronized with their original read the value of the original)
        /// </summary>
        public void sm_getValue(SM_RelationLine line, SM_PropertyWindowValueAccessData data)
        {
            if (line == null || data == null)
            {
                return;
            }
            string linesCaseGuid = line.sm_synchronizeWithOriginal ? this.sm_getOriginal(line.sm_guid) : line.sm_guid;
            DataRow[] rows = this.sm_tableLinesAnamnesis.Select(string.Format("fk_linescase = '{0}' AND fk_propertywindow = '{1}'", linesCaseGuid, data.sm_propertyWindowData.sm_guid));
            data.sm_accessRights = this.sm_perspectiveData.sm_getAccessRights(data.sm_propertyWindowData.sm_guid);
            DataRow row = rows.Length > 0 && data.sm_accessRights.Read && (!data.sm_accessRights.Anonym || data.sm_accessRights.Pseudo) ? rows[0] : null;
            data.sm_valueData = new SM_PropertyWindowValueData(data.sm_propertyWindowData, row);
        }

        /// <summary>
        /// sets the value of a property of a line
        /// </summary>
        /// <param name="line">the line</param>
        /// <param name="newValue">property and value</param>
        /// <param name="synchronizeWithOriginal">write the value to the original</param>
        public SM_DataChangeStates sm_setValue(SM_RelationLine line, SM_PropertyWindowValueData newValue, bool synchronizeWithOriginal)
        {
            if (newValue == null || newValue.sm_propertyWindowData == null || !SM_SocialMapElementDraft.sm_isAlive(line))
            {
                return SM_DataChangeStates.ParameterError;
            }
            if (synchronizeWithOriginal && line.sm_isCopy && line.sm_original != null)
            {
                line = line.sm_original;
            }
            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.SM_GetAccess(newValue.sm_access);
            if (!accessRight.Change && !accessRight.Create)
            {
                return SM_DataChangeStates.AccessDenied;
            }

            SM_DataChangeStates output;
            DataRow[] rows = this.sm_tableLinesAnamnesis.Select(string.Format("fk_linescase = '{0}' AND fk_propertywindow = '{1}'", line.sm_guid, newValue.sm_propertyWindowData.sm_guid));
            if (rows.Length > 0)
            {
                if (newValue.sm_value != null && rows[0]["value"].ToString() == newValue.sm_value.ToString())
                {
                    return SM_DataChangeStates.SameData;
                }
                rows[0]["value"] = newValue.sm_value ?? DBNull.Value;
                rows[0]["t_lastchange"] = DateTime.Now;
                output = SM_DataChangeStates.DataChanged;
            }
            else
            {
                DataRow row = this.sm_tableLinesAnamnesis.NewRow();
                row["guid"] = Guid.NewGuid().ToString();
                row["fk_linescase"] = line.sm_guid;
                row["fk_propertywindow"] = newValue.sm_propertyWindowData.sm_guid;
                row["value"] = newValue.sm_value ?? DBNull.Value;
                row["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
                row["t_save"] = DateTime.Now;
                row["t_lastchange"] = DateTime.Now;
                row["ts_linesanamnesis"] = DateTime.Now;
                this.sm_tableLinesAnamnesis.Rows.Add(row);
                output = SM_DataChangeStates.DataChanged | SM_DataChangeStates.DataCreated;
            }
            if (newValue.sm_callEvents && this.sm_relationLineContentChanged != null)
            {
                this.sm_relationLineContentChanged(line);
            }
            return output;
        }

        #endregion

        #region color and thickness

        /// <summary>
        /// the default color of a line: the color of its first relation type of its view style
        /// which has one
        /// </summary>
        public Color sm_checkColor(SM_RelationLine line)
        {
            SM_RelationTypeResult type = this.sm_getTypeOfViewStyle(line, res => res.sm_realtionTypeDef.sm_lineColor != Color.Empty);
            return type != null ? type.sm_realtionTypeDef.sm_lineColor : Color.Black;
        }

        /// <summary>
        /// the default thickness of a line: the thickness of its first relation type of its view
        /// style which has one
        /// </summary>
        public int sm_checkThickness(SM_RelationLine line)
        {
            SM_RelationTypeResult type = this.sm_getTypeOfViewStyle(line, res => res.sm_realtionTypeDef.sm_lineThickness > 0);
            return type != null ? (int)type.sm_realtionTypeDef.sm_lineThickness : 1;
        }

        private SM_RelationTypeResult sm_getTypeOfViewStyle(SM_RelationLine line, Predicate<SM_RelationTypeResult> match)
        {
            SM_ViewStyles style = line.sm_viewStyle;
            List<SM_RelationTypeResult> types = line.sm_relationtypes ?? new List<SM_RelationTypeResult>();
            SM_RelationTypeResult type = types.Find(res => res != null && (res.sm_realtionTypeDef.sm_viewStyle & style) == style && match(res));
            return type ?? types.Find(res => res != null && match(res));
        }

        /// <summary>
        /// the color a trackbar of the line gives it, Color.Empty if none
        /// </summary>
        public Color sm_getColor(SM_RelationLine line)
        {
            SM_TrackDataResultModel result = this.sm_getShownTrackData(line, SM_TrackbarChangeMethods.ChangeColor);
            return result != null ? result.sm_currentColor : Color.Empty;
        }

        /// <summary>
        /// the thickness a trackbar of the line gives it, 0 if none
        /// </summary>
        public int sm_getThickness(SM_RelationLine line)
        {
            SM_TrackDataResultModel result = this.sm_getShownTrackData(line, SM_TrackbarChangeMethods.ChangeThickness);
            return result != null ? result.sm_currentLineThickness : 0;
        }

        private SM_TrackDataResultModel sm_getShownTrackData(SM_RelationLine line, SM_TrackbarChangeMethods method)
        {
            if (line == null)
            {
                return null;
            }
            return this.sm_perspectiveData.SM_TrackBarsLines.sm_getResults(line).Find(res => res.sm_changeMethod == method && res.sm_showValueChange);
        }

        /// <summary>
        /// gives the line a color
        /// </summary>
        public void sm_setColor(SM_RelationLine line, Color color)
        {
            if (this.sm_relationLineColorChanged != null)
            {
                this.sm_relationLineColorChanged(line, color);
            }
        }

        /// <summary>
        /// gives the line its default color back
        /// </summary>
        public void sm_setColor(SM_RelationLine line)
        {
            this.sm_setColor(line, this.sm_checkColor(line));
        }

        /// <summary>
        /// gives the line a thickness
        /// </summary>
        public void sm_setThickness(SM_RelationLine line, int thickness)
        {
            if (this.sm_relationLineTicknessChanged != null)
            {
                this.sm_relationLineTicknessChanged(line, thickness);
            }
        }

        /// <summary>
        /// gives the line its default thickness back
        /// </summary>
        public void sm_setThickness(SM_RelationLine line)
        {
            this.sm_setThickness(line, this.sm_checkThickness(line));
        }

        #endregion

        #region relation types

        /// <summary>
        /// the relation types of a line (stored at its original)
        /// </summary>
        public List<SM_RelationTypeResult> sm_getRelationTypes(SM_RelationLine line)
        {
            List<SM_RelationTypeResult> result = new List<SM_RelationTypeResult>();
            if (line == null || string.IsNullOrEmpty(line.sm_guid))
            {
                return result;
            }
            foreach (DataRow row in this.sm_tableRelationTypes.Select(string.Format("fk_linescase = '{0}'", this.sm_getOriginal(line.sm_guid))))
            {
                SM_RelationTypeDefinition definition = this.sm_relationTypeDefinitions.Find(def => StringFunctions.isEqual(def.sm_guid, row["fk_relationstypes"].ToString()));
                if (definition == null)
                {
                    continue;
                }
                SM_RelationTypeResult type = new SM_RelationTypeResult(definition);
                type.sm_guid = row["guid"].ToString();
                type.sm_description = row["relationdescription"].ToString();
                result.Add(type);
            }
            return result;
        }

        /// <summary>
        /// the standard relation type of the view style of a line (not yet stored); a child line
        /// has none, it carries only the child types chosen for it
        /// </summary>
        public SM_RelationTypeResult sm_setStandardRelationType(SM_RelationLine line)
        {
            SM_RelationTypeDefinition definition;
            if (line.sm_viewStyle == SM_ViewStyles.Genogram)
            {
                definition = this.sm_relationTypeDefinitions.Find(def => def.sm_defaultGenogramType);
            }
            else if (line.sm_viewStyle == SM_ViewStyles.GenogramChild)
            {
                definition = null;
            }
            else
            {
                definition = this.sm_relationTypeDefinitions.Find(def => def.sm_defaultSocialMapType);
            }
            return definition == null ? null : new SM_RelationTypeResult(definition);
        }

        /// <summary>
        /// adds a relation type to a line and tells the subscribers
        /// </summary>
        public bool sm_addRelationType(SM_RelationLine line, SM_RelationTypeResult type)
        {
            return this.sm_addRelationType(line, type, true);
        }

        /// <summary>
        /// adds a relation type to a line
        /// </summary>
        /// <returns>false if the line has it already and the type can be used once only</returns>
        public bool sm_addRelationType(SM_RelationLine line, SM_RelationTypeResult type, bool raiseEvent)
        {
            if (line == null || type == null || string.IsNullOrEmpty(line.sm_guid))
            {
                return false;
            }
            string original = this.sm_getOriginal(line.sm_guid);
            if (!string.IsNullOrEmpty(type.sm_guid) && this.sm_tableRelationTypes.Rows.Find(type.sm_guid) != null)
            {
                return false;
            }
            if (!type.sm_realtionTypeDef.sm_multiUse && this.sm_tableRelationTypes.Select(string.Format("fk_linescase = '{0}' AND fk_relationstypes = '{1}'", original, type.sm_realtionTypeDef.sm_guid)).Length > 0)
            {
                return false;
            }
            if (string.IsNullOrEmpty(type.sm_guid))
            {
                type.sm_guid = Guid.NewGuid().ToString();
            }
            DataRow row = this.sm_tableRelationTypes.NewRow();
            row["guid"] = type.sm_guid;
            row["fk_linescase"] = original;
            row["fk_relationstypes"] = type.sm_realtionTypeDef.sm_guid;
            row["relationdescription"] = type.sm_description;
            row["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
            row["ts_linescaserelationtypesmapping"] = DateTime.Now;
            this.sm_tableRelationTypes.Rows.Add(row);
            if (raiseEvent && this.sm_relationTypeAdded != null)
            {
                this.sm_relationTypeAdded(line, type);
            }
            return true;
        }

        /// <summary>
        /// stores the description of a relation type of a line
        /// </summary>
        public void sm_updateRelationType(SM_RelationLine line, SM_RelationTypeResult type)
        {
            DataRow row = string.IsNullOrEmpty(type.sm_guid) ? null : this.sm_tableRelationTypes.Rows.Find(type.sm_guid);
            if (row == null)
            {
                return;
            }
            row["relationdescription"] = type.sm_description;
            row["ts_linescaserelationtypesmapping"] = DateTime.Now;
            if (this.sm_relationTypeChanged != null)
            {
                this.sm_relationTypeChanged(line, type);
            }
        }

        /// <summary>
        /// removes a relation type from a line
        /// </summary>
        /// <param name="line">the line</param>
        /// <param name="type">the relation type</param>
        /// <param name="AskUser">let the line's own handler decide first</param>
        public void sm_removeRelationType(SM_RelationLine line, SM_RelationTypeResult type, bool AskUser)
        {
            DataRow row = type == null || string.IsNullOrEmpty(type.sm_guid) ? null : this.sm_tableRelationTypes.Rows.Find(type.sm_guid);
            if (row == null)
            {
                return;
            }
            if (AskUser && this.sm_relationTypeRemoving != null)
            {
                foreach (SM_RelationTypeRemoving handler in this.sm_relationTypeRemoving.GetInvocationList())
                {
                    if (handler.Target == line)
                    {
                        if (!handler(line, type))
                        {
                            return;
                        }
                        break;
                    }
                }
            }
            row.Delete();
            if (this.sm_relationTypeRemoved != null)
            {
                this.sm_relationTypeRemoved(line, type);
            }
        }

        #endregion
    }
}
