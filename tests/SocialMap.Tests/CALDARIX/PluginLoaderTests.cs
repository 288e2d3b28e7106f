/*
 * Tests PluginLoader by compiling small IPlugin assemblies at run time into a fresh temporary
 * folder and pointing a loader at that folder. getInitializedClasses returns created instances
 * that pass the version check and the pluginLoading event. getPlugins still lists a type that
 * getInitializedClasses leaves out. Each test adds a GUID suffix to its plugin names, so plugins
 * compiled by other tests cannot be mistaken for its own.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using Microsoft.CSharp;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class PluginLoaderTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance; the constructor creates it and Dispose removes it.
        /// </summary>
        readonly string _pluginDirectory = Path.Combine(Path.GetTempPath(), "cx-plugins-" + Guid.NewGuid().ToString("N"));

        public PluginLoaderTests()
        {
            Directory.CreateDirectory(_pluginDirectory);
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_pluginDirectory, true);
            }
            catch (UnauthorizedAccessException)
            {
                // A loaded assembly may stay locked on Windows.
            }
        }

        /// <summary>
        /// Compiles a plug-in assembly with one IPlugin class into the plug-in folder.
        /// </summary>
        void compilePlugin(string name, string minimumCoreVersion)
        {
            // The generated class reports its own name and the minimum core version passed in, the
            // two values these tests vary.
            string source = "public class " + name + " : CALDARIX.Interfaces.IPlugin {"
                + " public System.Version minimumCoreVersion { get { return new System.Version(\"" + minimumCoreVersion + "\"); } }"
                + " public string name { get { return \"" + name + "\"; } } }";
            // The only reference is the assembly that defines IPlugin, so the plugin implements
            // the same interface the loader searches for. The output path puts the DLL straight
            // into the plugin folder.
            CompilerParameters parameters = new CompilerParameters(new[] { typeof(IPlugin).Assembly.Location },
                Path.Combine(_pluginDirectory, name + ".dll"));
            using (CSharpCodeProvider compiler = new CSharpCodeProvider())
            {
                CompilerResults results = compiler.CompileAssemblyFromSource(parameters, source);
                // On a compile error the compiler output becomes the assertion message.
                Assert.False(results.Errors.HasErrors, string.Join(Environment.NewLine, results.Output.Cast<string>()));
            }
        }

        static List<string> names(List<IPlugin> plugins)
        {
            return plugins.ConvertAll(p => p.name);
        }

        [Fact]
        public void FindsAndCreatesPluginOfAnAssemblyInThePluginFolder()
        {
            string name = "Plugin" + Guid.NewGuid().ToString("N");
            compilePlugin(name, "2.0.0.0");
            PluginLoader loader = new PluginLoader(_pluginDirectory, new Version(2, 3));

            List<IPlugin> plugins = loader.getInitializedClasses(typeof(IPlugin));

            Assert.Contains(name, names(plugins));
            // getPlugins returns types, so it is matched on the type name, which equals the plugin
            // name here.
            Assert.Contains(loader.getPlugins(typeof(IPlugin)), t => t.Name == name);
        }

        [Fact]
        public void LeavesOutNewerCorePluginsAndCancelledOnes()
        {
            string newer = "Newer" + Guid.NewGuid().ToString("N");
            string refused = "Refused" + Guid.NewGuid().ToString("N");
            compilePlugin(newer, "9.0.0.0");
            compilePlugin(refused, "1.0.0.0");
            PluginLoader loader = new PluginLoader(_pluginDirectory, new Version(2, 3));
            // The handler cancels by plugin name, so only the refused plugin is affected.
            loader.pluginLoading += (sender, e) => e.Cancel = e.pluginName == refused;

            List<string> found = names(loader.getInitializedClasses(typeof(IPlugin)));

            Assert.DoesNotContain(newer, found);
            Assert.DoesNotContain(refused, found);
            // The plugin needing a newer core is still found as a type; only its creation is left
            // out.
            Assert.Contains(loader.getPlugins(typeof(IPlugin)), t => t.Name == newer);
        }
    }
}
