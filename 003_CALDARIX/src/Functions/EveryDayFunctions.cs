using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using CALDARIX.Helpers;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Alltägliche Funktionen (GUIDs, Spalten, Controls). Nicht statisch, damit Anwendungen eigene
	/// Funktionssammlungen davon ableiten können.
	/// </summary>
	public class EveryDayFunctions
	{
		protected EveryDayFunctions()
		{ }

		/// <summary>
		/// Ist der Wert (als Text) eine GUID?
		/// </summary>
		public static bool isValidGuid(object value)
		{
			Guid guid;
			return value != null && value != DBNull.Value && Guid.TryParse(value.ToString(), out guid);
		}

		/// <summary>
		/// Ist das Control noch benutzbar (nicht null und nicht freigegeben)?
		/// </summary>
		public static bool isAlive(Control control)
		{
			return control != null && !control.IsDisposed && !control.Disposing;
		}

		/// <summary>
		/// Wandelt den Namen (oder die Zahl) eines Fensterzustands um, ohne Groß-/Kleinschreibung.
		/// </summary>
		/// <returns>false, wenn der Text kein Fensterzustand ist</returns>
		public static bool convertStringToWindowState(string text, out FormWindowState state)
		{
			return Enum.TryParse(text, true, out state) && Enum.IsDefined(typeof(FormWindowState), state);
		}

		/// <summary>
		/// Die Werte einer Spalte der Zeilen als Text
		/// </summary>
		public static string[] DataRowArray2StringArray(DataRow[] rows, string column)
		{
			string[] result = new string[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				result[i] = rows[i][column].ToString();
			}
			return result;
		}

		/// <summary>
		/// Eine leere Tabelle für eine ComboBox: Spalten "value" (ValueMember) und "display" (DisplayMember).
		/// </summary>
		/// <param name="name">Name der Tabelle (auch Namespace der Texte)</param>
		/// <param name="addEmptyRow">true: mit einer leeren ersten Zeile</param>
		public static DataTable getDataTableForComboBox(string name, bool addEmptyRow)
		{
			DataTable table = new DataTable(name);
			table.Columns.Add("value", typeof(string));
			table.Columns.Add("display", typeof(string));
			if (addEmptyRow)
			{
				table.Rows.Add(string.Empty, string.Empty);
			}
			return table;
		}

		public static DataColumn createDataColumn(ref DataTable table, string caption, string name, Type type, int ordinal)
		{
			return createDataColumn(ref table, caption, name, type, ordinal, null, null);
		}

		/// <summary>
		/// Legt eine Spalte an der Position an.
		/// </summary>
		/// <param name="caption">Beschriftung; leer: der Name</param>
		/// <param name="extendedPropertyKeys">Schlüssel der ExtendedProperties, z.B. "visible", "translation"</param>
		/// <param name="extendedPropertyValues">die Werte in derselben Reihenfolge</param>
		public static DataColumn createDataColumn(ref DataTable table, string caption, string name, Type type, int ordinal, object[] extendedPropertyKeys, object[] extendedPropertyValues)
		{
			DataColumn column = table.Columns.Add(name, type);
			if (!string.IsNullOrEmpty(caption))
			{
				column.Caption = caption;
			}
			column.SetOrdinal(ordinal);
			if (extendedPropertyKeys != null)
			{
				for (int i = 0; i < extendedPropertyKeys.Length; i++)
				{
					column.ExtendedProperties[extendedPropertyKeys[i]] = extendedPropertyValues[i];
				}
			}
			return column;
		}

		/// <summary>
		/// Ändert den Typ einer Spalte: die Werte werden ohne Kultur umgewandelt, Name und Position
		/// bleiben. Werte, die sich nicht umwandeln lassen, werden DBNull.
		/// </summary>
		public static void ColumnDuplicate(ref DataTable table, string column, Type newType)
		{
			DataColumn oldColumn = table.Columns[column];
			int ordinal = oldColumn.Ordinal;
			DataColumn newColumn = table.Columns.Add(Guid.NewGuid().ToString(), newType);
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState == DataRowState.Deleted || row.IsNull(oldColumn))
				{
					continue;
				}
				try
				{
					row[newColumn] = Convert.ChangeType(row[oldColumn], newType, CultureInfo.InvariantCulture);
				}
				catch (Exception ex)
				{
					DebugLogbook.write(ex, column);
				}
			}
			table.Columns.Remove(oldColumn);
			newColumn.ColumnName = column;
			newColumn.SetOrdinal(ordinal);
		}
	}

	/// <summary>
	/// isValidGuid als Erweiterung: wert.isValidGuid()
	/// </summary>
	public static class GuidFunctions
	{
		public static bool isValidGuid(this object value)
		{
			return EveryDayFunctions.isValidGuid(value);
		}
	}
}
