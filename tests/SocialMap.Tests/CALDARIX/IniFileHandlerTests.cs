/*
 * Exercises IniFileHandler against a temporary file. Values written through one handler are read
 * by a new handler on the same file. Section and key lookups ignore case, quotes around a value
 * are dropped, and a missing section or key gives an empty string.
 */
using System;
using System.IO;
using CALDARIX.Helpers;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class IniFileHandlerTests : IDisposable
    {
        readonly string _file = Path.Combine(Path.GetTempPath(), "cx-" + Guid.NewGuid().ToString("N") + ".ini");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void WritesAndReads()
        {
            IniFileHandler ini = new IniFileHandler(_file);
            ini.write("Startpage", "Hauptmenu", "MainMenu.htm");
            ini.write("Window", "State", "Maximized");

            // A second handler reads what the first wrote, so each write reaches the file.
            Assert.Equal("MainMenu.htm", new IniFileHandler(_file).read("Startpage", "Hauptmenu"));
            Assert.Equal("Maximized", ini.read("Window", "State"));
        }

        [Fact]
        public void UpdatesKeysInTheirSectionIgnoringCase()
        {
            // The file has a comment line, a quoted value with spaces around the equals sign, and
            // a blank line between sections.
            File.WriteAllLines(_file, new[] { "; settings", "[Window]", "State = \"Normal\"", "", "[Startpage]", "Hauptmenu=a.htm" });
            IniFileHandler ini = new IniFileHandler(_file);

            Assert.Equal("Normal", ini.read("window", "STATE"));
            // Lower-case names still find the Window section and its State key.
            ini.write("window", "state", "Maximized");
            ini.write("Window", "Left", "10");

            Assert.Equal("Maximized", ini.read("Window", "State"));
            Assert.Equal("10", ini.read("Window", "Left"));
            Assert.Equal("a.htm", ini.read("Startpage", "Hauptmenu"));
            // A key that exists only in another section does not count.
            Assert.Equal(string.Empty, ini.read("Startpage", "State"));
            Assert.Equal(string.Empty, ini.read("Missing", "State"));
            // Six lines were written and only Left is new, so seven lines show that State was
            // replaced in place rather than appended.
            Assert.Equal(7, File.ReadAllLines(_file).Length);
        }
    }
}
