using System;
using System.Collections.Generic;
using System.Text;
using CALDARIX.Helpers;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Funktionen für die DataTable
	/// </summary>
	public static class DataTableFunctions
	{
		/// <summary>
		/// Separator placed between table name and column name when joined result columns are
		/// named; it is also the marker that tells the join a column is already prefixed.
		/// </summary>
		private static string _tableColumnCombinerOnJoin = ".";
		public static string tableColumnCombinerOnJoin
		{
			get { return _tableColumnCombinerOnJoin; }
			set { _tableColumnCombinerOnJoin = value; }
		}

		/// <summary>
		/// Outer Join of two DataTables
		/// </summary>
		/// <param name="First"></param>
		/// <param name="Second"></param>
		/// <param name="firstJoinColumns"></param>
		/// <param name="secondJoinColumns"></param>
		/// <returns></returns>
		public static DataTable innerJoin(this DataTable First, DataTable Second, string firstJoinColumn, string secondJoinColumns)
		{
			return innerJoin(First, Second, firstJoinColumn, secondJoinColumns, "InnerJoin");
		}
		/// <summary>
		/// Inner Join of two DataTables
		/// </summary>
		/// <param name="First">links Tabelle</param>
		/// <param name="Second">Rechts Tabelle</param>
		/// <param name="firstJoinColumns">links zusammenzuführende Spalten </param>
		/// <param name="secondJoinColumns">rechts zusammenzuführende Spalten</param>
		/// <param name="tableName">Name der Rück Tabelle</param>
		/// <returns>neue Tabelle</returns>
		public static DataTable innerJoin(this DataTable First, DataTable Second, string firstJoinColumn, string secondJoinColumns, string tableName)
		{
			// Only one join column per side; a name missing from its table yields a null entry,
			// and the later lookup by ColumnName then throws.
			DataColumn[] JoinColumnsFirst = new DataColumn[] { First.Columns[firstJoinColumn] };
			DataColumn[] joinColumnsSecond = new DataColumn[] { Second.Columns[secondJoinColumns] };

			// Both inputs are committed before copying, so pending row states in the caller's
			// tables are lost as a side effect.
			First.AcceptChanges();
			Second.AcceptChanges();

			DataTable resultTable = new DataTable(tableName);

			DataSet NewDataSet = new DataSet();
			try
			{
				// The relation is built on copies so that neither input table is added to a second
				// DataSet or given a relation.
				NewDataSet.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });
				
				DataColumn[] ParentColumns = new DataColumn[JoinColumnsFirst.Length];
				for (int i = 0; i < ParentColumns.Length; i++)
				{
					//relation columns must be in the dataset
					ParentColumns[i] = NewDataSet.Tables[0].Columns[JoinColumnsFirst[i].ColumnName];
				}

				DataColumn[] childColumns = new DataColumn[joinColumnsSecond.Length];

				for (int i = 0; i < childColumns.Length; i++)
				{
					//relation columns must be in the dataset
					childColumns[i] = NewDataSet.Tables[1].Columns[joinColumnsSecond[i].ColumnName];
				}

				// The false flag skips creating constraints, so parent values need not be unique
				// and a parent key may match many child rows.
				DataRelation dr = new DataRelation(string.Empty, ParentColumns, childColumns, false);

				NewDataSet.Relations.Add(dr);

				for (int i = 0; i < First.Columns.Count; i++)
				{
					// A column whose name already contains the separator is taken as already
					// prefixed and keeps its name; otherwise it becomes table plus separator plus
					// column, e.g. "Orders" and "Id" give "Orders.Id".
					if (!First.Columns[i].ColumnName.Contains(_tableColumnCombinerOnJoin))
					{
						resultTable.Columns.Add(combineTableAndColumn(First.TableName, First.Columns[i].ColumnName), First.Columns[i].DataType);
					}
					else
					{
						resultTable.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
					}
				}

				for (int i = 0; i < Second.Columns.Count; i++)
				{
					if (!Second.Columns[i].ColumnName.Contains(_tableColumnCombinerOnJoin))
					{
						resultTable.Columns.Add(combineTableAndColumn(Second.TableName, Second.Columns[i].ColumnName), Second.Columns[i].DataType);
					}
					else
					{
						resultTable.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
					}
				}

				resultTable.BeginLoadData();

				object[] FirstObjectRecord;
				object[] SecondObjectRecord;
				object[] resultObjectRecord;

				DataRow[] childRows;

				// Every row of the first table is kept: one output row per matching child, or the
				// first table's values alone when nothing matches, so the result behaves as a left
				// outer join.
				foreach (DataRow parentRow in NewDataSet.Tables[0].Rows)
				{
					childRows = parentRow.GetChildRows(dr);
					FirstObjectRecord = parentRow.ItemArray;

					if (childRows != null && childRows.Length > 0)
					{
						foreach (DataRow childRow in childRows)
						{
							SecondObjectRecord = childRow.ItemArray;
							// Values are laid out first-table columns then second-table columns,
							// which must match the order the result columns were added in.
							resultObjectRecord = new object[FirstObjectRecord.Length + SecondObjectRecord.Length];
							Array.Copy(FirstObjectRecord, 0, resultObjectRecord, 0, FirstObjectRecord.Length);
							Array.Copy(SecondObjectRecord, 0, resultObjectRecord, FirstObjectRecord.Length, SecondObjectRecord.Length);
							// With no primary key on the result, LoadDataRow always appends a new
							// row and never updates one.
							resultTable.LoadDataRow(resultObjectRecord, true);
						}
					}
					else
					{
						// With fewer values than columns, LoadDataRow leaves the second table's
						// columns at their defaults.
						resultTable.LoadDataRow(FirstObjectRecord, true);
					}
				}

				resultTable.EndLoadData();
			}
			finally
			{
				if (NewDataSet != null)
				{
					NewDataSet.Dispose();
				}
			}

			return resultTable;
		}
		public static string[] getStringArrayFromColumn(DataTable table, string columnName, string select, string order)
		{
			if (table != null && table.Rows.Count > 0 && table.Columns.Contains(columnName))
			{
				DataRow[] drs;
				// Select is used with filter and sort only when at least one is given; otherwise
				// all rows in table order.
				if (!(string.IsNullOrEmpty(select) && string.IsNullOrEmpty(order)))
				{ drs = table.Select(select, order); }
				else
				{
					drs = table.Select();
				}

				List<string> lst = new List<string>(drs.Length);
				foreach (DataRow dr in drs)
				{
					// Null cells and cells whose text is empty are dropped, so the array can be
					// shorter than the row count.
					if (!dr.IsNull(columnName) && dr[columnName].ToString() != string.Empty)
					{
						lst.Add(dr[columnName].ToString());
					}
				}

				return lst.ToArray();
			}

			// Null table, no rows or unknown column all give an empty array, unlike selectDistinct
			// which returns null.
			return new string[0];
		}
		public static string combineTableAndColumn(object tableName, string columnName)
		{
			return tableName.ToString() + _tableColumnCombinerOnJoin + columnName;
		}
		/// <summary>
		/// Gibt die eindeutigen Datenwerte einer bestimmten Spalte in der Tabelle zurück
		/// </summary>
		/// <param name="SourceTable">ganze Tabelle</param>
		/// <param name="DistinctFieldName">Spaltenname der Daten durchsucht werden sollen</param>
		/// <returns>eindeutige Werte als string-Array</returns>
		public static string[] selectDistinct(DataTable SourceTable, string DistinctFieldName)
		{
			return selectDistinct(SourceTable, DistinctFieldName, string.Empty);
		}
		/// <summary>
		/// Gibt die eindeutigen Datenwerte einer bestimmten Spalte in der Tabelle zurück
		/// </summary>
		/// <param name="SourceTable">ganze Tabelle</param>
		/// <param name="DistinctFieldName">Spaltenname der Daten durchsucht werden sollen</param>
		/// <param name="Select">Selektion in der Tabelle</param>
		/// <returns>eindeutige Werte als string-Array</returns>
		public static string[] selectDistinct(DataTable SourceTable, string DistinctFieldName, string Select)
		{
			if (SourceTable != null && SourceTable.Rows.Count > 0 && SourceTable.Columns.Contains(DistinctFieldName))
			{
				List<string> lst = new List<string>();

				// Rows are sorted by the distinct column so equal values sit next to each other;
				// comparing only with the previous value then removes all duplicates.
				DataRow[] rows = SourceTable.Select(Select, DistinctFieldName);
				
				object LastValue = null;
				foreach (DataRow dr in rows)
				{
					// A null LastValue marks the first row; a DBNull cell is stored as LastValue
					// and written as its text.
					if (LastValue == null || !(ColumnEqual(LastValue, dr[DistinctFieldName])))
					{
						LastValue = dr[DistinctFieldName];
						lst.Add(LastValue.ToString());
					}
				}

				return lst.ToArray();

			}

			// Null here, not an empty array, when the table is null, empty or lacks the column.
			return null;
		}
		#region Base64 umwandlungen
		/// <summary>
		/// Konvertiert einen base64-String in ein bytearray (in einer tabelle)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="columnName"></param>
		public static void convertBase64StringColumnToByteArrayColumn(DataTable dt, string columnName)
		{
			if (dt == null)
			{
				throw new NullReferenceException("datatable is null");
			}
			if (string.IsNullOrEmpty(columnName))
			{
				throw new NullReferenceException("columnname is null or empty");
			}
			if (!dt.Columns.Contains(columnName))
			{
				throw new NullReferenceException(string.Format("Column '{0}' not exists in datatable", columnName));
			}

			if (dt.Rows.Count == 0)
			{ return; }

			// A GUID name avoids clashing with an existing column while old and new columns
			// coexist.
			string newColumnName = Guid.NewGuid().ToString();
			dt.Columns.Add(newColumnName, typeof(byte[]));

			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if ((dt.Rows[i][columnName] != null) && (dt.Rows[i][columnName] != DBNull.Value))
				{
					try
					{
						dt.Rows[i][newColumnName] = Convert.FromBase64String(dt.Rows[i][columnName].ToString());
					}
					catch (Exception)
					{
						// Text that is not valid Base64 gets the bytes of a 32 by 32 error image
						// instead of failing the whole table.
						dt.Rows[i][newColumnName] = GraphicFunctions.convertImageToByteArray(GraphicFunctions.getErrorImage(32, 32));
					}
				}
			}

			// Removing the source column and renaming the new one keeps the column name but moves
			// it to the end of the column order.
			dt.Columns.Remove(columnName);
			dt.Columns[newColumnName].ColumnName = columnName;
		}
		/// <summary>
		/// Konvertiert einen base64-String in ein Bild (in einer tabelle)
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="columnName"></param>
		public static void convertBase64ImageColumnToImageColumn(DataTable dt, string columnName)
		{
			if (dt == null)
			{
				throw new NullReferenceException("datatable is null");
			}
			if (string.IsNullOrEmpty(columnName))
			{
				throw new NullReferenceException("columnname is null or empty");
			}
			if (!dt.Columns.Contains(columnName))
			{
				throw new NullReferenceException(string.Format("Column '{0}' not exists in datatable", columnName));
			}

			if (dt.Rows.Count == 0)
			{ return; }

			string newColumnName = Guid.NewGuid().ToString();
			dt.Columns.Add(newColumnName, typeof(Bitmap));

			Image img;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if ((dt.Rows[i][columnName] != null) && (dt.Rows[i][columnName] != DBNull.Value))
				{
					img = null;
					// Values that do not convert stay DBNull in the new column; the Bitmap copy is
					// stored rather than the decoded image itself.
					if (CryptFunctions.tryConvertBase64StringToImage(dt.Rows[i][columnName].ToString(), out img))
					{
						dt.Rows[i][newColumnName] = new Bitmap(img);
					}
				}
			}
			img = null;
			dt.Columns.Remove(columnName);
			dt.Columns[newColumnName].ColumnName = columnName;
		}
		#endregion
		/// <summary>
		/// Fügt eine Datatable in ein DataSet hinzu, wenn es die DataTable noch nicht im DataSet gibt, wird sie in das DataSet kopiert. <br></br>
		/// Ansosnten wird sie mit dem DataSet vereint.
		/// </summary>
		/// <param name="toDataSet"></param>
		/// <param name="dataTable"></param>
		/// <param name="tableRename"></param>
		/// <returns></returns>
		public static DataSet addDataTable(this DataSet toDataSet, DataTable dataTable, string tableRename)
		{
			if (toDataSet == null)
			{ return null; }
			if (dataTable == null)
			{ return null; }

			// The caller's table is renamed in place before it is added or merged.
			dataTable.TableName = tableRename;
			return addDataTable(toDataSet, dataTable);
		}
		/// <summary>
		/// Fügt eine Datatable in ein DataSet hinzu, wenn es die DataTable noch nicht im DataSet gibt, wird sie in das DataSet kopiert. <br></br>
		/// Ansosnten wird sie mit dem DataSet vereint.
		/// </summary>
		/// <param name="toDataSet"></param>
		/// <param name="dataTable"></param>
		/// <returns>Wenn dataTable oder toDataSet ist null, wird Null zurückgegeben, ansosnten wird das toDataSet zurückgegeben.</returns>
		public static DataSet addDataTable(this DataSet toDataSet, DataTable dataTable)
		{
			if (toDataSet == null)
			{ return null; }
			if (dataTable == null)
			{ return null; }

			// A table that already belongs to a DataSet cannot be added to another, so a copy is
			// used; a free table is added itself and becomes owned by toDataSet.
			if (dataTable.DataSet == null)
			{
				// in DataSet einfügen
				if (!toDataSet.Tables.Contains(dataTable.TableName))
				{ toDataSet.Tables.Add(dataTable); }
				else
				{ toDataSet.Merge(dataTable, true, MissingSchemaAction.Ignore); }
			}
			else
			{
				// vom andern DataSet kopieren
				if (!toDataSet.Tables.Contains(dataTable.TableName))
				{ toDataSet.Tables.Add(dataTable.Copy()); }
				else
				{ toDataSet.Merge(dataTable.Copy(), true, MissingSchemaAction.Ignore); }
			}

			return toDataSet;
		}
		/// <summary>
		/// Übersetzt alle angeforderten Zellen in einer Tabelle
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="column"></param>
		/// <param name="translationNameSpace"></param>
		/// <param name="WhatINeed"></param>
		public static void translateCells(DataTable dt, string column, string translationNameSpace, LanguageEntryTypes WhatINeed)
		{
			// Both checks run before the loop so no cell is changed when the call cannot succeed.
			if (Language.Instance() == null)
				throw new NullReferenceException("there is no language instanz available");

			if (WhatINeed != LanguageEntryTypes.text && WhatINeed != LanguageEntryTypes.tooltip)
				throw new NotSupportedException("the variable 'WhatINeed' must be text or tooltip");

			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Each non-null cell value is the key; it is replaced by the translated text, so
				// the column must accept strings.
				if ((dt.Rows[i][column] != null) && (dt.Rows[i][column] != DBNull.Value))
				{
					if (WhatINeed == LanguageEntryTypes.text)
					{ dt.Rows[i][column] = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, dt.Rows[i][column].ToString())); }
					else
					{ dt.Rows[i][column] = Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, dt.Rows[i][column].ToString())); }
				}
			}
		}
		/// <summary>
		/// Methode zum Vergleich beider Objekt Typen
		/// </summary>
		/// <param name="A"></param>
		/// <param name="B"></param>
		/// <returns></returns>
		public static bool ColumnEqual(object A, object B)
		{
			// Compares two values to see if they are equal. Also compares DBNULL.Value.
			// Note: If your DataTable contains object fields, then you must extend this
			// function to handle them in a meaningful way if you intend to group on them.

			if (A == DBNull.Value && B == DBNull.Value) //  both are DBNull.Value
				return true;
			// Reached only when neither is DBNull; A must not be null, since Equals is called on
			// it.
			if (A == DBNull.Value || B == DBNull.Value) //  only one is DBNull.Value
				return false;
			return (A.Equals(B));  // value type standard comparison
		}
		/// <summary>
		/// Gibt einen DataTable als XML String zurück
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static string getText(this DataTable dt)
		{
			if (dt != null)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					dt.WriteXml(ms);
					// WriteXml output is read back as UTF-8.
					return Encoding.UTF8.GetString(ms.ToArray());
				}
			}
			else
			{ return string.Empty; }
		}

		/// <summary>
		/// deserialize from stream as dt
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static DataTable deserializeAsDataTable(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (XmlTextReader rd = new XmlTextReader(new StreamReader(stream)))
			{
				// Clearing the resolver stops the reader from fetching external DTDs or entities.
				rd.XmlResolver = null;
				XmlSerializer ser = new XmlSerializer(typeof(DataTable));
				return ser.Deserialize(rd) as DataTable;
			}
		}
		/// <summary>
		/// deserialize from stream as ds
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static DataSet deserializeAsDataSet(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			using (XmlTextReader rd = new XmlTextReader(new StreamReader(stream)))
			{
				rd.XmlResolver = null;
				XmlSerializer ser = new XmlSerializer(typeof(DataSet));
				return ser.Deserialize(rd) as DataSet;
			}
		}
		/// <summary>
		/// deserialize as dataset
		/// </summary>
		public static DataSet deserializeAsDataSet(string filename)
		{
			if (string.IsNullOrEmpty(filename))
				throw new ArgumentNullException("filename");

			if (!File.Exists(filename))
				throw new ArgumentNullException("filename", new FileNotFoundException());

			using (XmlTextReader rd = new XmlTextReader(new StreamReader(filename)))
			{
				rd.XmlResolver = null;
				XmlSerializer ser = new XmlSerializer(typeof(DataSet));
				return ser.Deserialize(rd) as DataSet;
			}
		}
		/// <summary>
		/// deserialize as datatable
		/// </summary>
		public static DataTable deserializeAsDataTable(string filename)
		{
			if (string.IsNullOrEmpty(filename))
				throw new ArgumentNullException("filename");

			if (!File.Exists(filename))
				throw new ArgumentNullException("filename", new FileNotFoundException());

			using (XmlTextReader rd = new XmlTextReader(new StreamReader(filename)))
			{
				rd.XmlResolver = null;
				XmlSerializer ser = new XmlSerializer(typeof(DataTable));
				return ser.Deserialize(rd) as DataTable;
			}
		}
		/// <summary>
		/// serialize as memorystream
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static MemoryStream serialize(DataTable dt)
		{
			if (dt == null)
				throw new ArgumentNullException("dt");

			MemoryStream ms = new MemoryStream();
			XmlTextWriter wr = new XmlTextWriter(ms, Encoding.UTF8);
			XmlSerializer ser = new XmlSerializer(typeof(DataTable));
			ser.Serialize(wr, dt);
			// The stream is returned positioned at its end; callers must reset Position before
			// reading. The writer is not flushed or closed here.
			return ms;

		}
		/// <summary>
		/// serialize as memorystream
		/// </summary>
		/// <param name="ds"></param>
		/// <returns></returns>
		public static MemoryStream serialize(DataSet ds)
		{
			if (ds == null)
				throw new ArgumentNullException("ds");

			MemoryStream ms = new MemoryStream();
			XmlTextWriter wr = new XmlTextWriter(ms, Encoding.UTF8);
			XmlSerializer ser = new XmlSerializer(typeof(DataSet));
			ser.Serialize(wr, ds);
			return ms;
		}
	}
}
