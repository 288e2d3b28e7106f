/*
 * Tests the Language lookup against two XML language files written into a "de" subfolder of a
 * temporary main folder; an empty "en" folder sits beside it. Keys are formed by joining nested
 * namespace names and the entry key with dots, and the text and tooltip can come from attributes
 * or child elements. The tests load the files by name, read texts and tooltips with placeholder
 * and replacement filling, watch the key-not-found event, and check that a file loaded later
 * overrides the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class LanguageTests : IDisposable
    {
        readonly string _mainDirectory = Path.Combine(Path.GetTempPath(), "cx-lang-" + Guid.NewGuid().ToString("N"));
        readonly Language _language;

        public LanguageTests()
        {
            Directory.CreateDirectory(Path.Combine(_mainDirectory, "de"));
            Directory.CreateDirectory(Path.Combine(_mainDirectory, "en"));
            // The keys produced here are dialog.buttons.save, dialog.messages.deleted (an entry
            // key may itself hold a dot) and words.files at the top level.
            File.WriteAllText(Path.Combine(_mainDirectory, "de", "Test.Main.lang.xml"),
@"<?xml version=""1.0"" encoding=""utf-8""?>
<language>
  <namespace name=""dialog"">
    <namespace name=""buttons"">
      <entry key=""save"" text=""Speichern"" tooltip=""Speichert den Fall"" />
    </namespace>
    <entry key=""messages.deleted"">
      <text>{0} gelöscht</text>
      <tooltip>Löschen von $name$</tooltip>
    </entry>
  </namespace>
  <entry key=""words.files"" text=""Dateien"" />
</language>");
            // This file redefines only words.files, so the override test can see one replaced key
            // while the other keys stay.
            File.WriteAllText(Path.Combine(_mainDirectory, "de", "Test.Override.lang.xml"),
@"<language><entry key=""words.files"" text=""Akten"" /></language>");
            // The files are only present under "de", so the loads by bare file name depend on this
            // language folder being selected.
            _language = Language.Instance(_mainDirectory, "de", true);
        }

        public void Dispose()
        {
            Directory.Delete(_mainDirectory, true);
        }

        [Fact]
        public void GivesTextAndToolTipOfLoadedFile()
        {
            Assert.True(_language.sm_loadFile("Test.Main.lang.xml"));

            // The key and namespace overload joins "dialog.buttons" and "save" into
            // dialog.buttons.save.
            Assert.Equal("Speichern", _language.SM_GetText("save", "dialog.buttons"));
            Assert.Equal("Speichert den Fall", _language.SM_GetToolTipText("dialog.buttons.save"));
            Assert.Equal("Dateien", _language.SM_GetText(Language.combineNameSpaceAndKey("words", "files")));
            // The namespace is everything before the last dot; a name with no dot, as on the next
            // line, comes back unchanged.
            Assert.Equal("dialog.buttons", TranslateFunctions.getLanguageNamespace("dialog.buttons.save"));
            Assert.Equal("dialog", TranslateFunctions.getLanguageNamespace("dialog"));
            // The {0} placeholder in the entry's text element is filled with the extra argument.
            Assert.Equal("Fall 3 gelöscht", _language.sm_getText2("dialog.messages.deleted", "Fall 3"));
            Hashtable replacements = new Hashtable();
            replacements.Add("$name$", "Fall 3");
            // The Hashtable key "$name$" is replaced literally in the tooltip text.
            Assert.Equal("Löschen von Fall 3", _language.SM_GetToolTipText("dialog.messages.deleted", replacements));
            // An entry that has text but no tooltip gives an empty string, not its key.
            Assert.Equal(string.Empty, _language.SM_GetToolTipText("words.files"));
        }

        [Fact]
        public void UnknownKeyGivesItsKeyAndRaisesKeyNotFound()
        {
            _language.sm_loadFile("Test.Main.lang.xml");
            List<string> notFound = new List<string>();
            _language.LanguageKeyNotFound += (sender, e) => notFound.Add(e.languageKey);

            // An unknown key falls back to the full joined key as its text.
            Assert.Equal("dialog.buttons.print", _language.SM_GetText("print", "dialog.buttons"));
            Assert.Equal(string.Empty, _language.SM_GetToolTipText("dialog.buttons.print"));
            // The text lookup and the tooltip lookup each raise the event once for the same key.
            Assert.Equal(new[] { "dialog.buttons.print", "dialog.buttons.print" }, notFound.ToArray());
            // Lookups ignore case; the count staying at 2 shows a found key raises no event.
            Assert.Equal("Speichern", _language.SM_GetText("DIALOG.Buttons.Save"));
            Assert.Equal(2, notFound.Count);
            Assert.False(_language.sm_loadFile("Missing.lang.xml"));
        }

        [Fact]
        public void LaterFileOverridesAndLanguagesAreTheFolders()
        {
            _language.sm_loadFile("Test.Main.lang.xml");
            _language.sm_loadFile("Test.Override.lang.xml");

            // The override file, loaded second, wins for words.files, while keys found only in the
            // first file still resolve.
            Assert.Equal("Akten", _language.SM_GetText("words.files"));
            Assert.Equal("Speichern", _language.SM_GetText("dialog.buttons.save"));
            Assert.Equal(2, _language.loadedLanguageFiles.Count);
            // The available languages are the subfolder names of the main folder, in this order,
            // even though "en" holds no files.
            Assert.Equal(new[] { "de", "en" }, Language.getAvailableLanguages(_mainDirectory));
        }
    }
}
