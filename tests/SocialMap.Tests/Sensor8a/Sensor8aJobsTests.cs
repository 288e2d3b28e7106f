/*
 * Drives the Sensor 8a perspective through the running program window and checks the web address
 * its browser panel is sent to. ShowSensor8a sets the program-wide start arguments, clicks the
 * perspective's drop-down entry, resets the arguments and returns the last address.
 * RecordingEngine swaps the browser's private host for a proxy that records navigation targets,
 * and Query splits an address's query into unescaped pairs. The facts cover a plain start and
 * start files passed with /f: that fill the message form, that are of another kind, or that cannot
 * be read and raise an error dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Sensor8aPerspective.Controls.Maincontrols;
using SocialMap.Tests.Perspective.Jobs;
using Xunit;

namespace SocialMap.Tests.Sensor8a
{
    /// <summary>
    /// The perspective "Sensor 8a" as the program joins it: found by the plug-in loader, chosen in
    /// the window's perspective drop-down after the logon; and the PROSOZ 14plus hand-over from
    /// the start file.
    /// </summary>
    public class Sensor8aJobsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the temp path for its start files.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "socialmap-sensor8a-" + Guid.NewGuid());

        public Sensor8aJobsTests()
        {
            Directory.CreateDirectory(_folder);
            // the plug-in's assembly loaded, as the plug-in loader loads it from bin/Plugins
            Assert.NotNull(typeof(SM_Sensor8aPerspectivePanel).Assembly);
        }

        public void Dispose()
        {
            // The delete is recursive, so the start files a fact wrote go with the folder that the
            // constructor created.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Chooses "Sensor 8a" in the window's perspective drop-down, as the user does; the start
        /// arguments are those the program was started with.
        /// </summary>
        static Uri ShowSensor8a(PerspectiveSession session, params string[] startArguments)
        {
            // Collects every address the recording proxy sees. The last entry is the one returned.
            List<string> addresses = new List<string>();
            // The handler is attached before the click, so it sees the Sensor 8a panel at the
            // moment the panel is added to the window. Other controls added there get no proxy.
            session.sm_window.sm_perspectivePutInControl.ControlAdded += (sender, e) =>
            {
                if (e.Control is SM_Sensor8aPerspectivePanel)
                {
                    // The cast to WebBrowser holds for this panel, so its host field can be
                    // replaced.
                    RecordingEngine.Attach((WebBrowser)e.Control, addresses);
                }
            };
            // The executable path comes first, as on a real command line, followed by the fact's
            // start arguments.
            List<string> commandLine = new List<string> { Application.ExecutablePath };
            commandLine.AddRange(startArguments);
            // createInstance replaces the program-wide argument handler, so the perspective shown
            // by the click reads these arguments.
            SM_StartArgumentHandler.createInstance(commandLine.ToArray());
            try
            {
                MenuButtonItemCALDARIX dropDown = session.sm_window.sm_dropDownPerspective;
                Assert.NotNull(dropDown);
                DevComponents.DotNetBar.BaseItem item = null;
                // The loop keeps the last entry whose text is exactly "Sensor 8a", with case
                // included.
                for (int i = 0; i < dropDown.SubItems.Count; i++)
                {
                    if (dropDown.SubItems[i].Text == "Sensor 8a")
                    {
                        item = dropDown.SubItems[i];
                    }
                }
                Assert.NotNull(item);
                // The click is raised on the item, then session.DoEvents is called so the window
                // can act on it before the current perspective is read.
                PerspectiveSession.Invoke(item, "RaiseClick");
                session.DoEvents();
            }
            finally
            {
                // Resetting to the bare executable path in finally keeps one fact's start file
                // from reaching the next, even when the click throws.
                SM_StartArgumentHandler.createInstance(new[] { Application.ExecutablePath });
            }
            IPerspectivePlugin perspective = session.sm_window.sm_currentPerspective;
            Assert.Equal("sensor8a_perspective", perspective.name);
            SM_Sensor8aPerspectivePanel panel = Assert.IsType<SM_Sensor8aPerspectivePanel>(perspective.sm_mainControl);
            Assert.Same(session.sm_window.sm_perspectivePutInControl, panel.Parent);
            // The last recorded address is returned. When nothing was recorded, for example
            // because the host field was not found, the panel's own Url is used.
            return addresses.Count > 0 ? new Uri(addresses[addresses.Count - 1]) : panel.Url;
        }

        /// <summary>
        /// Stands in the test for the browser engine, which Mono lacks (its Mono.NullBrowser goes
        /// nowhere and the browser's Url reads null): records the addresses the browser is sent to.
        /// Under .NET the browser has its engine and its Url is read instead.
        /// </summary>
        sealed class RecordingEngine : RealProxy
        {
            /// <summary>
            /// Shared with ShowSensor8a: every proxy made for one browser, including the Navigation
            /// proxies, adds to the same list.
            /// </summary>
            readonly List<string> _addresses;

            RecordingEngine(Type type, List<string> addresses) : base(type)
            {
                _addresses = addresses;
            }

            public static void Attach(WebBrowser browser, List<string> addresses)
            {
                // webHost is a private instance field of WebBrowserBase, read by reflection. If
                // the runtime has no such field, Attach leaves the browser as it is.
                FieldInfo engine = typeof(WebBrowserBase).GetField("webHost", BindingFlags.Instance | BindingFlags.NonPublic);
                if (engine != null)
                {
                    // The field's own type is handed to RealProxy, so the transparent proxy can be
                    // stored in the field and every call made on it comes to Invoke.
                    engine.SetValue(browser, new RecordingEngine(engine.FieldType, addresses).GetTransparentProxy());
                }
            }

            /// <summary>
            /// Every call on a proxied object arrives here as a message, and the method name
            /// decides the answer.
            /// </summary>
            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object result = null;
                // get_Navigation is the getter of a Navigation property. It returns another proxy
                // of that property's type sharing the same list, so Go calls made on it are
                // recorded too.
                if (call.MethodName == "get_Navigation")
                {
                    result = new RecordingEngine(returnType, _addresses).GetTransparentProxy();
                }
                else if (call.MethodName == "Go" && call.ArgCount == 1 && call.Args[0] is string)
                {
                    // A Go call with one string argument records that string as an address and
                    // returns null.
                    _addresses.Add((string)call.Args[0]);
                }
                else if (returnType.IsValueType && returnType != typeof(void))
                {
                    // Other calls returning a value type get that type's default, for example
                    // false or 0, since a null result cannot be unboxed to a value type. Reference
                    // types and void get null.
                    result = Activator.CreateInstance(returnType);
                }
                // ReturnMessage carries the result back with no out arguments.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>the query of the address, unescaped, by key</summary>
        static Dictionary<string, string> Query(Uri url)
        {
            // Example: "?Username=admin&a%20b=c" gives Username→admin and "a b"→c. Empty pieces
            // from "&&" are dropped by RemoveEmptyEntries.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (string pair in url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splitting at the first '=' only keeps later '=' signs inside the value. A pair
                // without '=' has no second element and throws, and a repeated key makes Add
                // throw.
                string[] keyValue = pair.Split(new[] { '=' }, 2);
                parameters.Add(Uri.UnescapeDataString(keyValue[0]), Uri.UnescapeDataString(keyValue[1]));
            }
            return parameters;
        }

        [Fact]
        public void Sensor8aIsShownLoggedInWithTheLoginName()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                Uri address = ShowSensor8a(session);

                session.AssertNoUnexpectedDialogs();
                Assert.Equal("http://localhost/sensor8a/", address.GetLeftPart(UriPartial.Path));
                // Without a start file the panel opens the root address with the login name as
                // Username.
                Assert.Equal("admin", Query(address)["Username"]);
            }
        }

        [Fact]
        public void AProsozStartFileOpensTheMessageFormWithIndexChildOneParentAndSiblings()
        {
            string file = Path.Combine(_folder, "costart.xml");
            // The list holds a deceased father, the index child with address and birth date, the
            // mother, a second father, and two further children, the last of whom has only a first
            // name.
            File.WriteAllText(file,
                "<SocialMapFallDaten><Personen>" +
                // deceased: left out
                "<SocialMapPerson><Vorname>Karl</Vorname><Nachname>Muster</Nachname><Geschlecht>male</Geschlecht>" +
                "<Geburtsdatum>1950-02-01T00:00:00</Geburtsdatum><Sterbedatum>2020-03-01T00:00:00</Sterbedatum>" +
                "<Rolleninformation><Beteiligtentyp>Vater</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Lena</Vorname><Nachname>Muster</Nachname><ProsozId>P-17</ProsozId>" +
                "<Strasse>Hauptstraße</Strasse><Hausnummer>3a</Hausnummer><PLZ>12345</PLZ><Ort>Musterstadt</Ort><Geschlecht>female</Geschlecht>" +
                "<Geburtsdatum>2015-04-09T00:00:00</Geburtsdatum><Rolleninformation><Beteiligtentyp>child</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Anna</Vorname><Nachname>Muster</Nachname><Geschlecht>female</Geschlecht>" +
                "<Rolleninformation><Beteiligtentyp>Mutter</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                // the parent's place is taken: left out
                "<SocialMapPerson><Vorname>Peter</Vorname><Nachname>Muster</Nachname><Geschlecht>male</Geschlecht>" +
                "<Rolleninformation><Beteiligtentyp>Vater</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Max</Vorname><Nachname>Muster</Nachname><Geschlecht>male</Geschlecht>" +
                "<Geburtsdatum>2012-01-01T00:00:00</Geburtsdatum><Rolleninformation><Beteiligtentyp>weitereKinder</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Tom</Vorname>" +
                "<Rolleninformation><Beteiligtentyp>weitereKinder</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "</Personen></SocialMapFallDaten>");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // "/f:" followed by the path is the start argument that names the start file.
                Uri address = ShowSensor8a(session, "/f:" + file);

                session.AssertNoUnexpectedDialogs();
                Assert.Equal("http://localhost/sensor8a/message", address.GetLeftPart(UriPartial.Path));
                // This gender guid is expected for both the index child and the parent, who are
                // both female in the file.
                string female = "4c55be72-a22b-4eef-afb4-80267e1577a3";
                Dictionary<string, string> expected = new Dictionary<string, string>
                {
                    { "indexchild.first_name", "Lena" }, { "indexchild.last_name", "Muster" }, { "indexchild.fk_genders", female },
                    { "indexchild.prosozid", "P-17" }, { "indexchild.street", "Hauptstraße" }, { "indexchild.house_number", "3a" },
                    { "indexchild.zipcode", "12345" }, { "indexchild.city", "Musterstadt" },
                    { "indexchild.birthdate_year", "2015" }, { "indexchild.birthdate_month", "4" }, { "indexchild.birthdate_day", "9" },
                    { "parent.first_name", "Anna" }, { "parent.last_name", "Muster" }, { "parent.fk_genders", female },
                    { "childs[0].first_name", "Max" }, { "childs[0].last_name", "Muster" }, { "childs[0].fk_genders", "220320fc-f83d-4232-b0a4-7bfb6c485795" },
                    { "childs[0].age", DateTimeFunctions.computeDurationInYears(new DateTime(2012, 1, 1)).ToString() }, { "childs[0].ageunit", "years" },
                    { "childs[1].first_name", "Tom" },
                };
                Dictionary<string, string> actual = Query(address);
                // Both sides are sorted by key before comparing, so an extra or missing key fails
                // the test just as a different value does.
                Assert.Equal(new SortedDictionary<string, string>(expected), new SortedDictionary<string, string>(actual));
            }
        }

        [Fact]
        public void AProsozStartFileWhoseFirstChildAndParentHaveNoFirstNameKeepsTheirLastNames()
        {
            string file = Path.Combine(_folder, "costart.xml");
            File.WriteAllText(file,
                "<SocialMapFallDaten><Personen>" +
                "<SocialMapPerson><Nachname>Muster</Nachname><Rolleninformation><Beteiligtentyp>child</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Lena</Vorname><Nachname>Beispiel</Nachname><Rolleninformation><Beteiligtentyp>child</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Nachname>Muster</Nachname><Rolleninformation><Beteiligtentyp>Mutter</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "<SocialMapPerson><Vorname>Peter</Vorname><Nachname>Beispiel</Nachname><Rolleninformation><Beteiligtentyp>Vater</Beteiligtentyp></Rolleninformation></SocialMapPerson>" +
                "</Personen></SocialMapFallDaten>");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                Uri address = ShowSensor8a(session, "/f:" + file);

                session.AssertNoUnexpectedDialogs();
                Assert.Equal("http://localhost/sensor8a/message", address.GetLeftPart(UriPartial.Path));
                Dictionary<string, string> actual = Query(address);
                Assert.Equal("Muster", actual["indexchild.last_name"]);
                Assert.Equal("Muster", actual["parent.last_name"]);
                // A missing first name leaves its key out of the query instead of sending an empty
                // value.
                Assert.False(actual.ContainsKey("indexchild.first_name"));
                Assert.False(actual.ContainsKey("parent.first_name"));
            }
        }

        [Fact]
        public void AStartFileThatIsNoProsozFileLeavesTheLogin()
        {
            string file = Path.Combine(_folder, "other.xml");
            // The root element is not SocialMapFallDaten, so the file is not read as a person list
            // and the plain login address is shown.
            File.WriteAllText(file, "<case><name>Muster</name></case>");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                Uri address = ShowSensor8a(session, "/f:" + file);

                session.AssertNoUnexpectedDialogs();
                Assert.Equal("http://localhost/sensor8a/", address.GetLeftPart(UriPartial.Path));
                Assert.Equal("admin", Query(address)["Username"]);
            }
        }

        [Fact]
        public void AProsozStartFileThatCannotBeReadIsShownAndLeavesTheLogin()
        {
            string file = Path.Combine(_folder, "costart.xml");
            // "unbekannt" is not a date, so reading this birth date fails.
            File.WriteAllText(file, "<SocialMapFallDaten><Personen><SocialMapPerson><Geburtsdatum>unbekannt</Geburtsdatum></SocialMapPerson></Personen></SocialMapFallDaten>");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // OK is registered in advance as the answer to an SM_DialogException dialog. The
                // later count check shows that exactly one dialog was answered.
                session.Answer<SM_DialogException>(dialog => DialogResult.OK);

                Uri address = ShowSensor8a(session, "/f:" + file);

                session.AssertNoUnexpectedDialogs();
                Assert.Equal(1, session.sm_answeredDialogs.Count);
                Assert.Equal("http://localhost/sensor8a/", address.GetLeftPart(UriPartial.Path));
                Assert.Equal("admin", Query(address)["Username"]);
            }
        }
    }
}
