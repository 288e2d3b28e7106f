/*
 * Keeps a list of connection entries in memory alongside a DataSet whose one table "SQL" is stored
 * as XML encrypted with AES256Crypter. The constructor builds the table schema, decrypts the file
 * into it, fills empty fields, and copies each row into a ConnectionFileArgument. add and remove
 * change both the list and the table, while update and setDate change only the table. Nothing
 * reaches disk until writeToFile is called. A static instance made by createInstance is shared
 * through getInstance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
namespace CALDARIX.Helpers
{
	public sealed class ConnectionFileHandler : IDisposable
	{
		private readonly string _ConnectionFile=string.Empty;
		private string _fileKey;
		private DataSet _Daten;
		private List<ConnectionFileArgument> _connectionArgs;
		/// <summary>
		/// Set by the first createInstance call; later calls return it and ignore their arguments,
		/// and getInstance returns null until then.
		/// </summary>
		private static ConnectionFileHandler _Instance;
		private string _ApplicationName;
		private string _ApplicationVersion;
		/// <summary>
		/// The key is handed to AES256Crypter both for reading and for writing the file; loading
		/// runs here, so the list is filled when the constructor returns.
		/// </summary>
		public ConnectionFileHandler(string filepath,string key)
		{
			_connectionArgs=new List<ConnectionFileArgument>();
			_fileKey=key;
			_ConnectionFile=filepath;
			loadConnectionFile();
		}
		public List<ConnectionFileArgument> connectionArgs
		{
			get{return _connectionArgs;}
		}
		/// <summary>
		/// Erstellt eine Globale Instance für den Connection-String File Manager
		/// </summary>
		/// <param name="fileLocation"></param>
		/// <param name="filePassword"></param>
		/// <returns></returns>
		public static ConnectionFileHandler createInstance(string fileLocation,string filePassword)
		{
			if(_Instance == null){
				_Instance=new ConnectionFileHandler(fileLocation,filePassword);
			}
			return _Instance;
		}
		/// <summary>
		/// Gibt die Instance vom ConnecitonFile -Manager zurück
		/// </summary>
		/// <returns></returns>
		public static ConnectionFileHandler getInstance()
		{
			return _Instance;
		}
		
		public ConnectionFileArgument get(string key, bool searchInConnectorNameToo = false, bool SearchInTextTo = false)
		{
			bool isMatch=false;
			// List.Find returns the first match in list order, or null. Each entry is compared
			// case-insensitively on key, then on serverType and name only when those flags are set
			// and nothing matched yet, so get("abc") finds an entry keyed "ABC".
			ConnectionFileArgument result = connectionArgs.Find(delegate(ConnectionFileArgument match)
			                                                    {
			                                                    	isMatch = StringFunctions.isEqual(match.key, key);
			                                                    	if(searchInConnectorNameToo && !isMatch){
			                                                    		isMatch = StringFunctions.isEqual(match.serverType, key);
			                                                    	}
			                                                    	if(SearchInTextTo && !isMatch){
			                                                    		isMatch = StringFunctions.isEqual(match.name, key);
			                                                    	}
			                                                    	return isMatch;
			                                                  });
			return result;
		}	
		/// <summary>
		/// Gibt das zuletzt benutzte Sqlkontokto zurück
		/// </summary>
		/// <returns></returns>
		public ConnectionFileArgument getLastUsed()
		{
			ConnectionFileArgument result = null;
			if(connectionArgs != null){
				foreach (ConnectionFileArgument connectionArg in connectionArgs) {
					if(result == null){
						result=connectionArg;
					} else {
						// The strict comparison keeps the earlier entry on ties; entries loaded
						// without a date hold DateTime.MinValue, so any dated entry beats them. An
						// empty list gives null.
						if(result.lastConnected < connectionArg.lastConnected)
							result = connectionArg;
					}
				}
			}
			return result;
		}
		public string ApplicationName
		{
			get{
				// Falls back to Application.ProductName whenever the stored value is null or
				// empty, so assigning an empty string restores the default.
				if(string.IsNullOrEmpty(_ApplicationName))
				{
					_ApplicationName=Application.ProductName;
				}
				return _ApplicationName;
			}
			set{_ApplicationName=value;}
		}

		public string ApplicationVersion
		{
			get{
				if(string.IsNullOrEmpty(_ApplicationVersion))
				{
					_ApplicationVersion=Application.ProductVersion;
				}
				return _ApplicationVersion;
			}
			set{_ApplicationVersion=value;}
		}

		/// <summary>
		/// Fügt einen Eintrag hinzu, normalerweise wird ein Upate gefahren, und die einträge passen gegeben falls auf anderen Stationen
		/// </summary>
		/// <param name="args"></param>
		public bool update(ConnectionFileArgument args)
		{
			try {
				if(_Daten != null)
				{
					// Rows.Find works because readConnectionFile makes "key" the primary key.
					DataRow Row=_Daten.Tables["SQL"].Rows.Find(args.key);
					//ist die Zeile nicht vorhanden wird sie Neu angelegt.
					if(Row==null )
					{
						// A new row gets its key and its "added" time once; later updates leave
						// "added" unchanged.
						Row=_Daten.Tables["SQL"].NewRow();
						Row["key"]=args.key;
						Row["added"]=DateTime.Now;
						_Daten.Tables["SQL"].Rows.Add(Row);
					}
					Row.BeginEdit();
					Row["user"]=args.userId;
					Row["pass"]=args.password;
					Row["ip"]=args.serverAddress;
					Row["servertyp"]=args.serverType;
					Row["database"]=args.dataBaseName;
					Row["programname"]=ApplicationName;
					Row["programversion"]=ApplicationVersion;
					Row["description"]=args.description;
					Row["addional"]=args.getAdditionalPropertiesAsString();
					Row["name"]=args.name;
					Row["lastconnect"]=args.lastConnected;
					Row.EndEdit();
					// Accepting the row marks it unchanged, but the change is still only in memory
					// until writeToFile.
					Row.AcceptChanges();
					Row=null;
				}
				return true;
			}
			catch (Exception e) {
				DebugLogbook.write(e);
			}
			return false;
		}
		public void setDate(ConnectionFileArgument args)
		{
			if(args != null){
				args.lastConnected=DateTime.Now;
				update(args);
			}
		}
		public void add(ConnectionFileArgument args)
		{
			// An entry without a key gets a new GUID; an entry whose key is already present,
			// compared case-insensitively through get, is skipped silently and its stored row is
			// not touched.
			if(string.IsNullOrEmpty(args.key)){
				args.key=Guid.NewGuid().ToString();	
			} else {
				if(get(args.key) != null)
					return;
			}
			connectionArgs.Add(args);
			update(args);
		}

		// in cryptete Datei wegschreiben
		public bool writeToFile()
		{
			if(_Daten != null)
			{
				// AcceptChanges commits pending edits and drops rows that remove() marked as
				// deleted before the DataSet is handed to encrypt.
				_Daten.AcceptChanges();
				using(AES256Crypter aes = new AES256Crypter(_ConnectionFile, _fileKey)){
					return aes.encrypt(_Daten, true);
				}
			} else {
				return false;
			}
		}
		// File laden und in die Variable _Daten übertragen
		private void loadConnectionFile()
		{
			readConnectionFile();
			if(_Daten != null)
			{
				try {
					// Rows are copied only if the table exists; ip, database, user and pass are
					// trimmed, and a null lastconnect becomes DateTime.MinValue.
					if(_Daten.Tables.Contains("SQL")){
						ConnectionFileArgument arg;
						foreach(DataRow row in _Daten.Tables["SQL"].Rows)
						{
							arg = new ConnectionFileArgument();
							arg.serverAddress=row["ip"].ToString().Trim();
							arg.dataBaseName=row["database"].ToString().Trim();
							arg.serverType = row["servertyp"].ToString();
							arg.userId = row["user"].ToString().Trim();
							arg.name = row["name"].ToString();
							arg.createAdditionalPropertyFrom(row["addional"].ToString());
							arg.password=row["pass"].ToString().Trim();
							arg.key=row["key"].ToString();
							arg.description=row["description"].ToString();
							if(!row.IsNull("lastconnect"))
							{
								arg.lastConnected=(DateTime)row["lastconnect"];
							} else{
								arg.lastConnected=DateTime.MinValue;
							}
							this.connectionArgs.Add(arg);
						}
						arg = null;
					}
				} catch (Exception e) {
					// An exception stops the copy at the failing row; entries added before it stay
					// in the list.
					DebugLogbook.write(e);
				}
			}
		}
		
		// hier wird aus der Datei geladen und in die Variable DataSet wiedergegeben.
		private DataSet readConnectionFile()
		{
			// prüfen ob schon geladen
			if(_Daten == null)
			{
				//Create new DataSet
				_Daten = new DataSet("Connection");
				//Create DataTable
				DataTable tbl = _Daten.Tables.Add("SQL");
				// The schema is built before ReadXml, so the file's values load into typed
				// columns, with lastconnect and added as DateTime and key as the primary key that
				// update and remove search by.
				tbl.Columns.Add("servertyp",typeof(string));
				tbl.Columns.Add("user",typeof(string));
				tbl.Columns.Add("ip",typeof(string));
				tbl.Columns.Add("pass",typeof(string));
				tbl.Columns.Add("database",typeof(string));
				tbl.Columns.Add("programname",typeof(string));
				tbl.Columns.Add("programversion",typeof(string));
				tbl.Columns.Add("key",typeof(string));
				tbl.Columns.Add("description",typeof(string));
				tbl.Columns.Add("name",typeof(string));
				tbl.Columns.Add("addional",typeof(string));
				tbl.Columns.Add("lastconnect",typeof(DateTime));
				tbl.Columns.Add("added",typeof(DateTime));
				tbl.PrimaryKey=new DataColumn[]{tbl.Columns["key"]};
				//datei und Verschlüsselung laden
				if(System.IO.File.Exists(_ConnectionFile))
				{
					// A missing file, a null stream from decrypt or a read error leaves the empty
					// table in place, so the handler starts with no entries.
					try {
						using(AES256Crypter aes=new AES256Crypter(_ConnectionFile, _fileKey)){
							using(System.IO.Stream stream = aes.decrypt())
							{
								if(stream != null)
								{
									_Daten.ReadXml(stream);
									// updateStructur runs before loadConnectionFile copies the
									// rows, so the list already sees the filled values.
									updateStructur();
								}
							}
						}
					} catch (Exception e) {
						DebugLogbook.write(e);
					}
				}
			}
			return _Daten;
		}
		//Values anpassen wenn zunstämmbbaar
		private void updateStructur()
		{
			bool updateFile=false;
			// Empty keys get a GUID, an empty program name and version get the running
			// application's values, and an empty name is copied from description; the file is
			// rewritten only if a row changed.
			for (int i = 0; i < _Daten.Tables["SQL"].Rows.Count; ++i) {
				//GUID vergeben, wenn leer
				if(_Daten.Tables["SQL"].Rows[i]["key"].ToString()==string.Empty)
				{
					_Daten.Tables["SQL"].Rows[i]["key"]=Guid.NewGuid().ToString();
					updateFile=true;
				}
				// wenn Programmversion leer
				if(_Daten.Tables["SQL"].Rows[i]["programversion"].ToString()==string.Empty)
				{
					_Daten.Tables["SQL"].Rows[i]["programversion"]=Application.ProductVersion;
					updateFile=true;
				}
				// wenn Programmname leer
				if(_Daten.Tables["SQL"].Rows[i]["programname"]==null || _Daten.Tables["SQL"].Rows[i]["programname"]==DBNull.Value || _Daten.Tables["SQL"].Rows[i]["programname"].ToString()==string.Empty)
				{
					_Daten.Tables["SQL"].Rows[i]["programname"]=Application.ProductName;
					updateFile=true;
				}
				if(_Daten.Tables["SQL"].Rows[i]["name"].ToString()==string.Empty)
				{
					_Daten.Tables["SQL"].Rows[i]["name"]=_Daten.Tables["SQL"].Rows[i]["description"];
					updateFile=true;
				}
			}
			if(updateFile)
			{
				//wenn etwas vergeben wurde muss es noch in die datei geschreibenw erden
				writeToFile();
			}
		}
		/// <summary>
		/// Entfernt den angegebenen Eintrag mit dem KEY
		/// </summary>
		/// <param name="args"></param>
		public void remove(ConnectionFileArgument args)
		{
			// The entry leaves the list at once, but its row is only marked deleted and is gone
			// from the file only after the next writeToFile.
			this.connectionArgs.Remove(args);
			remove(args.key);
		}
		private void remove(string StationsKey)
		{
			if(_Daten != null)
			{
				DataRow Row=_Daten.Tables["SQL"].Rows.Find(StationsKey);
				if(Row!=null )
				{
					Row.Delete();
					Row = null;
				}
			}
		}
		
        public void Dispose()
        {
			// Clears and disposes the DataSet; _Instance keeps referring to this object, so
			// getInstance still returns it afterwards.
			if(_Daten != null){
				_Daten.Clear();
				_Daten.Dispose();
			}
		}
	}
}
