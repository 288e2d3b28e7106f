/*
 * When a full load runs against the MSSQL connector and the database reports an older version than
 * the program expects, upgrades the database schema. sm_load first checks the flags, then
 * sm_needUpdate, then the user's administrator status, and only then runs sm_updateSqlDataBase.
 * Users who are not administrators get a warning and the database is left unchanged. The upgrade
 * runs numbered SQL scripts from the resources, each in its own transaction. sm_connector,
 * sm_userGuid and sm_fullLoading must be set before sm_load is called.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Connector.MsSql.Properties;
using SocialMap.Core;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.Connector.MsSql.Data.Load
{
   public class SM_LoadUpdateInstaller:IProgramDataLoad
   {
      public SM_LoadUpdateInstaller()
      {
         Language.LoadFile("SocialMap.Connector.MsSql.Connector.lang.xml", false);
      }

     


      public ushort sm_priotity
      { get { return 2; } }

      public bool sm_fullLoading
      { get; set; }

      public DataSet sm_elementData
      { get; set; }

      public string sm_userGuid
      { get; set; }

      public string sm_aspectGuid
      {
         get;
         set;
      }
      public IDataConnector sm_connector
      {
         get;
         set;
      }

      #region members
      /// <summary>
      /// The SM_MSSQLConnector type is required because the update step casts to it to use its
      /// transaction and SQL execution methods.
      /// </summary>
      public bool sm_isLoadable
      { get { return sm_connector is SM_MSSQLConnector; } }
      #endregion

      #region ICore Member
      /// <summary>
      /// sm_isLoaded only becomes true when an update was actually attempted; every early return
      /// leaves it false.
      /// </summary>
      public void sm_load()
      {
         if (!sm_fullLoading)
            return;
         if (!sm_isLoadable)
            return;

         var needup = sm_needUpdate();
         if (!needup)
            return;
         var isAdmin = sm_isSocialMapAdministrator();

         // A user who is not an administrator only gets a logged error and a warning, and the
         // schema stays at its old version.
         if (needup&&!isAdmin)
         {
            DebugLogbook.write(new NotImplementedException("programm is newer than the database, database need an update, please start as socialmap-administrator"));
            MessageBoxFunctions.showMessageBox("connector.mssqlconnector.message.databasecouldntupdate", MessageBoxenTypes.WarningYesNo, SM_Application.Name);
            return;
         }


         if (needup)
         {
            if (isAdmin)
            {
               this.sm_updateSqlDataBase();
            }
         }
         

         sm_isLoaded = true;
      }

      private int sm_versionToInt(Version ver)
      {
         return ver.Major * 1000000 + ver.Minor * 10000 + ver.Build * 100 + ver.Revision;
      }

      private bool sm_needUpdate()
      {
         return sm_connector.sm_dataSourceVersion < SM_Data.SM_DBVersion;
      }
      public bool sm_isSocialMapAdministrator()
      {
         // The read value counts as administrator only when it is a boxed int greater than zero;
         // null, DBNull or any other type means not an administrator.
         var isAdmin = sm_connector.sm_readValue(SM_ReadValueCommands.IsUserAdmin, sm_userGuid);
         return isAdmin != null && isAdmin != DBNull.Value && isAdmin is int && (int)isAdmin > 0;

      }



      private bool sm_updateSqlDataBase()
      {
         try
         {
            var _conn = sm_connector as SM_MSSQLConnector;
            int current = sm_versionToInt(sm_connector.sm_dataSourceVersion);
            int programm = sm_versionToInt(SM_Data.SM_DBVersion);
            #region update for each DDL
            // Tries every integer between the two packed versions. For example, going from 2031005
            // to 2031007 looks up the resources Update2031006 and Update2031007, and numbers with
            // no script are skipped.
            for (int i = current + 1; i <= programm; i++)
            {
               var sql = Resources.ResourceManager.GetString("Update" + i);
               if (!string.IsNullOrEmpty(sql))
               {
                  // Scripts are split into batches on GO followed by CRLF, because each batch is
                  // sent as a separate command. A GO with other line endings is not split.
                  var splittedSql = sql.Split(new string[] { "GO\r\n" }, StringSplitOptions.None);
                  if (splittedSql == null)
                  {
                     DebugLogbook.write(new NullReferenceException("sql ddl update command after split null"));
                     continue;
                  }
                  if (splittedSql.Length == 0)
                  {
                     DebugLogbook.write(new NullReferenceException("sql ddl update command after split is 0"));
                     continue;
                  }
                  #region Transaktion
                  // All batches of one script commit together. Scripts that were already committed
                  // stay applied if a later script fails.
                  try
                  {
                     _conn.sql_startTransaction("sql_update");
                     for (int j = 0; j < splittedSql.Length; j++)
                     {
                        _conn.sql_executeNonQuery(splittedSql[j]);
                     }
                     _conn.sql_commitTransaction();
                  }
                  catch (Exception _ex)
                  {
                     // The rollback undoes only the current script, and the rethrow stops any
                     // remaining scripts from running.
                     _conn.sql_rollbackTransaction();
                     throw _ex;
                  }

                  #endregion
               }
            }
            #endregion
            return true;
         }
         catch (Exception _ex)
         {
            throw _ex;
         }

      }
      #region language handling
      public string sm_translationKey
      {
         get { return "mssql_updater"; }
      }

      public bool sm_isLoaded
      {
         get;
         private set;
      }

      public Language sm_language
      {
         get { return CALDARIX.Helpers.Language.Instance(); }
      }
      #endregion

      #endregion

      #region IPlugin Member

      public Version minimumCoreVersion
      {
         get { return new Version(2, 3, 10, 2233); }
      }

      public string name
      {
         get { return "userinitializer"; }
      }

      public SocialMap.Core.Controls.Window.SM_Window sm_window
      {
         get;
         set;
      }

      public SM_Data sm_data
      {
         get;
         set;
      }

      public override string ToString()
      {
         return this.name;
      }
      ~SM_LoadUpdateInstaller()
      {
         Dispose();
      }

      /// <summary>
      /// Only suppresses finalization; no resources are released here.
      /// </summary>
      public void Dispose()
      {
         GC.SuppressFinalize(this);
      }

      #endregion
      #region ilicenseable
      public bool checkLicense
      {
         get { return true; }
      }

      public string licenseIdentifier
      {
         get { return "connector.mssql2005"; }
      }
      #endregion
   }

}
