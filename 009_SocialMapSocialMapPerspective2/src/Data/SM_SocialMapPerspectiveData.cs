using System;
using System.Collections.Generic;
using System.Data;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Functions.Registration;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Die Daten der SocialMap-Perspektive: eine Erweiterung der Kerndaten (ICoreDataExtension), die
    /// der Kern beim Laden der Programmdaten unter ihrer Guid anmeldet. Sie hält die Definitionen,
    /// die die Lader (Data/Loads) aufbauen, und die Datenklassen des geöffneten Falls; alle lesen
    /// und schreiben im DataSet der Elementdaten des Kerns.
    /// </summary>
    public class SM_SocialMapPerspectiveData : ICoreDataExtension
    {
        #region constants

        /// <summary>
        /// Schlüssel, unter dem die Perspektivdaten in sm_data.sm_extensionData stehen
        /// </summary>
        public const string EXTENSION_GUID = "fcc9446a-112f-4685-8941-f721540008de";

        #endregion

        #region fields

        private SM_Data _sm_data;

        #endregion

        #region constructors

        /// <summary>
        /// Konstruktor (der PluginLoader legt die Erweiterung an)
        /// </summary>
        public SM_SocialMapPerspectiveData()
        {
            this.sm_objektDrawingDatas = new List<SM_ObjektDrawingModel>();
            this.sm_propertyWindowData = new List<SM_PropertyWindowGroupData>();
            this.sm_trackDataDefinitions = new List<SM_TrackDataDefinition>();
            this.sm_trackDataGroupsDefinitions = new List<SM_TrackDataGroupsDefinition>();
            this.sm_trackbarColorData = new List<SM_TrackbarColorData>();

            this.sm_objektsData = new SM_ObjektsData(this);
            this.sm_relationLineData = new SM_RelationLineData(this);
            this.sm_genogram = new SM_GenogramData(this);
            this.sm_objectsGroupsData = new SM_ObjectsGroupsData(this);
            this.sm_caseData = new SM_CaseData(this);
            this.sm_attached = new SM_AttachedData(this);
            this.sm_historyData = new SM_HistoryData(this);
            this.sm_load = new SM_LoadCaseData(this);
            this.sm_save = new SM_CaseSaveData(this);
            this.sm_caseHypothesis = new SM_CaseHypothesisData(this);
            this.sm_propertyData = new SM_PropertyData(this);
            this.SM_TrackBarsObjects = new SM_TrackbarManagement(this, "fk_objectscase", SM_DataTables.trackbars_objectscase.ToString(), "ts_trackbarsobjectscase");
            this.SM_TrackBarsLines = new SM_TrackbarManagement(this, "fk_linescase", SM_DataTables.trackbars_linescase.ToString(), "ts_trackbarslinescase");
            this.SM_Dimensionen = new SM_DimensionsPunkte(this);
            this.sm_applicationControlling = new SM_ApplicationControlling(this);
            this.sm_attachedDocuments = new SM_AttachedDocumentsData(this);
            this.sm_indicatorsData = new SM_IndicatorsData(this);
        }

        #endregion

        #region ICoreDataExtension

        /// <summary>
        /// Schlüssel der Erweiterung
        /// </summary>
        public string sm_guid
        {
            get { return EXTENSION_GUID; }
        }

        /// <summary>
        /// Die Perspektivdaten werden immer geladen
        /// </summary>
        public bool sm_loadable
        {
            get { return true; }
        }

        /// <summary>
        /// Die Kerndaten; der Kern setzt sie vor sm_init
        /// </summary>
        public SM_Data sm_data
        {
            get { return this._sm_data; }
            set { this._sm_data = value; }
        }

        /// <summary>
        /// Initialisiert die Erweiterung: die Definitionen füllen die Lader danach
        /// </summary>
        public void sm_init()
        {
            this.sm_userGuidOnLogin = this._sm_data == null ? null : this._sm_data.sm_userData.SM_UserGuid;
        }

        /// <summary>
        /// Name des Plugins
        /// </summary>
        public string name
        {
            get { return "socialmapperspectivedata"; }
        }

        /// <summary>
        /// Mindestversion des Kerns
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 12, 2250); }
        }

        #endregion

        #region data classes

        /// <summary>
        /// Objekte des Falls
        /// </summary>
        public SM_ObjektsData sm_objektsData { get; private set; }

        /// <summary>
        /// Beziehungslinien des Falls
        /// </summary>
        public SM_RelationLineData sm_relationLineData { get; private set; }

        /// <summary>
        /// Generationen des Genogramms
        /// </summary>
        public SM_GenogramData sm_genogram { get; private set; }

        /// <summary>
        /// Objektgruppen
        /// </summary>
        public SM_ObjectsGroupsData sm_objectsGroupsData { get; private set; }

        /// <summary>
        /// Fälle
        /// </summary>
        public SM_CaseData sm_caseData { get; private set; }

        /// <summary>
        /// Angehängte Objekte (Symptome)
        /// </summary>
        public SM_AttachedData sm_attached { get; private set; }

        /// <summary>
        /// Historien
        /// </summary>
        public SM_HistoryData sm_historyData { get; private set; }

        /// <summary>
        /// Öffnen eines Falls
        /// </summary>
        public SM_LoadCaseData sm_load { get; private set; }

        /// <summary>
        /// Speichern eines Falls
        /// </summary>
        public SM_CaseSaveData sm_save { get; private set; }

        /// <summary>
        /// Hypothesen des Falls
        /// </summary>
        public SM_CaseHypothesisData sm_caseHypothesis { get; private set; }

        /// <summary>
        /// Feste Eigenschaften des Eigenschaftsfensters
        /// </summary>
        public SM_PropertyData sm_propertyData { get; private set; }

        /// <summary>
        /// Schieberegler der Objekte
        /// </summary>
        public SM_TrackbarManagement SM_TrackBarsObjects { get; private set; }

        /// <summary>
        /// Schieberegler der Beziehungslinien
        /// </summary>
        public SM_TrackbarManagement SM_TrackBarsLines { get; private set; }

        /// <summary>
        /// Dimensionspunkte
        /// </summary>
        public SM_DimensionsPunkte SM_Dimensionen { get; private set; }

        /// <summary>
        /// Eingriffe anderer Plugins (Eigenschaftsfenster, Kontextmenüs)
        /// </summary>
        public SM_ApplicationControlling sm_applicationControlling { get; private set; }

        /// <summary>
        /// Dokumente des Falls
        /// </summary>
        public SM_AttachedDocumentsData sm_attachedDocuments { get; private set; }

        /// <summary>
        /// Indikatoren des Falls
        /// </summary>
        public SM_IndicatorsData sm_indicatorsData { get; private set; }

        #endregion

        #region definitions

        /// <summary>
        /// Die Objektarten (SM_LoadObjects)
        /// </summary>
        public List<SM_ObjektDrawingModel> sm_objektDrawingDatas { get; private set; }

        /// <summary>
        /// Die Gruppen des Eigenschaftsfensters (SM_LoadPropertyWindow)
        /// </summary>
        public List<SM_PropertyWindowGroupData> sm_propertyWindowData { get; private set; }

        /// <summary>
        /// Alle Schieberegler (SM_LoadTrackbars)
        /// </summary>
        public List<SM_TrackDataDefinition> sm_trackDataDefinitions { get; private set; }

        /// <summary>
        /// Die Gruppen der Schieberegler (SM_LoadTrackbars)
        /// </summary>
        public List<SM_TrackDataGroupsDefinition> sm_trackDataGroupsDefinitions { get; private set; }

        /// <summary>
        /// Die Farbverläufe der Schieberegler (SM_LoadTrackbars)
        /// </summary>
        public List<SM_TrackbarColorData> sm_trackbarColorData { get; private set; }

        /// <summary>
        /// Liefert die Objektart zur Guid
        /// </summary>
        /// <returns>die Objektart oder null</returns>
        public SM_ObjektDrawingModel sm_getObjectDrawingData(string objectsGuid)
        {
            return this.sm_objektDrawingDatas.Find(match => StringFunctions.isEqual(match.sm_guid, objectsGuid));
        }

        /// <summary>
        /// Liefert die Eigenschaft zur Guid aus allen Gruppen des Eigenschaftsfensters
        /// </summary>
        /// <returns>die Eigenschaft oder null</returns>
        public SM_PropertyWindowModel sm_getPropertyWindowData(string guid)
        {
            for (int i = 0; i < this.sm_propertyWindowData.Count; i++)
            {
                SM_PropertyWindowModel model = this.sm_propertyWindowData[i].sm_controlslist.Find(match => StringFunctions.isEqual(match.sm_guid, guid));
                if (model != null)
                {
                    return model;
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert die Gruppen des Eigenschaftsfensters eines Elementtyps mit den Eigenschaften, die
        /// die Auswahl zeigt (Kopien, damit jedes Fenster eigene Controls hat). Gruppen ohne
        /// Eigenschaft fallen weg.
        /// </summary>
        public List<SM_PropertyWindowGroupData> sm_getProperties(SM_ElementTypes elementType, SM_PropertywindowDataSelector selector)
        {
            List<SM_PropertyWindowGroupData> result = new List<SM_PropertyWindowGroupData>();
            foreach (SM_PropertyWindowGroupData group in this.sm_propertyWindowData.FindAll(match => match.sm_elementType == elementType))
            {
                SM_PropertyWindowGroupData copy = group.Clone();
                copy.sm_controlslist.RemoveAll(model => !sm_isSelected(model, selector));
                if (selector == SM_PropertywindowDataSelector.GenogramSmart || selector == SM_PropertywindowDataSelector.GenogramAnamnesis)
                {
                    copy.sm_controlslist.Sort((x, y) => x.sm_orderGenogram.CompareTo(y.sm_orderGenogram));
                }
                if (copy.sm_controlslist.Count > 0)
                {
                    result.Add(copy);
                }
            }
            return result;
        }

        /// <summary>
        /// Zeigt die Auswahl des Eigenschaftsfensters diese Eigenschaft?
        /// </summary>
        private static bool sm_isSelected(SM_PropertyWindowModel model, SM_PropertywindowDataSelector selector)
        {
            switch (selector)
            {
                case SM_PropertywindowDataSelector.SocialMapSmart:
                    return model.sm_socialMap;
                case SM_PropertywindowDataSelector.SocialMapAnamnesis:
                    return model.sm_anamnesisSocialMap;
                case SM_PropertywindowDataSelector.GenogramSmart:
                    return model.sm_genogram;
                case SM_PropertywindowDataSelector.GenogramAnamnesis:
                    return model.sm_anamnesisGenogram;
                case SM_PropertywindowDataSelector.clientmanagment:
                    return model.sm_clientManagment;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Hat der Elementtyp Eigenschaften, die nur in der Anamnese stehen?
        /// </summary>
        public bool SM_NeedAnamneseButton(SM_ElementTypes elementType)
        {
            return this.sm_propertyWindowData.Exists(group => group.sm_elementType == elementType &&
                group.sm_controlslist.Exists(model => model.sm_anamnesisSocialMap || model.sm_anamnesisGenogram));
        }

        /// <summary>
        /// Hat das Objekt oder die Linie mit dieser Guid einen Wert in einer Eigenschaft der Gruppen
        /// dieses Elementtyps (etwa der Daten eines Dimensionspunktes)?
        /// </summary>
        public bool sm_isDefinedContent(SM_ElementTypes elementType, string guid)
        {
            List<string> properties = new List<string>();
            foreach (SM_PropertyWindowGroupData group in this.sm_propertyWindowData.FindAll(match => match.sm_elementType == elementType))
            {
                foreach (SM_PropertyWindowModel model in group.sm_controlslist)
                {
                    properties.Add(model.sm_guid);
                }
            }
            if (properties.Count == 0 || string.IsNullOrEmpty(guid))
            {
                return false;
            }
            string filter = "fk_propertywindow IN ('" + string.Join("', '", properties.ToArray()) + "') AND value <> '' AND {0} = '" + guid.Replace("'", "''") + "'";
            DataTable objects = this.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()];
            DataTable lines = this.sm_elementData.Tables[SM_DataTables.lines_anamnesis.ToString()];
            return (objects != null && objects.Select(string.Format(filter, "fk_objectscase")).Length > 0)
                || (lines != null && lines.Select(string.Format(filter, "fk_linescase")).Length > 0);
        }

        /// <summary>
        /// Liefert den Schieberegler zur Guid
        /// </summary>
        /// <returns>der Schieberegler oder null</returns>
        public SM_TrackDataDefinition sm_getTrackDataDefinition(string guid)
        {
            return this.sm_trackDataDefinitions.Find(match => StringFunctions.isEqual(match.sm_guid, guid));
        }

        /// <summary>
        /// Die Gruppen der Schieberegler eines Elementes: die der Zeilen in
        /// trackbargroups_elements_mapping mit der Guid der Objektart, oder ohne Objektart mit
        /// seinem Elementtyp.
        /// </summary>
        internal List<SM_TrackDataGroupsDefinition> sm_getTrackDataGroupsDefinitions(SM_ElementTypes elementType, string objectsGuid)
        {
            List<string> groups = this.sm_getMappedGroups(SM_DataTables.trackbargroups_elements_mapping, "fk_trackbargroups", elementType, objectsGuid);
            return this.sm_trackDataGroupsDefinitions.FindAll(match => groups.Contains(match.sm_guid));
        }

        /// <summary>
        /// Die Indikatorgruppen eines Elementes (wie sm_getTrackDataGroupsDefinitions mit der
        /// Tabelle indicatorgroups_elements_mapping)
        /// </summary>
        internal List<SM_IndicatorGroupDefinition> sm_getIndicatorGroupDefinitions(SM_ElementTypes elementType, string objectsGuid)
        {
            List<string> groups = this.sm_getMappedGroups(SM_DataTables.indicatorgroups_elements_mapping, "fk_indicatorgroups", elementType, objectsGuid);
            return this.sm_indicatorsData.sm_indicatorGroups.FindAll(match => groups.Contains(match.sm_guid));
        }

        private List<string> sm_getMappedGroups(SM_DataTables table, string groupColumn, SM_ElementTypes elementType, string objectsGuid)
        {
            List<string> groups = new List<string>();
            DataTable mapping = this.sm_elementData.Tables[table.ToString()];
            if (mapping == null)
            {
                return groups;
            }
            foreach (DataRow row in mapping.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                bool matches = row.IsNull("fk_objects") || row["fk_objects"].ToString().Length == 0
                    ? StringFunctions.isEqual(row["elementtyp"].ToString(), elementType.ToString())
                    : StringFunctions.isEqual(row["fk_objects"].ToString(), objectsGuid);
                if (matches)
                {
                    groups.Add(row[groupColumn].ToString());
                }
            }
            return groups;
        }

        #endregion

        #region case data

        /// <summary>
        /// Die neuen Werte einer Historie seit einem Zeitpunkt: je geänderter Eigenschaft eines
        /// Objektes eine Zeile mit Objekt, Eigenschaft, Wert und Zeitpunkt der Änderung.
        /// </summary>
        public DataTable sm_getNewData(string historyGuid, DateTime since)
        {
            DataTable result = new DataTable("newdata");
            result.Columns.Add("element", typeof(string));
            result.Columns.Add("property", typeof(string));
            result.Columns.Add("value", typeof(string));
            result.Columns.Add("lastchange", typeof(DateTime));

            DataTable values = this.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()];
            DataTable objects = this.sm_elementData.Tables[SM_DataTables.objects_case.ToString()];
            foreach (DataRow row in values.Select("t_lastchange >= #" + since.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#", "t_lastchange ASC"))
            {
                DataRow objectRow = objects.Rows.Find(row["fk_objectscase"]);
                if (objectRow == null || objectRow["fk_history"].ToString() != historyGuid)
                {
                    continue;
                }
                SM_PropertyWindowModel property = this.sm_getPropertyWindowData(row["fk_propertywindow"].ToString());
                result.Rows.Add(
                    this.sm_objektsData.sm_getTextForObjekts(row["fk_objectscase"].ToString(), false),
                    property == null ? row["fk_propertywindow"].ToString() : property.sm_labelText,
                    this.sm_objektsData.sm_getValueAsString(row["fk_objectscase"].ToString(), row["fk_propertywindow"].ToString()),
                    row["t_lastchange"]);
            }
            return result;
        }

        /// <summary>
        /// Nimmt eine Krankheit in die Tabelle der Krankheiten auf, wenn es sie dort noch nicht gibt
        /// </summary>
        /// <param name="display">Name der Krankheit</param>
        /// <param name="value">ICD-10-Schlüssel</param>
        public void sm_addDisease(string display, string value)
        {
            DataTable diseases = this.sm_elementData.Tables[SM_DataTables.diseases.ToString()];
            if (diseases == null || diseases.Select("icd10 = '" + (value ?? string.Empty).Replace("'", "''") + "'").Length > 0)
            {
                return;
            }
            DataRow row = diseases.NewRow();
            row["guid"] = Guid.NewGuid().ToString();
            row["name"] = display;
            row["icd10"] = value;
            diseases.Rows.Add(row);
        }

        /// <summary>
        /// Die Zugriffsrechte für einen Zugriffswert (SM_PropertyWindowAccessRights) in der
        /// aktuellen Ansicht
        /// </summary>
        public SM_AccessRightViewModel SM_GetAccess(byte access)
        {
            switch ((SM_PropertyWindowAccessRights)access)
            {
                case SM_PropertyWindowAccessRights.None:
                    return SM_AccessRightViewModel.AccessNone;
                case SM_PropertyWindowAccessRights.AnonymRead:
                    return SM_AccessRightViewModel.AccessFull;
            }
            if (this.sm_currentViewState == SM_ViewStates.Anonym)
            {
                return SM_AccessRightViewModel.AccessAnonym;
            }
            if (this.sm_currentViewState == SM_ViewStates.Pseudo)
            {
                return SM_AccessRightViewModel.AccessPseudo;
            }
            if ((SM_PropertyWindowAccessRights)access == SM_PropertyWindowAccessRights.Read)
            {
                return SM_AccessRightViewModel.AccessReadonly;
            }
            return SM_AccessRightViewModel.AccessFull;
        }

        #endregion

        #region core data

        /// <summary>
        /// Das DataSet der Elementdaten
        /// </summary>
        public DataSet sm_elementData
        {
            get { return this._sm_data.sm_elementData; }
        }

        /// <summary>
        /// Die Connectoren
        /// </summary>
        public SM_Data.SM_ConnectorData sm_connectorData
        {
            get { return this._sm_data.sm_connectorData; }
        }

        /// <summary>
        /// Benutzer und Benutzereinstellungen
        /// </summary>
        public SM_Data.SM_UserData sm_userData
        {
            get { return this._sm_data.sm_userData; }
        }

        /// <summary>
        /// Die Lizenzverwaltung
        /// </summary>
        public LicenseHandler sm_license
        {
            get { return this._sm_data.sm_license; }
        }

        /// <summary>
        /// Die Sprachverwaltung
        /// </summary>
        public Language sm_language
        {
            get { return this._sm_data == null ? Language.Instance() : this._sm_data.sm_language; }
        }

        /// <summary>
        /// Der Aspekt der Anmeldung
        /// </summary>
        public SM_ControllerAspect sm_currentAspect
        {
            get { return this._sm_data.sm_currentAspect; }
        }

        /// <summary>
        /// Liefert den Aspekt zur Guid
        /// </summary>
        public SM_ControllerAspect sm_getAspect(string aspectGuid)
        {
            return this._sm_data.sm_getAspect(aspectGuid);
        }

        /// <summary>
        /// Die Version der SocialMap-Daten, mit der gespeichert wird
        /// </summary>
        public SM_ControllerSocialMapDataVersion sm_currentSocialMapVersion
        {
            get { return this._sm_data.sm_currentSocialMapVersion; }
        }

        /// <summary>
        /// Liefert die Version zur Guid
        /// </summary>
        public SM_ControllerSocialMapDataVersion sm_getSocialMapVersion(string guid)
        {
            return this._sm_data.sm_getSocialMapVersion(guid);
        }

        /// <summary>
        /// Die Guid der aktuellen Version
        /// </summary>
        public string sm_currentVersionGuid
        {
            get { return this._sm_data.sm_currentVersionGuid; }
        }

        /// <summary>
        /// Die aktuelle Ansicht
        /// </summary>
        public SM_ViewStates sm_currentViewState
        {
            get { return this._sm_data.sm_currentViewState; }
        }

        /// <summary>
        /// Schaltet in die anonyme Ansicht
        /// </summary>
        public void sm_setViewStateToAnonym()
        {
            this._sm_data.sm_setViewStateToAnonym();
        }

        /// <summary>
        /// Schaltet in die vollständige Ansicht
        /// </summary>
        public void sm_setViewStateToFull()
        {
            this._sm_data.sm_setViewStateToFull();
        }

        /// <summary>
        /// Wird ausgelöst, wenn sich die Ansicht der Kerndaten ändert
        /// </summary>
        public event SM_ViewStateChanged sm_viewStateChanged
        {
            add { this._sm_data.sm_viewStateChanged += value; }
            remove { this._sm_data.sm_viewStateChanged -= value; }
        }

        /// <summary>
        /// Die Zugriffsrechte auf eine Eigenschaft in der aktuellen Ansicht
        /// </summary>
        public SM_AccessRightViewModel sm_getAccessRights(string propertyWindowGuid)
        {
            return this._sm_data.sm_getAccessRights(propertyWindowGuid);
        }

        /// <summary>
        /// Die Guid des Benutzers, der sich angemeldet hat
        /// </summary>
        public string sm_userGuidOnLogin { get; private set; }

        /// <summary>
        /// Läuft das Programm mit Debug-Log?
        /// </summary>
        public bool sm_isDebug
        {
            get { return this._sm_data.sm_isDebug; }
        }

        #endregion
    }
}
