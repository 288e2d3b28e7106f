/*
 * Holds one addiction group's help catalogue and a consumer's help history, both kept in a DataSet
 * built from XML. sm_init runs once: it builds the DataSet from the schema, base values and saved
 * data, loads the group named by sm_xmlGroupName with its mapped helps, then turns each history
 * row belonging to that group into a model. Those string properties and sm_translationToDataSet
 * must therefore be set before sm_init. Afterwards the add, set and remove methods change the
 * history list and the addiction_help_history table together, and sm_xmlData reads the table back
 * as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.AddictionAnamnesis.Models;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;

namespace SocialMap.AddictionAnamnesis.Data
{
  /// <summary>
  /// Klasse verarbeitet die eingegebenen und gespeicherten Hilfe Informationen.
  /// </summary>
  public class SM_DataHelpHistory : ICoreDataExtension, IPlugin, IDisposable
  {
    #region Field(s)

    /// <summary>
    /// Null until sm_fillDataSet runs with a non-empty schema, and both loaders return early while
    /// it is null.
    /// </summary>
    private DataSet _addictionDataSet;

    #endregion Field(s)

    #region new paste code

    #region Initialize

    /// <summary>
    /// Returned by name; it differs from the value sm_guid returns.
    /// </summary>
    public const string Identifier
      = "d006e4b8-ae6d-4604-b17d-93cc8048b3a6";

    /// <summary>
    /// Initialisiert eine neue Instanz des <see cref="SM_DataHelpHistory"/> Klasse.
    /// </summary>
    public SM_DataHelpHistory()
    {}

    public bool sm_loadable
    {
      get
      {
        return false;
      }
    }

    public DataSet sm_addictionDataSet
    {
      get
      {
        return this._addictionDataSet;
      }
    }

    /// <summary>
    /// When true, sm_loadController adds text and tooltip columns to six tables and fills the group
    /// and help rows with the models' texts. It is only read during sm_init.
    /// </summary>
    public bool sm_translationToDataSet
      { set; get; }

    #endregion Initialize

    #region sm_dataChanged

    public event EventHandler sm_dataChanged;

    private void sm_onDataChanged()
    {
      if(sm_dataChanged != null)
      {
        sm_dataChanged(this, EventArgs.Empty);
      }
    }

    #endregion sm_dataChanged

    #region sm_addictionGroup

    /// <summary>
    /// Stays null when no group row matches sm_xmlGroupName or the DataSet is missing.
    /// </summary>
    public SM_AddictionGroupModel sm_addictionGroup
      { private set; get; }

    #endregion sm_addictionGroup

    #region add|remove

    #region sm_consumerHelpHistories

    public List<SM_ConsumerHelpHistoryModel> sm_consumerHelpHistories
      { private set; get; }

    #endregion sm_consumerHelpHistories

    #region sm_addictionHelps

    public List<SM_AddictionHelpModel> sm_addictionHelps
      { private set; get; }

    #endregion sm_addictionHelps

    #region HelpHistory

    /// <summary>
    /// The item joins the list before its row exists, and any missing guid is assigned before
    /// sm_setHelpHistory runs. Without that guid, sm_setHelpHistory would route back here and add
    /// the item a second time. The list is then re-sorted by help text and year.
    /// </summary>
    public bool sm_addHelpHistory(SM_ConsumerHelpHistoryModel item)
    {
      this.sm_consumerHelpHistories.Add(item);

      if (String.IsNullOrEmpty(item.sm_guid))
      {
        item.sm_guid = Guid.NewGuid().ToString();
      }
      sm_setHelpHistory(item);
      this.sm_sortHelpHistory();

      return true;
    }

    /// <summary>
    /// Acts as both insert and update. An empty guid sends the item to sm_addHelpHistory, an
    /// unknown guid creates a new row, and a known guid updates that row in place.
    /// </summary>
    public void sm_setHelpHistory(SM_ConsumerHelpHistoryModel item)
    {
      if (String.IsNullOrEmpty(item.sm_guid))
      {
        this.sm_addHelpHistory(item);
        return;
      }

      // Rows.Find searches by the table's primary key, so the schema must declare a key whose
      // values are these guids.
      DataRow dataRow = this._addictionDataSet.
        Tables[SM_Tables.addiction_help_history.ToString()].Rows.Find(item.sm_guid);

      if(dataRow == null)
      {
        dataRow = this._addictionDataSet.
        Tables[SM_Tables.addiction_help_history.ToString()].NewRow();

        dataRow["guid"] = item.sm_guid;

        // The creation timestamp is written only for new rows, while ts_update changes on every
        // save.
        dataRow["ts_addictionhelphistory"] = DateTime.Now;
        this._addictionDataSet.
        Tables[SM_Tables.addiction_help_history.ToString()].Rows.Add(dataRow);
      }

      dataRow["location"] = item.sm_location;
      dataRow["year"] = item.sm_year;
      dataRow["description"] = item.sm_description;

      dataRow["ts_update"] = DateTime.Now;

      // A null help leaves any existing fk_addictionhelps value in place instead of clearing it.
      if(item.sm_addictionHelp != null)
      {
        dataRow["fk_addictionhelps"] = item.sm_addictionHelp.sm_guid;
      }

      this.sm_onDataChanged();
    }

    /// <summary>
    /// Items whose help is the same object, including both null, are ordered by year, and a null
    /// help sorts before any help. Otherwise help texts are compared with the culture-aware
    /// string.CompareTo. For example, (B, 2001), (null, 1999), (A, 2005) becomes null/1999, A/2005,
    /// B/2001. The method returns the same list, now reordered.
    /// </summary>
    public List<SM_ConsumerHelpHistoryModel> sm_sortHelpHistory()
    {
      this.sm_consumerHelpHistories.Sort
      (
        delegate(SM_ConsumerHelpHistoryModel x, SM_ConsumerHelpHistoryModel y)
        {
          if(x.sm_addictionHelp == y.sm_addictionHelp)
            return x.sm_year.CompareTo(y.sm_year);
          if(x.sm_addictionHelp == null)
            return -1;
          if(y.sm_addictionHelp == null)
            return 1;
          return x.sm_addictionHelp.sm_text.CompareTo(y.sm_addictionHelp.sm_text);
        }
      );
      return this.sm_consumerHelpHistories;
    }

    /// <summary>
    /// Only an item whose row is found leaves the list; otherwise nothing changes and false is
    /// returned. DataRow.Delete removes a row added since the last AcceptChanges outright and
    /// otherwise only marks it Deleted.
    /// </summary>
    public bool sm_removeHelpHistory(SM_ConsumerHelpHistoryModel item)
    {
      DataRow dataRow = this._addictionDataSet.
          Tables[SM_Tables.addiction_help_history.ToString()].Rows.Find(item.sm_guid);
      if(dataRow != null)
      {
        dataRow.Delete();
        this.sm_consumerHelpHistories.Remove(item);
        this.sm_onDataChanged();
        return true;
      }
      dataRow = null;
      return false;
    }

    #endregion HelpHistory

    #endregion add|remove

    #region ICoreDataExtension Members

    /// <summary>
    /// Falls back to the runtime type name when no group name is set; assignments are ignored.
    /// </summary>
    public string sm_name
    {
      get
      {
        if(!string.IsNullOrEmpty(sm_xmlGroupName))
        {
          return sm_xmlGroupName;
        }
        return GetType().ToString();
      }
      set
      {
      }
    }

    public string sm_guid
    {
      get
      {
        return "02e56dee-2ad9-4dbf-95af-d477bd8cb966";
      }
    }

    #region sm_init()

    /// <summary>
    /// The order matters because history rows are matched against the helps loaded just before
    /// them. With an empty schema the DataSet stays null, both loaders return early, and the
    /// instance is still marked initialised with empty lists.
    /// </summary>
    public void sm_init()
    {
      if (!_sm_isInit)
      {
        sm_fillDataSet();

        this.sm_consumerHelpHistories =
          new List<SM_ConsumerHelpHistoryModel>();
        this.sm_addictionHelps =
          new List<SM_AddictionHelpModel>();

        sm_loadController(sm_xmlGroupName);
        sm_sortHelps();

        this.sm_loadConsumerHelpHistories();
        this.sm_sortHelpHistories();

        _sm_isInit = true;
      }
    }
    
    #endregion sm_init()

    #endregion

    #region SM_DataHelpHistory Member

    #region sm_getHelp()

    /// <summary>
    /// Linear search by guid that returns null when the help list does not exist yet or nothing
    /// matches.
    /// </summary>
    public SM_AddictionHelpModel sm_getHelp(string guid)
    {
        if (this.sm_addictionHelps != null)
            return this.sm_addictionHelps.Find(
              delegate (SM_AddictionHelpModel match)
              {
                return match.sm_guid == guid;
              });

      return null;
    }

    #endregion sm_getHelp()

    #region sm_loadData()

    /// <summary>
    /// Lädt die gespeicherte Hilfe-Historie aus dem Addiction-DataSet.
    /// </summary>
    private void sm_loadConsumerHelpHistories()
    {
      if (this._addictionDataSet == null)
      {
        return;
      }

      // A row whose fk_addictionhelps matches no help of this group is skipped. This includes a
      // DBNull key, which ToString turns into an empty string. The row stays in the table but
      // never reaches the list.
      foreach (DataRow dataRow in _addictionDataSet.Tables[SM_Tables.addiction_help_history.ToString()].Rows)
      {
        SM_AddictionHelpModel addictionHelp =
          this.sm_getHelp(dataRow["fk_addictionhelps"].ToString());
        if (addictionHelp != null)
        {
          SM_ConsumerHelpHistoryModel item =
            new SM_ConsumerHelpHistoryModel(addictionHelp);

          item.sm_guid = dataRow["guid"].ToString();

          if (!dataRow.IsNull("location"))
          {
            item.sm_location = dataRow["location"].ToString();
          }
          if (!dataRow.IsNull("description"))
          {
            item.sm_description = dataRow["description"].ToString();
          }
          if(!dataRow.IsNull("year"))
          {
            // The unboxing cast needs Int16 values in the column; any other type throws
            // InvalidCastException.
            item.sm_year = (short)dataRow["year"];
          }

          this.sm_consumerHelpHistories.Add(item);
        }
      }
    }
    
    /// <summary>
    /// Unlike sm_sortHelpHistory, this orders different helps by sm_order instead of text, with
    /// year inside one help. It has no null-help branch, which loaded items never need because rows
    /// without a help are skipped.
    /// </summary>
    public void sm_sortHelpHistories()
    {
        if(this.sm_consumerHelpHistories != null)
        {
            this.sm_consumerHelpHistories.Sort
            (
              delegate (SM_ConsumerHelpHistoryModel x, SM_ConsumerHelpHistoryModel y)
              {
                if (x.sm_addictionHelp == y.sm_addictionHelp)
                  return x.sm_year.CompareTo(y.sm_year);
                return x.sm_addictionHelp.sm_order.CompareTo(y.sm_addictionHelp.sm_order);
              }
            );
        }
    }

    private void sm_sortHelps()
    {
      this.sm_addictionHelps.Sort
      (
        delegate(SM_AddictionHelpModel x, SM_AddictionHelpModel y)
        {
          return x.sm_order.CompareTo(y.sm_order);
        }
      );
    }

    /// <summary>
    /// Returns silently if any input is null. The display order is taken from the mapping row
    /// because position belongs to the group-to-help link, and the cast needs an Int32 column.
    /// </summary>
    private void sm_loadHelps(DataRow addictionHelp, DataRow mappingRow, SM_AddictionGroupModel parentGroup)
    {
        if (addictionHelp == null)
            return;
        if (parentGroup == null)
            return;
        if (mappingRow == null)
            return;

      SM_AddictionHelpModel item =
          new SM_AddictionHelpModel(parentGroup);
      item.sm_guid = addictionHelp["guid"].ToString();
      item.sm_name = addictionHelp["help_name"].ToString();
      item.sm_order = (int)mappingRow["display_order"];

      if(sm_translationToDataSet)
      {
        addictionHelp["text"] = item.sm_text;
        addictionHelp["tooltip"] = item.sm_toolTipTex;
      }
      
      this.sm_addictionHelps.Add(item);

    }
    
    #endregion sm_loadData()

    #region sm_fillDataSet()

    /// <summary>
    /// Füllt das Addiction-DataSet mit logischen beruhenden Inhalt.
    /// </summary>
    public void sm_fillDataSet()
    {
      // Does nothing without a schema. Otherwise it replaces the DataSet: the schema defines
      // tables and relations, sm_xmlSchemaValue supplies base rows, and saved data from sm_xmlData
      // is merged on top.
      if (!String.IsNullOrEmpty(sm_xmlSchema))
      {
        _addictionDataSet = new DataSet();

        _addictionDataSet.ReadXmlSchema(sm_xmlSchema.convertStringToMemoryStream());

        if (!String.IsNullOrEmpty(sm_xmlSchemaValue))
        {
          this._addictionDataSet.ReadXml(sm_xmlSchemaValue.convertStringToMemoryStream());
        }

        if (! string.IsNullOrEmpty(this._sm_xmlData))
        {
          using( DataSet data = new DataSet())
          {
            data.ReadXml(this._sm_xmlData.convertStringToMemoryStream());
            // MissingSchemaAction.Ignore drops tables and columns of the saved XML that the schema
            // does not define, so saved data cannot change the structure.
            this._addictionDataSet.Merge(data, true, MissingSchemaAction.Ignore);
          }
        }
      }
    }

    #endregion sm_fillDataSet()

    #region sm_loadController()

    /// <summary>
    /// Lädt die alle Addiction-Items in den Controller in ein Addiction-DataSet.
    /// </summary>
    /// <param name="groupName">Nme im einfachen Addiciton Format.</param>
    private void sm_loadController(string groupName)
    {
      if (this._addictionDataSet == null)
      {
        return;
      }

      Language.LoadFile("SocialMap.AddictionAnamnesis.Main.lang.xml", false);

      // Erstellt fähige Spalten in den Datatables
      if(this.sm_translationToDataSet)
      {
        // Adding a column that already exists throws DuplicateNameException. This block therefore
        // relies on running once per DataSet, which the sm_init guard provides.
        this._addictionDataSet.Tables[SM_Tables.addiction_groups.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_groups.ToString()].Columns.Add("tooltip", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addictions.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addictions.ToString()].Columns.Add("tooltip", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_units.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_units.ToString()].Columns.Add("tooltip", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_rates.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_rates.ToString()].Columns.Add("tooltip", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_helps.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_helps.ToString()].Columns.Add("tooltip", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_types.ToString()].Columns.Add("text", typeof(string));
        this._addictionDataSet.Tables[SM_Tables.addiction_types.ToString()].Columns.Add("tooltip", typeof(string));
      }

      // Lade Strukturen mit einer beliebigen GroupId
      DataRow[] groupDataRow = this._addictionDataSet.Tables[SM_Tables.addiction_groups.ToString()]
        .Select(String.Format("group_name='{0}' OR guid='{0}'", (groupName ?? string.Empty).Replace("'", "''")));

      // The filter matches the name against either group_name or guid, with single quotes doubled
      // so a'b becomes 'a''b' in the expression. A null name becomes an empty string, and only the
      // first matching row is used.
      if(groupDataRow.Length > 0)
      {
        this.sm_addictionGroup =
          new SM_AddictionGroupModel();
        this.sm_addictionGroup.sm_guid = groupDataRow[0]["guid"].ToString();
        this.sm_addictionGroup.sm_name = groupDataRow[0]["group_name"].ToString();

        // Wenn das Datenset übersetzt werden soll.
        if(this.sm_translationToDataSet)
        {
          groupDataRow[0]["text"] = this.sm_addictionGroup.sm_text;
          groupDataRow[0]["tooltip"] = this.sm_addictionGroup.sm_toolTipTex;
        }

        // Schaue nach gemappten Helps
        DataRow[]
          helpRows = groupDataRow[0].GetChildRows("addiction_groups.guid:addiction_groups_helps_mapping.fk_addictiongroups");

        // GetChildRows and GetParentRow look up relations by name, so the schema must define both
        // relations under exactly these names. Each mapping row leads to its help row, which
        // sm_loadHelps turns into a model.
        if (helpRows.Length > 0)
        {
          foreach (DataRow help in helpRows)
          {
            DataRow additionHelpRow = help.GetParentRow("addiction_groups_helps_mapping.fk_addictionhelps:addiction_helps.guid");
            if(additionHelpRow != null)
            {
              sm_loadHelps(additionHelpRow, help, this.sm_addictionGroup);
            }
          }
        }
      }
    }

    #endregion sm_loadController()

    #endregion SM_DataHelpHistory Member

    #region Propert(y|ies)

    #region xmlGroup

    private string _sm_groupName;
    public string sm_xmlGroupName
    {
      get
      {
        return this._sm_groupName;
      }
      set
      {
        this._sm_groupName = value;
      }
    }

    #endregion xmlGroup

    #region xmlSchema

    private string _sm_xmlSchema;
    public string sm_xmlSchema
    {
      get
      {
        return this._sm_xmlSchema;
      }
      set
      {
        this._sm_xmlSchema = value;
      }
    }

    #endregion xmlSchema

    #region xmlSchemaValues

    private string _sm_xmlSchemaValue;
    public string sm_xmlSchemaValue
    {
      get
      {
        return this._sm_xmlSchemaValue;
      }
      set
      {
        this._sm_xmlSchemaValue = value;
      }
    }

    #endregion xmlSchemaValues

    #region sm_isInit()

    private bool _sm_isInit;
    public bool sm_isInit
    {
      get
      {
        return this._sm_isInit;
      }
    }

    #endregion sm_isInit()

    #region xmlData

    private string _sm_xmlData;
    public string sm_xmlData
    {
      get
      {
        // While the history table has rows, the cached string is regenerated from it. Otherwise
        // the getter returns whatever was last set or generated.
        if (this._addictionDataSet != null
          && this._addictionDataSet.Tables.Contains(SM_Tables.addiction_help_history.ToString())
          && this._addictionDataSet.Tables[SM_Tables.addiction_help_history.ToString()].Rows.Count > 0)
        {
          this._sm_xmlData =
            this._addictionDataSet.Tables[SM_Tables.addiction_help_history.ToString()].getText();
        }
        return this._sm_xmlData;
      }
      set
      {
        this._sm_xmlData = value;
      }
    }

    #endregion xmlData

    #region sm_window

    private SM_Window _sm_window;

    public SM_Window sm_window
    {
      get { return this._sm_window; }
      set { this._sm_window = value; }
    }

    #endregion sm_window

    #region sm_language

    public Language sm_language
    {
      get
      {
        // sm_window must be set, as it is dereferenced without a null check.
        return this._sm_window.sm_data.sm_language;
      }
    }

    #endregion sm_language

    #region coreData

    public SM_Data sm_data
    {
      get
      {
        // Reads through sm_window like sm_language, and the setter ignores the value.
        return this._sm_window.sm_data;
      }
      set
      {
      }
    }

    #endregion coreData

    #endregion Propert(y|ies)

    #region IDisposable Member

    /// <summary>
    /// Releases the DataSet and drops subscribers, lists, XML strings and the window. It also runs
    /// from the finalizer, and SuppressFinalize prevents a second run after an explicit call.
    /// </summary>
    public void Dispose()
    {
      if(this._addictionDataSet != null)
      {
        this._addictionDataSet.Dispose();
      }
      this._addictionDataSet = null;

      this.sm_dataChanged = null;

      this.sm_addictionGroup = null;

      if(this.sm_addictionHelps != null)
      {
        this.sm_addictionHelps.Clear();
      }
      this.sm_addictionHelps = null;

      if(this.sm_consumerHelpHistories != null)
      {
        this.sm_consumerHelpHistories.Clear();
      }
      this.sm_consumerHelpHistories = null;

      this._sm_xmlSchema = null;
      this._sm_xmlData = null;

      this._sm_window = null;

      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Finalisiert eine Instanz der <see cref="SM_DataHelpHistory"/>Klasse.
    /// </summary>
    ~SM_DataHelpHistory()
    {
      Dispose();
    }

    #endregion IDisposable Member

    #endregion new paste code

    #region IPlugin Member

    public Version minimumCoreVersion
    {
      get
      {
        return new Version(2, 3, 13, 2300);
      }
    }

    /// <summary>
    /// Reports the Identifier constant, not sm_guid.
    /// </summary>
    public string name
    {
      get { return Identifier; }
    }

    #endregion IPlugin Member
  }
}
