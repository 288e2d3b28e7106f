/*
 * Builds a DataSet from an XML schema, an XML string of catalog values and saved XML data. It
 * turns the catalog tables into model lists: one addiction group with its types, units, addictions
 * and rates. It also exposes two editable lists, consumer behaviors and behavior history, built
 * from the addiction_level and addiction_history tables. sm_init runs the load once and in a fixed
 * order: fill the DataSet, build the catalog for sm_xmlGroupName, sort, then resolve the saved
 * rows against the catalog. Later edits go through the add/set/remove methods, which keep each
 * list and its DataRow in step and raise sm_dataChanged. sm_xmlData writes only the two saved
 * tables back out as text, and sm_fillDataSet merges that text into a fresh DataSet on the next
 * load.
 */
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using SocialMap.AddictionAnamnesis.Models;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace SocialMap.AddictionAnamnesis.Data
{
    /// <summary>
    /// Wrapper-Class for <see cref="DataSet"/> Data for Personaldata
    /// </summary>
    public class SM_DataAddiction : ICoreDataExtension, IDisposable
    {
        #region Event
        /// <summary>
        /// Tritt auf, wenn sich die Daten geändert haben
        /// </summary>
        public event EventHandler sm_dataChanged;

        /// <summary>
        /// Lösst das <see cref="sm_dataChanged"/>-Ereignis aus.
        /// </summary>
        private void sm_onDataChanged()
        {
            // The event is raised only when a handler is attached; with no subscribers the
            // delegate is null, and invoking it would throw.
            if (sm_dataChanged != null)
                sm_dataChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Overwritet Public Properties
        /// <summary>
        /// Identifier
        /// </summary>
        public const string Identifier = "d005c9de-6a68-4783-bc13-d491c6313873";
        #endregion

        #region Public Properties
        /// <summary>
        /// Go to Init, if this data is load at start from personal data
        /// </summary>
        public bool sm_loadable
        {
            get
            {
                // Constant false; nothing in this class changes it.
                return false;
            }
        }

        /// <summary>
        /// Must be set before sm_init. When true, sm_loadController adds text and tooltip columns
        /// to six catalog tables, and each loader copies the model's sm_text and sm_toolTipTex into
        /// its row.
        /// </summary>
        public bool sm_translationToDataSet { get; set; }

        /// <summary>
        /// Returns null while the rate list has not been built, or when no rate matches. Find
        /// returns the first match. sm_loadConsumerBehaviorHistory uses this to resolve
        /// fk_addictionrates.
        /// </summary>
        public SM_AddictionRateController sm_getAddictionRate(string guid)
        {
            if (this.sm_controllerAddictionRates == null)
                return null;
            return this.sm_controllerAddictionRates.Find(match => match.sm_guid.isEqual(guid));
        }

        /// <summary>
        /// Returns null before a group has been loaded or when no addiction matches. Both behavior
        /// loaders use this to resolve fk_addiction, so only addictions of the current group are
        /// found.
        /// </summary>
        public SM_AddictionModel sm_getAddiction(string guid)
        {
            if (this.sm_controllerAddictions == null)
                return null;
            return this.sm_controllerAddictions.Find(match => match.sm_guid.isEqual(guid));
        }

        /// <summary>
        /// Matches by reference, so the argument must be the same instance held in
        /// sm_controllerAddictions. The lazy list is never null; with no match the result is null.
        /// </summary>
        public SM_ConsumerBehaviorModel sm_getConsumerBehavior(SM_AddictionModel addiction)
        {
            return this.sm_controllerConsumerBehaviors.Find(match => match.sm_addiction == addiction);
        }

        public bool sm_exitsConsumerBehavior(SM_AddictionModel addiction)
        {
            return (sm_getConsumerBehavior(addiction) != null);
        }

        /// <summary>
        /// The item is appended without a duplicate check. A missing guid is generated before
        /// sm_setConsumerBehaviorHistory runs, because that method finds or creates the row by
        /// guid. The list is re-sorted afterwards.
        /// </summary>
        public void sm_addConsumerBehaviorHistory(SM_ControllerConsumerBehaviorHistory item)
        {
            this.sm_controllerConsumerBehaviorHistories.Add(item);
            // An existing guid is kept, so re-adding an item whose row exists updates that row
            // instead of inserting one.
            if (String.IsNullOrEmpty(item.sm_guid))
            {
                item.sm_guid = Guid.NewGuid().ToString();
            }
            sm_setConsumerBehaviorHistory(item);
            sm_sortConsumerBehaviorHistory();
        }

        /// <summary>
        /// Sorts in place by sm_order and returns the same list instance, or null if no group was
        /// loaded. List.Sort is not stable, so entries with equal order may swap.
        /// </summary>
        private List<SM_ControllerAddictionType> sm_sortAddictionTypes()
        {
            if (this.sm_controllerAddictionTypes != null)
                this.sm_controllerAddictionTypes.Sort(delegate(SM_ControllerAddictionType x, SM_ControllerAddictionType y)
                {
                    return x.sm_order.CompareTo(y.sm_order);
                });
            return this.sm_controllerAddictionTypes;
        }

        /// <summary>
        /// Same in-place sort for addictions. sm_init calls it before the behavior loaders, so
        /// sm_getAddiction searches the sorted list.
        /// </summary>
        private List<SM_AddictionModel> sm_sortAddictions()
        {
            if (this.sm_controllerAddictions != null)
                this.sm_controllerAddictions.Sort(delegate(SM_AddictionModel x, SM_AddictionModel y)
                {
                    return x.sm_order.CompareTo(y.sm_order);
                });
            return this.sm_controllerAddictions;
        }

        /// <summary>
        /// Groups entries by addiction type and orders by age within a type; types are compared by
        /// reference and ordered by their display text. Example: type A ages 30 and 20, type B age
        /// 10 gives A/20, A/30, B/10. Only the add method calls this, so an age change made through
        /// the set method needs an explicit call.
        /// </summary>
        public List<SM_ControllerConsumerBehaviorHistory> sm_sortConsumerBehaviorHistory()
        {
            this.sm_controllerConsumerBehaviorHistories.Sort(delegate(SM_ControllerConsumerBehaviorHistory x, SM_ControllerConsumerBehaviorHistory y)
            {
                if (x.sm_addictionType == y.sm_addictionType)
                    return x.sm_age.CompareTo(y.sm_age);
                return x.sm_addictionType.sm_text.CompareTo(y.sm_addictionType.sm_text);
            });
            return this.sm_controllerConsumerBehaviorHistories;
        }

        /// <summary>
        /// Rows.Find looks up by primary key, so the schema must define guid as the key of
        /// addiction_history. The list entry is removed only when the row is found; otherwise
        /// nothing changes and the result is false.
        /// </summary>
        public bool sm_removeConsumerBehaviorHistory(SM_ControllerConsumerBehaviorHistory item)
        {
            var row = this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows.Find(item.sm_guid);
            if (row != null)
            {
                // A row added since the last AcceptChanges is removed outright; an older row is
                // only marked Deleted. Either way it no longer appears in the text read from
                // sm_xmlData.
                row.Delete();
                this.sm_controllerConsumerBehaviorHistories.Remove(item);
                sm_onDataChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same steps as the history add, but without sorting. A missing guid is filled before the
        /// row is written.
        /// </summary>
        public void sm_addConsumerBehavior(SM_ConsumerBehaviorModel item)
        {
            this.sm_controllerConsumerBehaviors.Add(item);
            if (String.IsNullOrEmpty(item.sm_guid))
            {
                item.sm_guid = Guid.NewGuid().ToString();
            }
            sm_setConsumerBehavior(item);
        }

        /// <summary>
        /// Mirrors the history removal on addiction_level; guid must be that table's primary key.
        /// </summary>
        public bool sm_removeConsumerBehavior(SM_ConsumerBehaviorModel item)
        {
            var row = this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows.Find(item.sm_guid);
            if (row != null)
            {
                row.Delete();
                this.sm_controllerConsumerBehaviors.Remove(item);
                sm_onDataChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts or updates the row with the item's guid. Guid and creation timestamp are written
        /// only on insert; every other column and ts_update are rewritten on each call, and the
        /// event fires every time.
        /// </summary>
        public void sm_setConsumerBehaviorHistory(SM_ControllerConsumerBehaviorHistory item)
        {
            var row = this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows.Find(item.sm_guid);
            if (row == null)
            {
                row = this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].NewRow();
                row["guid"] = item.sm_guid;
                row["ts_addictionhistory"] = DateTime.Now;
                this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows.Add(row);
            }
            row["amount"] = item.sm_amount;
            row["age"] = item.sm_age;
            // A null addiction or rate leaves the previous foreign key in place, or DBNull on a
            // new row.
            if (item.sm_addiction != null)
                row["fk_addiction"] = item.sm_addiction.sm_guid;
            row["abstinence_symptoms"] = item.sm_abstinenceSymptoms;
            row["reduce_control"] = item.sm_reduceControl;
            row["ts_update"] = DateTime.Now;
            if (item.sm_addictionRate != null)
                row["fk_addictionrates"] = item.sm_addictionRate.sm_guid;
            sm_onDataChanged();
        }

        /// <summary>
        /// Inserts or updates the addiction_level row for the item. Unlike the history version,
        /// sm_addiction is dereferenced without a check, so it must be set.
        /// </summary>
        public void sm_setConsumerBehavior(SM_ConsumerBehaviorModel item)
        {
            var row = this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows.Find(item.sm_guid);
            if (row == null)
            {
                row = this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].NewRow();
                row["guid"] = item.sm_guid;
                row["ts_addictionlevel"] = DateTime.Now;
                this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows.Add(row);
            }
            row["fk_addiction"] = item.sm_addiction.sm_guid;
            row["days_without"] = item.sm_daysWithOutConsume;
            row["days_avg"] = item.sm_daysWithMiddleConsume;
            row["days_max"] = item.sm_daysWithMaxConsume;
            row["amount_avg"] = item.sm_amountWithMiddleConsume;
            row["amount_max"] = item.sm_amountWithMaxConsume;
            row["ts_update"] = DateTime.Now;
            sm_onDataChanged();
        }

        /// <summary>
        /// Gets Single Controller Instance of Consumer Behavior
        /// </summary>
        public List<SM_ConsumerBehaviorModel> sm_controllerConsumerBehaviors
        {
            // Created lazily, so it is never null. sm_loadConsumerBehaviors replaces the backing
            // list, so a reference taken before sm_init points at a list the class no longer uses.
            get
            {
                if (this._sm_controllerConsumerBehaviors == null)
                    this._sm_controllerConsumerBehaviors = new List<SM_ConsumerBehaviorModel>();
                return this._sm_controllerConsumerBehaviors;
            }
        }
        private List<SM_ConsumerBehaviorModel> _sm_controllerConsumerBehaviors = null;

        /// <summary>
        /// Same lazy pattern; sm_loadConsumerBehaviorHistory replaces the backing list in the same
        /// way.
        /// </summary>
        public List<SM_ControllerConsumerBehaviorHistory> sm_controllerConsumerBehaviorHistories
        {
            get
            {
                if (this._sm_controllerConsumerBehaviorHistories == null)
                    this._sm_controllerConsumerBehaviorHistories = new List<SM_ControllerConsumerBehaviorHistory>();
                return this._sm_controllerConsumerBehaviorHistories;
            }
        }
        private List<SM_ControllerConsumerBehaviorHistory> _sm_controllerConsumerBehaviorHistories = null;


        /// <summary>
        /// Get Current Controller of AddictionGroup
        /// </summary>
        public SM_AddictionGroupModel sm_controllerAddictionGroup
        {
            // Stays null until sm_loadController finds a group row matching sm_xmlGroupName.
            get
            {
                return this._sm_controllerAddictionGroup;
            }
        }

        /// <summary>
        /// sm_loadController matches it against both group_name and guid. sm_name returns it when
        /// it is non-empty.
        /// </summary>
        public string sm_xmlGroupName { get; set; }

        /// <summary>
        /// Get a Instance of AddictionTypes
        /// </summary>
        public List<SM_ControllerAddictionType> sm_controllerAddictionTypes { get; private set; }

        /// <summary>
        /// Get a Instance of AddictionUnits
        /// </summary>
        public List<SM_AddictionUnitModel> sm_controllerAddictionUnits { get; private set; }

        /// <summary>
        /// Get a Instance of Addictions
        /// </summary>
        public List<SM_AddictionModel> sm_controllerAddictions { get; private set; }

        /// <summary>
        /// Get a Instance of AddictionRates
        /// </summary>
        public List<SM_AddictionRateController> sm_controllerAddictionRates { get; private set; }

        /// <summary>
        /// Get or Set the Value if Object is Init
        /// </summary>
        public bool sm_isInit { get; private set; }

        /// <summary>
        /// Schema text for sm_fillDataSet. When empty, no DataSet is created and sm_init builds no
        /// catalog.
        /// </summary>
        public string sm_xmlSchema { get; set; }

        /// <summary>
        /// Read into the new DataSet before the saved data is merged, so it supplies the catalog
        /// rows that the saved rows point to.
        /// </summary>
        public string sm_xmlSchemaValue { get; set; }

        /// <summary>
        /// Once the DataSet exists, every read rebuilds the text from addiction_history and then
        /// appends addiction_level; an empty or missing table adds nothing. The result overwrites
        /// any value assigned through the setter. Before the DataSet exists, the read returns the
        /// last assigned value. Rows skipped by the loaders, because their keys do not resolve, are
        /// still written out.
        /// </summary>
        public string sm_xmlData
        {
            get
            {
                if (this._addictionDataSet != null)
                {
                    // Reset first, so two empty tables yield string.Empty rather than the previous
                    // text.
                    this._sm_xmlData = string.Empty;

                    if (this._addictionDataSet.Tables.Contains(SM_Tables.addiction_history.ToString()) &&
                        this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows.Count > 0)
                        this._sm_xmlData = this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].getText();

                    if (this._addictionDataSet.Tables.Contains(SM_Tables.addiction_level.ToString()) &&
                        this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows.Count > 0)
                        this._sm_xmlData += this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].getText();
                }
                return this._sm_xmlData;
            }
            set
            {
                this._sm_xmlData = value;
            }
        }

        /// <summary>
        /// Returns DataSet
        /// </summary>
        public DataSet sm_addictionDataSet { get { return this._addictionDataSet; } }

        #endregion

        #region Private Methods 
        /// <summary>
        /// Does nothing without a DataSet. The language file is loaded here too, before any sm_text
        /// is read.
        /// </summary>
        private void sm_loadController(string groupName)
        {
            if (this._addictionDataSet == null)
                return;

            //load language file
            CALDARIX.Helpers.Language.LoadFile("SocialMap.AddictionAnamnesis.Main.lang.xml", false);

            if (this.sm_translationToDataSet)
            {
                // Columns.Add runs on each call, so this block assumes the columns are not already
                // in the schema.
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

            // DataTable.Select expressions quote strings with single quotes, so embedded quotes
            // are doubled: O'Brien becomes 'O''Brien'. A null name becomes an empty string.
            string escapedGroupName = (groupName ?? string.Empty).Replace("'", "''");
            DataRow[] rows = this._addictionDataSet.Tables[SM_Tables.addiction_groups.ToString()].Select("group_name='" + escapedGroupName + "' OR guid='" + escapedGroupName + "'");
            // Only the first matching row is used. With no match, the group and the catalog lists
            // keep their earlier values, null on a first load.
            if (rows.Length > 0)
            {
                this._sm_controllerAddictionGroup = new SM_AddictionGroupModel();
                this._sm_controllerAddictionGroup.sm_guid = rows[0]["guid"].ToString();
                this._sm_controllerAddictionGroup.sm_name = rows[0]["group_name"].ToString();
                if (this.sm_translationToDataSet)
                {
                    rows[0]["text"] = this._sm_controllerAddictionGroup.sm_text;
                    rows[0]["tooltip"] = this._sm_controllerAddictionGroup.sm_toolTipTex;
                }

                // The lists are recreated, so the catalog holds only this group's entries.
                this.sm_controllerAddictionTypes = new List<SM_ControllerAddictionType>();
                this.sm_controllerAddictionUnits = new List<SM_AddictionUnitModel>();
                this.sm_controllerAddictions = new List<SM_AddictionModel>();
                this.sm_controllerAddictionRates = new List<SM_AddictionRateController>();

                // The relation name must exist in the schema; GetChildRows throws
                // ArgumentException for an unknown relation.
                DataRow[] addictionTypeRows = rows[0].GetChildRows("addiction_groups.guid:addiction_types.fk_addictiongroups");


                // Units and rates are loaded only when the group has at least one type; otherwise
                // their lists stay empty. Units come before types because sm_loadAddictions
                // resolves fk_addictionunits against the unit list.
                if (addictionTypeRows.Length > 0)
                {
                    sm_loadAddictionUnits();

                    foreach (var typeRow in addictionTypeRows)
                    {
                        sm_loadAddictionTypes(typeRow, this._sm_controllerAddictionGroup);
                    }

                    sm_loadAddictionRates();
                }

            }
        }

        /// <summary>
        /// Reads every rate row, unfiltered by group. rate_order is cast without a null check, so
        /// each row must hold an int there.
        /// </summary>
        private void sm_loadAddictionRates()
        {
            this.sm_controllerAddictionRates = new List<SM_AddictionRateController>();
            SM_AddictionRateController addictionRate;
            foreach (DataRow rateRow in this._addictionDataSet.Tables[SM_Tables.addiction_rates.ToString()].Rows)
            {
                addictionRate = new SM_AddictionRateController();
                addictionRate.sm_guid = rateRow["guid"].ToString();
                addictionRate.sm_name = rateRow["rate_name"].ToString();
                addictionRate.sm_order = (int)rateRow["rate_order"];
                if (this.sm_translationToDataSet)
                {
                    rateRow["text"] = addictionRate.sm_text;
                    rateRow["tooltip"] = addictionRate.sm_toolTipTex;
                }
                this.sm_controllerAddictionRates.Add(addictionRate);
            }
        }

        /// <summary>
        /// Appends every unit row to the list that sm_loadController has just created, so it must
        /// not run before that list exists. A null has_comma leaves the model default.
        /// </summary>
        private void sm_loadAddictionUnits()
        {
            SM_AddictionUnitModel addictionUnit;
            foreach (DataRow unitRow in this._addictionDataSet.Tables[SM_Tables.addiction_units.ToString()].Rows)
            {
                addictionUnit = new SM_AddictionUnitModel();
                addictionUnit.sm_guid = unitRow["guid"].ToString();
                addictionUnit.sm_name = unitRow["unit_name"].ToString();
                if (!unitRow.IsNull("has_comma"))
                    addictionUnit.sm_hasComma = (Boolean)unitRow["has_comma"];

                if (this.sm_translationToDataSet)
                {
                    unitRow["text"] = addictionUnit.sm_text;
                    unitRow["tooltip"] = addictionUnit.sm_toolTipTex;
                }
                this.sm_controllerAddictionUnits.Add(addictionUnit);
            }
        }

        /// <summary>
        /// display_order is cast without a null check. Each type is added to the list before its
        /// addictions are loaded through the types-to-addictions relation.
        /// </summary>
        private void sm_loadAddictionTypes(DataRow typeRow, SM_AddictionGroupModel parentGroup)
        {
            if (typeRow == null)
                return;
            if (parentGroup == null)
                return;

            SM_ControllerAddictionType type = new SM_ControllerAddictionType(parentGroup);
            type.sm_guid = typeRow["guid"].ToString();
            type.sm_name = typeRow["type_name"].ToString();
            type.sm_order = (int)typeRow["display_order"];

            this.sm_controllerAddictionTypes.Add(type);
            if (this.sm_translationToDataSet)
            {
                typeRow["text"] = type.sm_text;
                typeRow["tooltip"] = type.sm_toolTipTex;
            }

            DataRow[] addictionRows = typeRow.GetChildRows("addiction_types.guid:addictions.fk_addictiontypes");
            foreach (DataRow addictionRow in addictionRows)
            {
                sm_loadAddictions(addictionRow, type);
            }
        }

        /// <summary>
        /// Optional columns are read only when not null, leaving model defaults otherwise. The
        /// addiction goes into its parent type's list and into the flat list searched by
        /// sm_getAddiction.
        /// </summary>
        private void sm_loadAddictions(DataRow addictionRow, SM_ControllerAddictionType parentType)
        {
            if (addictionRow == null)
                return;
            if (parentType == null)
                return;

            SM_AddictionModel addiction = new SM_AddictionModel(parentType);
            addiction.sm_guid = addictionRow["guid"].ToString();
            addiction.sm_name = addictionRow["addiction_name"].ToString();
            if (!addictionRow.IsNull("display_order"))
                addiction.sm_order = (int)addictionRow["display_order"];
            if (!addictionRow.IsNull("has_avg_level"))
                addiction.sm_hasAvgData = (Boolean)addictionRow["has_avg_level"];
            if (!addictionRow.IsNull("has_max_level"))
                addiction.sm_hasMaxData = (Boolean)addictionRow["has_max_level"];
            if (!addictionRow.IsNull("has_without_level"))
                addiction.sm_hasWithoutData = (Boolean)addictionRow["has_without_level"];


            // Compares guids by string equality; an unmatched key leaves the unit null.
            if (!addictionRow.IsNull("fk_addictionunits"))
                addiction.sm_addictionUnit = this.sm_controllerAddictionUnits.Find(match => match.sm_guid == addictionRow["fk_addictionunits"].ToString());
            if (this.sm_translationToDataSet)
            {
                addictionRow["text"] = addiction.sm_text;
                addictionRow["tooltip"] = addiction.sm_toolTipTex;
            }

            parentType.sm_addictions.Add(addiction);
            this.sm_controllerAddictions.Add(addiction);
        }

        /// <summary>
        /// Load ConsumerBehaviors to Controller
        /// </summary>
        private void sm_loadConsumerBehaviors()
        {
            // The list is replaced even when the DataSet is missing, leaving it empty. Rows whose
            // fk_addiction is not in the current group are skipped but remain in the table.
            this._sm_controllerConsumerBehaviors = new List<SM_ConsumerBehaviorModel>();
            if (this._addictionDataSet == null)
                return;

            if (this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows.Count > 0)
            {
                SM_ConsumerBehaviorModel consumerBehavior;
                SM_AddictionModel addiction;
                foreach (DataRow behaviorRow in this._addictionDataSet.Tables[SM_Tables.addiction_level.ToString()].Rows)
                {
                    addiction = sm_getAddiction(behaviorRow["fk_addiction"].ToString());
                    if (addiction != null)
                    {
                        consumerBehavior = new SM_ConsumerBehaviorModel(addiction);
                        consumerBehavior.sm_guid = behaviorRow["guid"].ToString();

                        if (!behaviorRow.IsNull("amount_max"))
                            consumerBehavior.sm_amountWithMaxConsume = (Double)behaviorRow["amount_max"];
                        if (!behaviorRow.IsNull("days_max"))
                            consumerBehavior.sm_daysWithMaxConsume = (int)behaviorRow["days_max"];

                        if (!behaviorRow.IsNull("amount_avg"))
                            consumerBehavior.sm_amountWithMiddleConsume = (Double)behaviorRow["amount_avg"];
                        if (!behaviorRow.IsNull("days_avg"))
                            consumerBehavior.sm_daysWithMiddleConsume = (int)behaviorRow["days_avg"];

                        if (!behaviorRow.IsNull("days_without"))
                            consumerBehavior.sm_daysWithOutConsume = (int)behaviorRow["days_without"];

                        this._sm_controllerConsumerBehaviors.Add(consumerBehavior);
                    }
                }
            }
        }

        /// <summary>
        /// Load ConsumerBehaviorHistory to Controller
        /// </summary>
        private void sm_loadConsumerBehaviorHistory()
        {
            // A history row is kept only when both its addiction and its rate resolve; otherwise
            // it stays in the table without a model.
            this._sm_controllerConsumerBehaviorHistories = new List<SM_ControllerConsumerBehaviorHistory>();
            if (this._addictionDataSet == null)
                return;

            if (this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows.Count > 0)
            {
                SM_ControllerConsumerBehaviorHistory consumerBehaviorHistory;
                SM_AddictionModel addiction;
                SM_AddictionRateController addictionRate;
                foreach (DataRow behaviorHistoryRow in this._addictionDataSet.Tables[SM_Tables.addiction_history.ToString()].Rows)
                {
                    addiction = sm_getAddiction(behaviorHistoryRow["fk_addiction"].ToString());
                    addictionRate = sm_getAddictionRate(behaviorHistoryRow["fk_addictionrates"].ToString());
                    if (addiction != null && addictionRate != null)
                    {
                        consumerBehaviorHistory = new SM_ControllerConsumerBehaviorHistory(addiction, addictionRate);
                        consumerBehaviorHistory.sm_guid = behaviorHistoryRow["guid"].ToString();

                        if (!behaviorHistoryRow.IsNull("age"))
                            consumerBehaviorHistory.sm_age = (SByte)(int)behaviorHistoryRow["age"];
                        if (!behaviorHistoryRow.IsNull("amount"))
                            consumerBehaviorHistory.sm_amount = (Double)behaviorHistoryRow["amount"];
                        if (!behaviorHistoryRow.IsNull("abstinence_symptoms"))
                            consumerBehaviorHistory.sm_abstinenceSymptoms = (Boolean)behaviorHistoryRow["abstinence_symptoms"];
                        if (!behaviorHistoryRow.IsNull("reduce_control"))
                            consumerBehaviorHistory.sm_reduceControl = (Boolean)behaviorHistoryRow["reduce_control"];

                        this._sm_controllerConsumerBehaviorHistories.Add(consumerBehaviorHistory);
                    }
                }
            }
        }

        #endregion

        #region Variables
        /// <summary>
        /// Current <see cref="DataSet"/> with readable tables an columns
        /// </summary>
        private DataSet _addictionDataSet = null;

        /// <summary>
        /// XML-String of <see cref="DataSet"/>
        /// </summary>
        private string _sm_xmlData = null;

        /// <summary>
        /// Current AddictionGroup Controller
        /// </summary>
        private SM_AddictionGroupModel _sm_controllerAddictionGroup;

        /// <summary>
        /// sm_language and sm_data read through this field, so they throw until a window is
        /// assigned.
        /// </summary>
        private SM_Window _sm_window;

        #endregion

        #region ICoreData
        public string sm_name
        {
            get
            {
                // Falls back to the runtime type name when no group name is set.
                if (!String.IsNullOrEmpty(this.sm_xmlGroupName))
                    return this.sm_xmlGroupName;
                else
                    return this.GetType().ToString();
            }
        }


        public string sm_guid
        {
            get
            {
                // A constant that differs from Identifier, which the name property returns.
                return "02e56dee-2ad9-4dbf-95af-d477bd8cb966";
            }
        }

        /// <summary>
        /// Fill the <seealso cref="DataSet"/> with the XMLSchema and XMLData
        /// </summary>
        public void sm_fillDataSet()
        {
            // Without a schema, the current DataSet is left as it is.
            if (!String.IsNullOrEmpty(this.sm_xmlSchema))
            {
                this._addictionDataSet = new DataSet();
                this._addictionDataSet.ReadXmlSchema(this.sm_xmlSchema.convertStringToMemoryStream());
                if (!String.IsNullOrEmpty(this.sm_xmlSchemaValue))
                    this._addictionDataSet.ReadXml(this.sm_xmlSchemaValue.convertStringToMemoryStream());

                if (!String.IsNullOrEmpty(this._sm_xmlData))
                {
                    // Clone copies the schema without rows, so the saved XML is read against the
                    // same tables and constraints before merging.
                    using (DataSet valueSchema = this._addictionDataSet.Clone())
                    {
                        valueSchema.ReadXml(this._sm_xmlData.convertStringToMemoryStream());
                        // With preserveChanges true, rows whose key already exists keep their
                        // current values. MissingSchemaAction.Ignore drops tables and columns that
                        // are not in the schema.
                        this._addictionDataSet.Merge(valueSchema, true, MissingSchemaAction.Ignore);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the Values in the Controller
        /// </summary>
        public void sm_init()
        {
            // Runs once. sm_isInit has a private setter and Dispose does not reset it, so a reload
            // needs a new instance. The catalog must be built and sorted before the behavior
            // loaders, because they resolve keys against it.
            if (!this.sm_isInit)
            {
                CALDARIX.Helpers.Language.LoadFile("SocialMap.AddictionAnamnesis.Main.lang.xml", false);
                sm_fillDataSet();
                sm_loadController(this.sm_xmlGroupName);
                sm_sortAddictionTypes();
                sm_sortAddictions();
                sm_loadConsumerBehaviors();
                sm_loadConsumerBehaviorHistory();
                // Set even when no group matched, so a later call will not retry.
                this.sm_isInit = true;
            }
        }

        public SM_Window sm_window
        {
            get { return this._sm_window; }
            set
            {
                this._sm_window = value;
            }
        }

        public CALDARIX.Helpers.Language sm_language
        {
            // Throws NullReferenceException while sm_window is unset.
            get { return this._sm_window.sm_data.sm_language; }
        }

        public SocialMap.Core.Data.SM_Data sm_data
        {
            get
            {
                return this._sm_window.sm_data;
            }
            // The setter ignores its value; the getter always reads from the window.
            set
            {

            }
        }

        /// <summary>
        /// Disposes the DataSet, drops event handlers and clears and releases every list. The lazy
        /// getters would later hand out new empty lists. Since sm_isInit stays true, sm_init will
        /// not rebuild anything.
        /// </summary>
        public void Dispose()
        {
            if (this._addictionDataSet != null)
                this._addictionDataSet.Dispose();
            this._addictionDataSet = null;

            this.sm_dataChanged = null;

            this._sm_controllerAddictionGroup = null;
            if (this.sm_controllerAddictionRates != null)
                this.sm_controllerAddictionRates.Clear();
            this.sm_controllerAddictionRates = null;

            if (this.sm_controllerAddictions != null)
                this.sm_controllerAddictions.Clear();
            this.sm_controllerAddictions = null;

            if (this.sm_controllerAddictionTypes != null)
                this.sm_controllerAddictionTypes.Clear();
            this.sm_controllerAddictionTypes = null;

            if (this.sm_controllerAddictionUnits != null)
                this.sm_controllerAddictionUnits.Clear();
            this.sm_controllerAddictionUnits = null;

            if (this._sm_controllerConsumerBehaviorHistories != null)
                this._sm_controllerConsumerBehaviorHistories.Clear();
            this._sm_controllerConsumerBehaviorHistories = null;

            if (this._sm_controllerConsumerBehaviors != null)
                this._sm_controllerConsumerBehaviors.Clear();
            this._sm_controllerConsumerBehaviors = null;

            this.sm_xmlSchema = null;
            this._sm_xmlData = null;
            this._sm_window = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls the same Dispose; after an explicit Dispose, GC.SuppressFinalize keeps this from
        /// running again.
        /// </summary>
        ~SM_DataAddiction()
        {
            this.Dispose();
        }

        public Version minimumCoreVersion
        {
            // Fixed version value reported by this extension.
            get { return new Version(2, 3, 13, 2300); }
        }

        public string name
        {
            // Returns the Identifier constant, not sm_guid.
            get { return SM_DataAddiction.Identifier; }
        }
        #endregion
    }
}
