using System.Collections.Generic;
using System.Data;
using System.IO;
using SocialMap.Connector.MsSql;
using SocialMap.Connector.MsSql.Controller;
using SocialMap.Core.Interfaces.Connector;
using Xunit;

namespace SocialMap.Tests.MsSql
{
    /// <summary>
    /// What the SQL Server connector does without a server: the statements it builds for writing the
    /// changed users of the user administration (WriteUser, as SM_UserData.sm_setUserDataToDataSource
    /// hands them: the changes of the users table with a password column). One statement per row,
    /// the values only as parameters.
    /// </summary>
    public class MsSqlConnectorTests
    {
        [Fact]
        public void InsertedChangedAndDeletedUsersBecomeOneStatementEachWithTheValuesAsParameters()
        {
            DataSet schema = new DataSet();
            schema.ReadXmlSchema(new StringReader(SocialMap.Core.Properties.Resources.DatenSchemaSocialMap));
            DataTable users = schema.Tables["users"];
            users.Columns.Add("password", typeof(string));
            DataRow changed = users.Rows.Add("u-1", "mmuster", null, null, "Max", "Muster");
            DataRow deleted = users.Rows.Add("u-2", "alt");
            users.AcceptChanges();
            users.Rows.Add("u-3", "neu", null, null, "Erika", "Neu", null, null, null, null, null, false, "0123abcd");
            changed["nachname"] = "Mustermann";
            deleted.Delete();

            List<SM_DataTableConvertData> statements = new SM_MSSQLConnector().sm_getWriteData(SM_WriteCommands.WriteUser, users);

            Assert.Equal(3, statements.Count);
            // a changed user: updated, or inserted when the database lacks it; without a new password the stored one stays
            string update = statements[0].sm_command;
            Assert.StartsWith("UPDATE [users] SET [guid] = @guid, [username] = @username, ", update);
            Assert.Contains("[nachname] = @nachname, ", update);
            Assert.Contains(" WHERE [guid] = @guid\nIF @@ROWCOUNT = 0\nINSERT INTO [users] ([guid], [username], ", update);
            Assert.DoesNotContain("password", update);
            Assert.DoesNotContain("Mustermann", update);
            Assert.Equal("Mustermann", statements[0].sm_getParameter("@nachname").Value);
            Assert.Equal("u-1", statements[0].sm_getParameter("@guid").Value);
            // a deleted user: by the key it had
            Assert.Equal("DELETE FROM [users] WHERE [guid] = @guid", statements[1].sm_command);
            Assert.Equal("u-2", Assert.Single(statements[1].sm_getParameter()).Value);
            // a new user with its password hash
            string insert = statements[2].sm_command;
            Assert.EndsWith("INSERT INTO [users] ([guid], [username], [anrede], [titel], [vorname], [nachname], [firma], [strasse], [plz], [ort], [land], [disabled], [password]) VALUES (@guid, @username, @anrede, @titel, @vorname, @nachname, @firma, @strasse, @plz, @ort, @land, @disabled, @password)", insert);
            Assert.Equal("0123abcd", statements[2].sm_getParameter("@password").Value);
            Assert.Equal(13, statements[2].sm_getParameter().Length);
        }
    }
}
