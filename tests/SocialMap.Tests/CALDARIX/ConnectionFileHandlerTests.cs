/*
 * Round-trips one connection profile through ConnectionFileHandler. The profile is added, marked
 * as last used with setDate, written, and then read back by a second handler given the same key.
 * The test checks that the password does not appear in the file as plain text and that the fields
 * and extra properties survive. It also checks that a handler opened with a different key finds no
 * profiles.
 */
using System;
using System.IO;
using CALDARIX.Helpers;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class ConnectionFileHandlerTests : IDisposable
    {
        /// <summary>
        /// A unique temporary file per test instance keeps runs apart; Dispose deletes it.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "cx-connection-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void KeepsProfilesEncryptedInTheFile()
        {
            ConnectionFileHandler handler = new ConnectionFileHandler(_file, "file key");
            ConnectionFileArgument station = new ConnectionFileArgument();
            station.name = "Beratungsstelle";
            station.serverType = "SM_MsSQLConnector";
            station.serverAddress = "db.local";
            station.userId = "sa";
            station.password = "geheim";
            station.setAddictionalProperty("WindowAuthentification", true);
            // A value holding ; and = checks that such characters come back unchanged from the
            // file.
            station.setAddictionalProperty("aspect", "a;b=c");
            handler.add(station);
            handler.setDate(station);
            Assert.True(handler.writeToFile());

            Assert.DoesNotContain("geheim", File.ReadAllText(_file));
            // getLastUsed on a fresh handler finds this profile because setDate stamped it before
            // writing.
            ConnectionFileArgument read = new ConnectionFileHandler(_file, "file key").getLastUsed();
            Assert.Equal(station.key, read.key);
            Assert.Equal("Beratungsstelle", read.ToString());
            Assert.Equal("geheim", read.password);
            bool windows;
            Assert.True(read.getAddictionalPropertyAsBool("WindowAuthentification", out windows) && windows);
            Assert.Equal("a;b=c", read.addictionalProperties["aspect"]);
            // IsComplette is true once the type, address, user and password are all read back.
            Assert.True(read.IsComplette);

            // With the wrong key no profile is read, rather than garbled ones.
            Assert.Empty(new ConnectionFileHandler(_file, "other key").connectionArgs);
        }
    }
}
