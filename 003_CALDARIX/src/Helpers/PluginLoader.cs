namespace CALDARIX.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using CALDARIX.Interfaces;
    using CALDARIX.Models;

    /// <summary>
    /// Raised before a created plug-in is handed out; setting Cancel leaves it out.
    /// </summary>
    public delegate void PluginLoadingEventHandler(PluginLoader sender, PluginLoadingEventArgs e);

    /// <summary>
    /// Findet und erzeugt die Klassen, die eine Plug-in-Schnittstelle implementieren: in den
    /// Assemblies des Programms (alle geladenen außerhalb des GAC) und in den Assemblies (*.dll) des
    /// Plug-in-Ordners, die beim ersten Suchen geladen werden.
    /// </summary>
    public sealed class PluginLoader
    {
        const string DEFAULT_PLUGIN_FOLDER = "Plugins";

        static PluginLoader _instance;
        static readonly object _instanceLock = new object();

        readonly string _pluginDirectory;
        readonly Version _coreVersion;
        bool _pluginDirectoryLoaded;

        /// <summary>
        /// Vor der Übergabe jedes erzeugten IPlugin; Cancel = true lässt es weg (z.B. ohne Lizenz).
        /// </summary>
        public event PluginLoadingEventHandler pluginLoading;

        /// <param name="pluginDirectory">der Plug-in-Ordner</param>
        /// <param name="coreVersion">Plug-ins mit höherer minimumCoreVersion werden nicht erzeugt; null prüft nicht</param>
        public PluginLoader(string pluginDirectory, Version coreVersion)
        {
            _pluginDirectory = pluginDirectory;
            _coreVersion = coreVersion;
        }

        /// <summary>
        /// Legt den globalen PluginLoader an; ein schon angelegter bleibt.
        /// </summary>
        public static PluginLoader createInstance(string pluginDirectory, Version coreVersion)
        {
            lock (_instanceLock)
            {
                if (_instance == null)
                {
                    _instance = new PluginLoader(pluginDirectory, coreVersion);
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gibt den globalen PluginLoader zurück; ohne createInstance mit dem Ordner Plugins neben
        /// dem Programm.
        /// </summary>
        public static PluginLoader instance()
        {
            return createInstance(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEFAULT_PLUGIN_FOLDER), null);
        }

        /// <summary>
        /// Alle Klassen (nicht abstrakt), die die Schnittstelle implementieren.
        /// </summary>
        public List<Type> getPlugins(Type pluginInterface)
        {
            List<Type> result = new List<Type>();
            foreach (Assembly assembly in getAssemblies())
            {
                foreach (Type type in getTypes(assembly))
                {
                    if (type != null && type.IsClass && !type.IsAbstract && pluginInterface.IsAssignableFrom(type))
                    {
                        result.Add(type);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Erzeugt je eine Instanz aller Klassen, die die Schnittstelle und IPlugin implementieren.
        /// </summary>
        public List<IPlugin> getInitializedClasses(Type pluginInterface)
        {
            List<IPlugin> result = new List<IPlugin>();
            foreach (Type type in getPlugins(pluginInterface))
            {
                if (typeof(IPlugin).IsAssignableFrom(type))
                {
                    IPlugin plugin = initialize(type) as IPlugin;
                    if (plugin != null)
                    {
                        result.Add(plugin);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Erzeugt eine Instanz der Klasse (öffentlicher Konstruktor ohne Parameter).
        /// </summary>
        /// <returns>null, wenn sie nicht erzeugt werden kann, eine höhere Core-Version braucht oder
        /// pluginLoading sie abweist</returns>
        public object initialize(Type pluginType)
        {
            object created;
            try
            {
                created = Activator.CreateInstance(pluginType);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex, pluginType.FullName);
                return null;
            }

            IPlugin plugin = created as IPlugin;
            if (plugin != null)
            {
                if (_coreVersion != null && plugin.minimumCoreVersion != null && plugin.minimumCoreVersion > _coreVersion)
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "{0} needs core {1}", pluginType.FullName, plugin.minimumCoreVersion);
                    return null;
                }
                PluginLoadingEventArgs e = new PluginLoadingEventArgs(plugin);
                if (pluginLoading != null)
                {
                    pluginLoading(this, e);
                }
                if (e.Cancel)
                {
                    return null;
                }
            }
            return created;
        }

        List<Assembly> getAssemblies()
        {
            loadPluginDirectory();
            List<Assembly> result = new List<Assembly>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.IsDynamic && !assembly.GlobalAssemblyCache)
                {
                    result.Add(assembly);
                }
            }
            return result;
        }

        void loadPluginDirectory()
        {
            lock (_instanceLock)
            {
                if (_pluginDirectoryLoaded)
                {
                    return;
                }
                _pluginDirectoryLoaded = true;
            }
            if (string.IsNullOrEmpty(_pluginDirectory) || !Directory.Exists(_pluginDirectory))
            {
                return;
            }
            List<string> loaded = new List<string>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                loaded.Add(assembly.FullName);
            }
            foreach (string file in Directory.GetFiles(_pluginDirectory, "*.dll"))
            {
                try
                {
                    // An assembly that is already loaded (e.g. from the program folder) is used as
                    // it is, so its types exist only once.
                    if (!loaded.Contains(AssemblyName.GetAssemblyName(file).FullName))
                    {
                        Assembly.LoadFrom(file);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex, file);
                }
            }
        }

        static Type[] getTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // The types that could be loaded are still searched; the others are null.
                return ex.Types;
            }
        }
    }
}
