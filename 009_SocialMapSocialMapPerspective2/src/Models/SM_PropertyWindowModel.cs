using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Repräsentriert ein Model für den Propertywindow, als ElementData für das Model des PropertyWindow.
    /// </summary>
    public class SM_PropertyWindowModel : SM_ModelBase, ITranslate
    {
        public const string BLANKLINE_CONTROL_NAME =  "blankline";
        /// <summary>
        /// Eltern der Gruppe (Gruppe in die das Property gehört)
        /// </summary>
        private SM_PropertyWindowGroupData _sm_parentGroup;

        /// <summary>
        /// Displayorder Genogramm
        /// </summary>
        private uint _sm_orderGenogram = uint.MaxValue;
        

        /// <summary>
        /// Displayorder Soziogramm
        /// </summary>
        private uint _sm_orderSocialMap = uint.MaxValue;

        /// <summary>
        /// Objektdrawingdata
        /// </summary>
        private SM_ObjektDrawingModel _sm_objektDrawingData;
        /// <summary>
        /// Ist im anamnesen möglich?
        /// </summary>
        private bool _sm_anamnesisSocialMap;
        /// <summary>
        /// Ist im anamnesen möglich?
        /// </summary>
        private bool _sm_anamnesisGenogram;
        /// <summary>
        /// Ist im Clientmanagment angezeigt werden?
        /// </summary>
        private bool _sm_clientManagment;

        /// <summary>
        /// Access bzw. Security Level
        /// </summary>
        private byte _sm_acces = 255;

        /// <summary>
        /// Ist im SocialMap?
        /// </summary>
        private bool _sm_socialMap;

        /// <summary>
        /// Handelt es sich um ein recaption Property?
        /// recaption bedeutet das hierrüber fremde Tabelle gesteuert wird.
        /// </summary>
        private string _sm_schema;

        /// <summary>
        /// Handelt es sich um ein recaption Property?
        /// recaption bedeutet das hierrüber fremde Tabelle gesteuert wird.
        /// </summary>
        private string _sm_schemaValue;
        /// <summary>
        /// Properties
        /// </summary>
        private string _sm_properties  = String.Empty;
        /// <summary>
        /// Language instanz per Dependencyinjection
        /// </summary>
        private Language _sm_language;
        /// <summary>
        /// Soll es angezeigt werden im Genogramm
        /// </summary>
        private bool _sm_genogram;
        /// <summary>
        /// Der Typ des Controls welches diesse Model representiert.
        /// </summary>
        private Type _sm_controlType;
        /// <summary>
        /// Der Name des Controls welches diesse Model representiert.
        /// </summary>
        private string _sm_controlName;

        /// <summary>
        /// Welcher INhalt ist hier abgelegt um auf eventuelle GUI änderungen zu reagieren.
        /// </summary>
        private SM_ContentIdentifierForGUIChanges _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.None;
        /// <summary>
        /// Collection für die einzelen Properties die in SM_Property gesetzt werden können.
        /// Im Normalfall nur ein leeres Hashtable, exis nur wenn Properties vorhanden sind.
        /// </summary>
        private Hashtable _sm_propertyCollection;
        /// <summary>
        /// Konstruktor der PropertyWindowPropertyklasse, darf nicht default sein.
        /// </summary>
        /// <param name="parentgroup">Elternelement</param>
        public SM_PropertyWindowModel(SM_PropertyWindowGroupData parentgroup)
        {
            // parentgroup must not be null, because its language is read right away.
            _sm_parentGroup = parentgroup;
            _sm_language = parentgroup.sm_language;
        }
        /// <summary>
        /// Reihenfolge, liefert immer 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public int sm_order
        {
            get
            {
                // The order is fixed at 0 and writes are ignored. Display order comes from
                // sm_orderGenogram and sm_orderSocialMap instead.
                return 0;
            }
            set
            {

            }
        }
        /// <summary>
        /// Elternelement
        /// </summary>
        public SM_PropertyWindowGroupData sm_parentGroup
        {
            get { return _sm_parentGroup; }
            set { _sm_parentGroup = value; }
        }
        /// <summary>
        /// Objektdrawingdata
        /// </summary>
        public SM_ObjektDrawingModel sm_objektDrawingData
        {
            get { return _sm_objektDrawingData; }
            set { _sm_objektDrawingData = value; }
        }
        /// <summary>
        /// Kann das Object angezeigt werden?
        /// </summary>
        public bool sm_isDrawable
        {
            get
            {
                // An entry counts as drawable only when both the drawing data and its image exist.
                return (sm_objektDrawingData != null) && (sm_objektDrawingData.sm_image != null);
            }
        }
        /// <summary>
        /// Beinhaltet dieses Property einen Inhalt der auf die GUIÄnderung reagieren soll?
        /// </summary>
        public SM_ContentIdentifierForGUIChanges sm_contentIdentifier
        {
            get
            {
                // The lookup runs only while the cached value is None and a guid is set. After
                // that the result is cached, so a later change of sm_guid is not picked up. With
                // no guid the value stays None and the lookup is tried again on the next read.
                if (_sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.None && !String.IsNullOrEmpty(sm_guid))
                {
                    // Geburtsdatum
                    if (sm_guid == "96c51e36-a5ff-421e-b774-ce115b84d585")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Birthdate;
                    }
                    // Todesdatum
                    else if (sm_guid == "5d1af06a-f082-45dc-9852-e0390af8d8c8")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Deathdate;
                    }
                    // Vorname
                    else if (sm_guid == "1f57cd62-630e-4748-8664-85503f18807b")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Firstname;
                    }
                    // Geschlecht 
                    else if (sm_guid == "7cbeaedf-33d9-45b2-b558-bcd272f06bd1")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Gender;
                    }
                    // Kindsnummer 
                    else if (sm_guid == "1daf98bd-f2a8-4616-9e7d-4501a9689576")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Index;
                    }
                    // Nachnamen
                    else if (sm_guid == "712c4321-8641-4c27-b48b-9a92dfb9bf65")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Lastname;
                    }
                    // Name
                    else if (sm_guid == "2a155d76-87e5-44aa-b11d-85aa9c147b32")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Mutterschaft 
                    else if (sm_guid == "adf15a08-9b22-49e4-9c67-fe50c9989939")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Expecting;
                    }
                    // Name
                    else if (sm_guid == "236d9884-62f5-40a5-a854-e58042b14d0e")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Vorname
                    else if (sm_guid == "db7af477-8f82-4719-b27b-83822ce3e6f7")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Firstname;
                    }
                    // Nachname
                    else if (sm_guid == "84D9F742-9870-4820-BD9D-52884FB064A3")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Lastname;
                    }
                    // Farbe
                    else if (sm_guid == "")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.BackColor;
                    }
                    // Geburtsdatum
                    else if (sm_guid == "2f4857a1-35d6-4c79-bd82-919a61db2cd4")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Birthdate;
                    }
                    // Name
                    else if (sm_guid == "c5cd02b8-3e2b-4fec-9913-7d9007d74111")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Farbe
                    else if (sm_guid == "19aff10e-84a0-47fb-af88-30411ea984d3")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.BackColor;
                    }
                    // Intervention
                    else if (sm_guid == "055eb3f8-2aa1-4eb2-ae33-b83de286375c")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Intervention;
                    }
                    // Farbe
                    else if (sm_guid == "")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.BackColor;
                    }
                    // Todesdatum
                    else if (sm_guid == "8e17cf77-5a23-4c8e-86e4-1a7f450fbc94")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Deathdate;
                    }
                    // Name: Nachname
                    else if (sm_guid == "bb62f897-2553-4848-b96d-2c5ea16bbaa6")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Lastname;
                    }
                    // Name: FamilienName
                    else if (sm_guid == "fdbcb52f-cb97-43e8-a04e-a8a4de48f9d6")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Vorname
                    else if (sm_guid == "b290b44e-4a47-43c8-a132-3b475c346134")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Firstname;
                    }
                    // Farbe
                    else if (sm_guid == "")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.BackColor;
                    }
                    // Titel
                    else if (sm_guid == "cec9e028-f2a6-4d7b-976a-e575a1e9aad2")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Notation;
                    }
                    // Name
                    else if (sm_guid == "96cd1b24-6c1e-473d-8b50-172530299807")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Farbe
                    else if (sm_guid == "")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.BackColor;
                    }
                    // Beruf
                    else if (sm_guid == "95d5c144-7c84-4064-aa61-1d57f5d54c98")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Work;
                    }
                    // Geburtsdatum
                    else if (sm_guid == "7703d596-b4da-46fd-aa82-c4ff1ff1ff64")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Birthdate;
                    }
                    // Vorname
                    else if (sm_guid == "dbd0941e-e40f-4388-96d9-67979e64abc6")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Firstname;
                    }
                    // Nachname
                    else if (sm_guid == "43b3943a-60bd-43e7-9e4f-69c1420848d4")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Lastname;
                    }
                    // Name
                    else if (sm_guid == "df9a8f98-6586-4a07-9779-e8ed9a0d916e" ||
                             sm_guid == "379b1a6b-f5b6-4855-948f-77e7d4a81dc7")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Vorname
                    else if (sm_guid == "912dc56f-96e0-4351-b9d1-de5a52d2f942")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Firstname;
                    }
                    // Familienname
                    else if (sm_guid == "9f471c1b-0996-4b40-8b0b-9411f083d734")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Lastname;
                    }
                    // Geburtsdatum
                    else if (sm_guid == "769fecf5-579e-4917-81ba-2438fe49b264")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Birthdate;
                    }
                    // Todesdatum
                    else if(sm_guid == "966d3a9c-817b-430c-83ce-67e8dd20afea")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Deathdate;
                    }
                    // Name
                    else if (sm_guid == "934c3458-d173-4d2f-96bc-de4550ea4cce")
                    {
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Objectname;
                    }
                    // Restliche Controls
                    else
                    {
                        // Any guid not listed maps to Other. This also ends the caching, because
                        // the value is no longer None.
                        _sm_contentIdentifier = SM_ContentIdentifierForGUIChanges.Other;
                    }
                }
                return _sm_contentIdentifier;
            }
        }
        /// <summary>
        /// Ist das Object im Soziogramm Anamnese möglich.
        /// </summary>
        public bool sm_anamnesisSocialMap
        {
            get
            {
                return _sm_anamnesisSocialMap;
            }
            set
            {
                _sm_anamnesisSocialMap = value;
            }
        }
        /// <summary>
        /// Ist das Object im Genogram Anamnese möglich.
        /// </summary>
        public bool sm_anamnesisGenogram
        {
            get
            {
                return _sm_anamnesisGenogram;
            }
            set
            {
                _sm_anamnesisGenogram = value;
            }
        }
        /// <summary>
        /// Soll das Object im Tree angezeigt werden.
        /// </summary>
        public bool sm_clientManagment
        {
            get { return _sm_clientManagment; }
            set { _sm_clientManagment  = value; }
        }
        /// <summary>
        /// Ist das Property im Soziogramm angezeigt werden.
        /// </summary>
        public bool sm_socialMap
        {
            get { return _sm_socialMap; }
            set { _sm_socialMap = value; }
        }
        /// <summary>
        /// Steuert ein Property eine andere Tabelle darüber?
        /// </summary>
        public string sm_schema
        {
            get { return _sm_schema; }
            set { _sm_schema = value; }
        }

        /// <summary>
        /// Steuert ein Property eine andere Tabelle darüber?
        /// </summary>
        public string sm_schemaValue
        {
            get { return _sm_schemaValue; }
            set { _sm_schemaValue = value; }
        }
        /// <summary>
        /// Language
        /// </summary>
        public Language sm_language
        {
            get { return _sm_language; }
            set { _sm_language = value; }
        }
        /// <summary>
        /// Displayorder Genogramm
        /// </summary>
        public uint sm_orderGenogram
        {
            get { return _sm_orderGenogram; }
            set { _sm_orderGenogram = value; }
        }
        /// <summary>
        /// Displayorder Soziogramm
        /// </summary>
        public uint sm_orderSocialMap
        {
            get { return _sm_orderSocialMap; }
            set { _sm_orderSocialMap = value; }
        }
        /// <summary>
        /// Liefert den ToolTiptext dieses Controls, keine Beschreibung
        /// </summary>
        public string sm_labelToolTip
        {
            get
            {
                if (_sm_language != null)
                {
                    // The tooltip text is looked up by the property name within the namespace of
                    // the parent group's element type. This assumes the parent group is set.
                    return _sm_language.SM_GetToolTipText(_sm_name, _sm_parentGroup.sm_elementType.ToString());
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Liefert den Text dieses Controls.
        /// </summary>
        public string sm_labelText
        {
            get
            {
                if (_sm_language != null)
                {
                    return _sm_language.SM_GetText(_sm_name, _sm_parentGroup.sm_elementType.ToString());
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Access bzw. der Sicherheitslevel
        /// </summary>
        public byte sm_access
        {
            get { return _sm_acces; }
            set { _sm_acces = value; }
        }
        /// <summary>
        /// Properties die zu dem Control gehören und sich auf das Propertywindow beziehen.
        /// z.B  min=100;max=9999
        /// </summary>
        public string sm_properties
        {
            get { return _sm_properties; }
            // Passing null throws here, because Trim is called on the value. The stored text is
            // always trimmed, which the empty check in sm_propertyCollection relies on.
            set { _sm_properties = value.Trim(); }
        }
        /// <summary>
        /// Collection für die einzelen Properties die in SM_Property gesetzt werden können.
        /// Es handelt sich hier um eine Lazyinitialisierung.
        /// Im Normalfall nur ein leeres Hashtable, exis nur wenn Properties vorhanden sind.
        /// </summary>
        public Hashtable sm_propertyCollection
        {
            get 
            {
                if (_sm_propertyCollection == null)
                {
                    // The table is built once, on first read. Changing sm_properties afterwards
                    // does not rebuild it. Example: "min=100; max=9999" gives the keys min and
                    // max.
                    _sm_propertyCollection = new Hashtable();
                    // wenn die Property nicht befüllt sind kein Assoziationsobjektaufbau.
                    if (_sm_properties != string.Empty)
                    {
                        // Properties in einzelene Properties zerlegen.
                        string[] allProperties = _sm_properties.Split(char.Parse(";")); 
                        // wenn es Properties gibt
                        if (allProperties != null && allProperties.Length > 0)
                        {
                            // schleife über die einzelnen Properties
                            for (int i = 0; i < allProperties.Length; i++)
                            {
                                // Only pairs that split into exactly two parts are kept. "a=b=c"
                                // and fragments without "=" are skipped silently.
                                string[] oneProperty = allProperties[i].Trim().Split(char.Parse("="));
                                if (oneProperty.Length == 2)
                                {
                                    // Hashtable.Add throws when a key appears twice, such as
                                    // "min=1;min=2". The exception escapes this getter.
                                    _sm_propertyCollection.Add(oneProperty[0].Trim(), oneProperty[1].Trim());
                                }
                            }
                        }
                    }
                }
                return _sm_propertyCollection; 
            }
        }
        /// <summary>
        /// Ist im Genogramm
        /// </summary>
        public bool sm_genogram
        {
            get { return _sm_genogram; }
            set { _sm_genogram = value; }
        }
        /// <summary>
        /// Ghibt ein neues Control zurück
        /// </summary>
        public SM_PropertyWindowControlDraftb sm_control
        {
            get
            {
                // Ist Control vorhanden.
                if (_sm_controlType != null)
                {
                    // Each read creates a new control instance. Callers own that instance. The
                    // result is null when the type does not derive from
                    // SM_PropertyWindowControlDraftb.
                    return (Activator.CreateInstance(_sm_controlType) as SM_PropertyWindowControlDraftb);
                }
                return null;   
            }
        }
        /// <summary>
        /// Der Name des Controls welches diesse Model representiert.
        /// </summary>
        public string sm_controlName
        {
            get { return _sm_controlName; }
            set { _sm_controlName = value;}
        }
        #region Methoden
        /// <summary>
        /// Prüft ob das Control im System vorhanden ist.
        /// gibt false zurück wenn das Control nicht zu finden ist.
        /// </summary>
        /// <param name="control">Zu suchendes Control</param>
        /// <param name="Controls">Liste der möglichen Controls</param>
        /// <returns>false, wenn Control nicht gefunden werden kann</returns>
        private bool sm_createControl(string control, List<IPlugin> Controls)
        {
            // Control wird auf Kleinschreibung gerichtet
            control = control.ToLower().Trim();
            // wenn es einen Platzhalter gibt, brauch auch keine Control
            if (control == string.Empty || control == BLANKLINE_CONTROL_NAME)
            {
                // An empty name or a blank line is a placeholder. It counts as found but leaves
                // _sm_controlType null, so sm_control returns null.
                return true;
            }
            // alle die überschneidung betreffen
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is IPropertyWindowLoader &&
                   (Controls[i] as IPropertyWindowLoader).sm_propName == control)
                {
                    // The type of the plugin instance itself is stored. The first matching plugin
                    // wins.
                    _sm_controlType = Controls[i].GetType();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Laden des Propertywindowmodel
        /// </summary>
        /// <param name="Row">Zu ladenes Model</param>
        /// <param name="Controls">Liste der möglichen Controls</param>
        public bool sm_loadData(DataRow Row, List<IPlugin> Controls)
        {
            try
            {
                #region Tests
                // These exceptions are caught below and logged, so the caller only ever sees
                // false.
                if (Row == null)
                {
                    throw new NullReferenceException("DataRow is null");
                }
                if (Row["elementproperty"] == DBNull.Value)
                {
                    throw new Exception("DataRow is null");
                }
                #endregion Tests                
                // Setzen des Control Types
                if (!Row.IsNull("controltyp"))
                {
                    // setzen des Controlnames
                    this.sm_controlName = Row["controltyp"].ToString();
                    // erstellen des Typens
                    if (!this.sm_createControl(this.sm_controlName, Controls))
                    {
                        // An unknown control type rejects the whole row.
                        return false;
                    }
                }
                // guid and elementproperty are read without null checks. elementproperty was
                // already tested above.
                this.sm_guid = Row["guid"].ToString();
                this.sm_name = Row["elementproperty"].ToString();
                if (Row["access"] != DBNull.Value)
                {
                    // byte.Parse throws for values outside 0–255. The catch then returns false,
                    // and the fields set before this point stay assigned.
                    this.sm_access = byte.Parse(Row["access"].ToString());
                }
                if (Row["socialmap"] != DBNull.Value)
                {
                    // A direct cast only works if the column holds a bool. An integer column would
                    // throw an InvalidCastException.
                    this.sm_socialMap = (bool)Row["socialmap"];
                }
                if (Row["genogram"] != DBNull.Value)
                {
                    this.sm_genogram = (bool)Row["genogram"];
                }
                if (Row["socialmap_anamnesis"] != DBNull.Value)
                {
                    this.sm_anamnesisSocialMap = (bool)Row["socialmap_anamnesis"];
                }
                if (Row["genogram_anamnesis"] != DBNull.Value)
                {
                    this.sm_anamnesisGenogram = (bool)Row["genogram_anamnesis"];
                }
                if (Row["socialmap_displayorder"] != DBNull.Value)
                {
                    // uint.Parse rejects negative numbers, so a negative order fails the whole
                    // load.
                    this.sm_orderSocialMap = uint.Parse(Row["socialmap_displayorder"].ToString());
                }
                if (Row["genogram_displayorder"] != DBNull.Value)
                {
                    this.sm_orderGenogram = uint.Parse(Row["genogram_displayorder"].ToString());
                }
                if (Row["controlformat"] != DBNull.Value)
                {
                    this.sm_properties = Row["controlformat"].ToString();
                }
                if (!Row.IsNull("schema"))
                {
                    this.sm_schema = Row["schema"].ToString();
                }
                if (!Row.IsNull("schema_value"))
                {
                    this.sm_schemaValue = Row["schema_value"].ToString();
                }
                if (Row["clientmangament"] != DBNull.Value)
                {
                    this.sm_clientManagment = (bool)Row["clientmangament"];
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure during loading is logged and reported as false. The model can be
                // left partly filled.
                DebugLogbook.write(e);
            }
            return false;
        }
        #endregion Methoden

        #region ITranslate Member
        /// <summary>
        /// Change the Language, if the model is not SM_ModelBase.
        /// </summary>
        public void translate()
        {
        }
        /// <summary>
        /// Key for the translator library
        /// </summary>
        public string translationKey
        {
            get
            {
                // The property name doubles as the translation key. Setting it is ignored.
                return _sm_name;
            }
            set { }
        }
        /// <summary>
        /// Currently in use
        /// </summary>
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [Category("Translation")]
        public bool canUseTranslation
        {
            get { return TranslateFunctions.canUsetranslation(this); }
        }
        /// <summary>
        /// Use translation
        /// </summary>
        public bool useTranslation
        {
            get { return true; }
            set { }
        }
        /// <summary>
        /// Namespace for translator library
        /// </summary>
        public string translationNameSpace
        {
            get
            {
                return this.sm_parentGroup.sm_elementType.ToString();
            }
            set { }
        }
        /// <summary>
        /// Basiswertzurückgabe Description
        /// </summary>
        public string toolTipText
        {
            get
            {
                return sm_labelToolTip;
            }
        }
        /// <summary>
        /// isTranslated
        /// </summary>
        public bool isTranslated
        {
            get { return true; }
        }
        /// <summary>
        /// ToolTipPropertyfenster, liefert immer null.
        /// </summary>
        [DefaultValue(null), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get
            {
                return null;
            }
            set
            {
                
            }
        }
        #endregion ITranslate Member
        /// <summary>
        /// Klont das Model
        /// </summary>
        /// <returns>Klon</returns>
        public SM_PropertyWindowModel Clone(SM_PropertyWindowGroupData group)
        {
            // MemberwiseClone is a shallow copy. The clone shares the property Hashtable, if it
            // has already been built, and the Language instance with the source.
            var clone = MemberwiseClone() as SM_PropertyWindowModel;
            // Only the parent group is replaced. sm_language stays the one taken from the original
            // group.
            clone.sm_parentGroup = group;
            return clone;
        }
    }
}
