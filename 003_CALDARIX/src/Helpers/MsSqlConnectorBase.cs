using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using CALDARIX.Helpers.SQL;

namespace CALDARIX.Helpers {
  /// <summary>
  /// MsSqlConnectorBase
  /// </summary>
  public class MsSqlConnectorBase: IDisposable {
    private SqlCommand _sqlcom;
    private SqlDataAdapter _sqlda;
    private SqlConnection _sqlconnection;
    private readonly MsSqlAuthentificationController _authentificationData;

    public MsSqlConnectorBase() {
      _authentificationData = new MsSqlAuthentificationController();
    }

    /// <summary>
    /// Öffnet eine Verbindung zum Server
    /// </summary>
    /// <returns>bool ob die Verbindung geöffnet ist</returns>
    public bool open() {
      // Each call builds a new connection from the current authentication data; any earlier
      // connection is replaced without being closed.
      _sqlconnection = new SqlConnection(connectionString);
      _sqlconnection.Open();
      return _sqlconnection.State == ConnectionState.Open;
    }

    public SqlConnection sqlConnection {
      set { _sqlconnection = value; }
      get { return _sqlconnection; }
    }

    /// <summary>
    /// Zeigt die aktuellen eingestellten Verbindungs- und Authentifizierungsdaten
    /// </summary>
    public MsSqlAuthentificationController authentificationData {
      get { return _authentificationData; }
    }

    /// <summary>
    /// Ein Destructor, der die Verbindung schließt, falls diese nicht vom Client geschlossen wird.
    /// </summary>
    ~MsSqlConnectorBase() {
      // The finalizer closes only the connection field; if that connection has already been
      // finalized, the call can throw.
      close();
    }

    /// <summary>
    /// Zeigt den aktuellen Status der Datenbank an
    /// </summary>
    public ConnectionState state {
      get {
        return _sqlconnection != null ? _sqlconnection.State : ConnectionState.Closed;
      }
    }

    /// <summary>
    /// Schließt die aktuell vorhandene Verbindung ab
    /// </summary>
    public void close() {
      if (_sqlconnection != null && _sqlconnection.State == ConnectionState.Open)
        _sqlconnection.Close();
    }

    private string connectionString {
      get {
        SqlConnectionStringBuilder connstr = new SqlConnectionStringBuilder();
        connstr.ConnectTimeout = authentificationData.timeOut;
        connstr.UserID = authentificationData.userId;
        connstr.IntegratedSecurity = authentificationData.useSystemAuthentification;
        // With integrated security the password is never put into the string.
        if (!connstr.IntegratedSecurity)
          connstr.Password = authentificationData.password;
        connstr.InitialCatalog = authentificationData.dataBaseName;
        connstr.DataSource = authentificationData.serverAddress;
        connstr.ApplicationName = authentificationData.applicationName;
        connstr.WorkstationID = Environment.MachineName;
        // This is an assignment, not a comparison: Encrypt takes the crypted flag and the block
        // runs when it is true.
        if (connstr.Encrypt = authentificationData.crypted) {
          connstr["Trusted_Connection"] = false;
          connstr["TrustServerCertificate"] = false;
          connstr.PersistSecurityInfo = true;
        }
        return connstr.ConnectionString;
      }
    }
    /// <summary>
    /// Querys the specified query.
    /// </summary>
    /// <param name="sqlselect">The query.</param>
    /// <param name="parameter">The parameter.</param>
    public DataTable select(string sqlselect, params SqlParameter[] parameter) {
      DataTable dt = new DataTable();
      // Uses whatever connection is current; the adapter opens and closes it itself when it is
      // closed, but a null connection fails.
      using (_sqlda = new SqlDataAdapter(sqlselect, _sqlconnection)) {
        if (parameter != null && parameter.Length > 0)
          _sqlda.SelectCommand.Parameters.AddRange(parameter);

        _sqlda.Fill(dt);
      }
      return dt;
    }

    /// <summary>
    /// Queries the specified query.
    /// </summary>
    /// <param name="sqlselect">The query.</param>
    /// <param name="parameter">The parameter.</param>
    public object selectOneValue(string sqlselect, params SqlParameter[] parameter) {
      object result;
      using (_sqlcom = new SqlCommand(sqlselect, _sqlconnection)) {
        if (parameter != null && parameter.Length > 0)
          _sqlcom.Parameters.AddRange(parameter);

        // Returns null for no rows and DBNull.Value for a SQL NULL in the first cell.
        result = _sqlcom.ExecuteScalar();
      }

      return result;
    }

    /// <summary>
    /// Führt den angegebenen SQL-Befehl aus
    /// </summary>
    public int execute(string nonQuery, params SqlParameter[] parameter) {
      int result;
      using (_sqlcom = new SqlCommand(nonQuery, _sqlconnection)) {
        if (parameter != null && parameter.Length > 0)
          _sqlcom.Parameters.AddRange(parameter);

        result = _sqlcom.ExecuteNonQuery();
      }

      return result;
    }

    public bool isOpen {
      get { return _sqlconnection != null && _sqlconnection.State == ConnectionState.Open; }
    }

    /// <summary>
    /// Closes without disposing the connection, so it stays reusable through the sqlConnection
    /// property.
    /// </summary>
    public void Dispose() {
      if (_sqlconnection != null)
        if (isOpen == true)
          close();
    }
  }

}
