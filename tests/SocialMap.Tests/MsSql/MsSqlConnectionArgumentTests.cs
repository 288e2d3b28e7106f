/*
 * Checks SM_MsSqlConfig and SM_MsSQLConnectionFileArgument together. The control writes its
 * settings into the ConnectionFileArgument it is given, and SM_MsSQLConnectionFileArgument wraps
 * an argument to read and set the two flags. The second test gives one control two stations in
 * turn and checks that nothing from the first station carries over into the second.
 */
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using SocialMap.Connector.MsSql.Controller;
using SocialMap.Connector.MsSql.Controls.Maincontrols;
using SocialMap.Tests.Perspective.Jobs;
using Xunit;

namespace SocialMap.Tests.MsSql
{
    /// <summary>
    /// The SQL Server settings of a station as the configuration control edits them: Windows
    /// authentication and encryption are kept in the station's additional properties and read back
    /// from the station file's text; without them both are off.
    /// </summary>
    public class MsSqlConnectionArgumentTests
    {
        [Fact]
        public void WindowsAuthenticationAndEncryptionRoundTripThroughTheStation()
        {
            ConnectionFileArgument station = new ConnectionFileArgument();
            station.serverAddress = "localhost";
            station.dataBaseName = "socialmap";
            station.userId = "sa";
            station.password = "geheim";
            Assert.False(new SM_MsSQLConnectionFileArgument(station).useWindowsAuthentification);
            Assert.False(new SM_MsSQLConnectionFileArgument(station).useEncrypted);

            using (SM_MsSqlConfig config = new SM_MsSqlConfig())
            {
                // Assigning the station fills the control's fields from it, as the user name box
                // shows.
                config.sm_connectionArgument = station;
                TextBoxCALDARIX user = PerspectiveSession.Field<TextBoxCALDARIX>(config, "_textBoxUserName");
                Assert.Equal("sa", user.Text);
                // The asserts below need the control to react to Checked set in code in the same
                // way as to a click.
                PerspectiveSession.Field<CheckBoxCALDARIX>(config, "_checkBoxWindowsAuth").Checked = true;
                PerspectiveSession.Field<CheckBoxCALDARIX>(config, "_checkBoxSSL").Checked = true;
                // the Windows login replaces the SQL login
                Assert.False(user.Enabled);
                // The password is cleared in the station object itself, not just in the control.
                Assert.Equal("", station.password);
            }

            ConnectionFileArgument reread = new ConnectionFileArgument();
            // The additional properties go through their text form into a new argument, as when
            // the station file is read back, so both flags must survive that round trip.
            reread.createAdditionalPropertyFrom(station.getAdditionalPropertiesAsString());
            SM_MsSQLConnectionFileArgument mssql = new SM_MsSQLConnectionFileArgument(reread);
            Assert.True(mssql.useWindowsAuthentification);
            Assert.True(mssql.useEncrypted);
        }

        [Fact]
        public void AStationWithSqlLoginShownAfterAStationWithWindowsLoginKeepsItsUserAndPassword()
        {
            ConnectionFileArgument windows = new ConnectionFileArgument();
            windows.serverAddress = "localhost";
            windows.dataBaseName = "socialmap";
            // Only the first station uses Windows login; the second keeps an SQL user and
            // password.
            new SM_MsSQLConnectionFileArgument(windows).useWindowsAuthentification = true;
            ConnectionFileArgument station = new ConnectionFileArgument();
            station.serverAddress = "server2";
            station.dataBaseName = "socialmap";
            station.userId = "sa";
            station.password = "geheim";

            // the data sources dialog gives the connector's one control each station it edits
            using (SM_MsSqlConfig config = new SM_MsSqlConfig())
            {
                config.sm_connectionArgument = windows;
                // Switching away from a Windows-login station must re-enable the user box and must
                // leave the new station's user and password as they were.
                config.sm_connectionArgument = station;
                TextBoxCALDARIX user = PerspectiveSession.Field<TextBoxCALDARIX>(config, "_textBoxUserName");
                Assert.True(user.Enabled);
                Assert.Equal("sa", user.Text);
                Assert.Equal("sa", station.userId);
                Assert.Equal("geheim", station.password);
            }
        }
    }
}
