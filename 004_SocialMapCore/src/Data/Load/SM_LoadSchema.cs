/*
 * Loads the DataSet schema, kept as a resource string, into sm_elementData and, when
 * sm_fullLoading is set, prepares extra columns that the schema lacks. sm_load needs
 * sm_elementData to be assigned first. The schema must define the objects_case, lines_case,
 * documents, combobox_elements and users tables, because a missing table makes the lookup return
 * null and the column access throw. sm_isLoaded becomes true only after all these steps complete.
 */
using System;
using System.IO;
using CALDARIX.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Properties;


namespace SocialMap.Core.Data.Load
{
	/// <summary>
	/// Lader des DataSetschemas für das DataSet sm_elementData.
	/// </summary>
	public class SM_LoadSchema : IProgramDataLoad
	{
		#region properties

		public ushort sm_priotity
		{
			get
			{
				return 0;
			}
		}

		public bool sm_isLoadable
		{
			get
			{
				return true;
			}
		}

		public System.Data.DataSet sm_elementData
		{
			get;
			set;
		}

		public string sm_userGuid
		{
			get;
			set;
		}

		public string sm_aspectGuid
		{
			get;
			set;
		}

		public bool sm_fullLoading
		{
			get;
			set;
		}
		#endregion

		public void sm_load()
		{
			// Schema laden
			sm_elementData.ReadXmlSchema(new StringReader(SocialMap.Core.Properties.Resources.DatenSchemaSocialMap));

			if (sm_fullLoading)
			{
				// diese Spalte des DataSets muss versteckt werden, ansonsten schlägt
				// das einlesen fehl
				sm_elementData.Tables[SM_DataTables.objects_case.ToString()].Columns["saving_ignore"].ColumnMapping = System.Data.MappingType.Hidden;
				sm_elementData.Tables[SM_DataTables.lines_case.ToString()].Columns["saving_ignore"].ColumnMapping = System.Data.MappingType.Hidden;

				// diese Spalte des DataSets wird benötigt, wird im Schema aber nicht vorgesehen

				sm_columnAdd(SM_DataTables.objects_case, "creation_order_on_open", typeof(short));

				// The documents table gets a column of UserControl type, so it holds live control
				// instances rather than values read from storage.
				sm_columnAdd(SM_DataTables.documents, "control", typeof(System.Windows.Forms.UserControl));
				sm_columnAdd(SM_DataTables.combobox_elements, "display", typeof(string));
				sm_columnAdd(SM_DataTables.users, "display", typeof(string));
			}

			sm_isLoaded = true;
		}


		/// <summary>
		/// Adds the column only when the schema or an earlier call has not already created it, so a
		/// repeated load does not fail on a duplicate name. The Hidden mapping is set in both
		/// cases, so a column that already existed is hidden as well.
		/// </summary>
		private void sm_columnAdd(SM_DataTables table, string spaltenname, Type datentyp)
		{
			if (!sm_elementData.Tables[table.ToString()].Columns.Contains(spaltenname))
			{
				sm_elementData.Tables[table.ToString()].Columns.Add(spaltenname, datentyp);
			}
			sm_elementData.Tables[table.ToString()].Columns[spaltenname].ColumnMapping = System.Data.MappingType.Hidden;
		}

		#region IProgramloadable-Member
		public string sm_translationKey
		{
			get { return "dataschema"; }
		}

		public SocialMap.Core.Interfaces.Connector.IDataConnector sm_connector
		{
			get;
			set;
		}

		public bool sm_isLoaded
		{
			get;
			private set;
		}
		#endregion

		#region ICore Member
		Version CALDARIX.Interfaces.IPlugin.minimumCoreVersion
		{
			get { return new Version(2, 3, 4, 2100); }
		}

		public string name
		{
			get { return "schemainitializer"; }
		}

		#endregion

		#region SM_Core Member

		public SM_Data sm_data
		{
			get;
			set;
		}

		#endregion
		#region override funktionen
		public override string ToString()
		{
			return name;
		}
		#region IDisposable

		/// <summary>
		/// finalizer
		/// </summary>
		~SM_LoadSchema()
		{
			Dispose();
		}

		/// <summary>
		/// Only drops the reference to the DataSet without disposing it. The finalizer calls this
		/// same method, and SuppressFinalize keeps the finalizer from running after Dispose has
		/// been called directly.
		/// </summary>
		public void Dispose()
		{
			sm_elementData = null;
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion
	}
}
