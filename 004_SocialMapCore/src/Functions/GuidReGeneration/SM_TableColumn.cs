using SocialMap.Core.Data;

namespace SocialMap.Core.Functions.GuidReGeneration
{
    /// <summary>
    /// Eine Spalte einer Tabelle der Elementdaten, deren Schlüssel erneuert werden.
    /// </summary>
    public class SM_TableColumn
    {
        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_TableColumn()
            : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="table">der Name der Tabelle</param>
        /// <param name="column">der Name der Spalte</param>
        public SM_TableColumn(string table, string column)
        {
            sm_table = table;
            sm_column = column;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="table">die Tabelle</param>
        /// <param name="column">der Name der Spalte</param>
        public SM_TableColumn(SM_DataTables table, string column)
            : this(table.ToString(), column)
        {
        }

        /// <summary>
        /// Der Name der Tabelle
        /// </summary>
        public string sm_table { get; set; }

        /// <summary>
        /// Der Name der Spalte
        /// </summary>
        public string sm_column { get; set; }
    }
}
