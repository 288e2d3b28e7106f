/*
 * Scans the perspective's assembly for concrete IPlugin classes that have a public parameterless
 * constructor and creates each one the way a loader would. It reads each plug-in's name and
 * minimumCoreVersion. For property window loaders it also requires that no sm_propName repeats.
 * Each instance is disposed in a finally block, even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Interfaces;
using Xunit;

namespace SocialMap.Tests.Perspective.Controls
{
    /// <summary>
    /// The program's plug-in loader creates every IPlugin class of the perspective's assembly on
    /// its own (no window, no perspective) and asks it for its name and core version; the
    /// property window finds its controls among them by sm_propName.
    /// </summary>
    public class PluginClassesTests
    {
        [Fact]
        public void EveryPluginClassOfThePerspectiveCanBeCreatedAndNamedByTheLoader()
        {
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
            List<string> propNames = new List<string>();
            foreach (Type type in typeof(SM_SocialMapMainPanel).Assembly.GetTypes())
            {
                // GetConstructor with no types finds only a public parameterless constructor, so
                // Activator.CreateInstance below has one to call.
                if (!typeof(IPlugin).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                try
                {
                    // The type's full name is the assert message, so a failure names the plug-in
                    // class.
                    Assert.False(string.IsNullOrEmpty(plugin.name), type.FullName);
                    // Read only to show that the getter works on an instance that has no window.
                    Version version = plugin.minimumCoreVersion;
                    IPropertyWindowLoader loader = plugin as IPropertyWindowLoader;
                    if (loader != null)
                    {
                        // A repeated name would leave the property window two controls with the
                        // same key.
                        Assert.DoesNotContain(loader.sm_propName, propNames);
                        propNames.Add(loader.sm_propName);
                    }
                }
                finally
                {
                    IDisposable disposable = plugin as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            // The three text controls must be among the loaders that were found.
            Assert.Contains("textbox", propNames);
            Assert.Contains("richtextbox", propNames);
            Assert.Contains("checkedtextbox", propNames);
        }
    }
}
