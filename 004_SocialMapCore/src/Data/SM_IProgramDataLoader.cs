/*
 * Gathers the data-load plugins and runs them in priority order to fill a shared DataSet. The
 * constructor asks the PluginLoader for its initialized IProgramDataLoad classes, keeps those that
 * implement the interface and sorts them by ascending sm_priotity. Callers set sm_data,
 * sm_elementData, the guids, sm_fullLoading and sm_connector, then call sm_start, which hands
 * these values to each plugin just before it loads. Each loadable plugin is announced through
 * sm_loadNext and then loaded, and the first failure stops the run.
 */
using System;
using System.Collections.Generic;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces;
using System.Data;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Functions;

namespace SocialMap.Core.Data
{
    /// <summary>
    /// Modell für die System DatenLadeProzess
    /// </summary>
    public class SM_IProgramDataLoader : ICoreData
    {

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_IProgramDataLoader()
            : base()
        {
            // Filling the list here means sm_loadingPlugins is already set before any call to
            // sm_start.
            sm_loadStartupPlugin();
        }

        /// <summary>
        /// Wird ausgelöst bevor ein PlugIn geladen wird
        /// </summary>
        public event EventHandler sm_loadNext;

        /// <summary>
        /// Wird ausgelöst bevor ein PlugIn geladen wird
        /// </summary>
        /// <param name="component">Das initalisierte PlugIn</param>
        protected void sm_onInitLoader(IProgramDataLoad component)
        {
            // Nothing is raised when there are no subscribers or the plugin is null, and the
            // plugin itself is passed as the sender.
            if (sm_loadNext != null && component != null)
            {
                sm_loadNext(component, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Die Liste der PlugIns welche in diesem Prozess geladne werden sollen
        /// </summary>
        public List<IProgramDataLoad> sm_loadingPlugins { get; private set; }

        /// <summary>
        /// Startet den Analysevorgang
        /// </summary>
        public void sm_start()
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            for (int i = 0; i < sm_loadingPlugins.Count; i++)
            {
                try
                {
                    DebugLogbook.write(LogbookActions.MethodContent , LogbookStates.Information , "InitKernelLoadPlugin = {0}" , sm_loadingPlugins[i].name);
                    // The shared properties are read at this moment, so values reassigned on the
                    // loader after a plugin has been passed are not handed to that plugin.
                    sm_loadingPlugins[i].sm_data = this.sm_data;
                    sm_loadingPlugins[i].sm_elementData = this.sm_elementData;
                    sm_loadingPlugins[i].sm_aspectGuid = this.sm_aspectGuid;
                    sm_loadingPlugins[i].sm_fullLoading = this.sm_fullLoading;
                    sm_loadingPlugins[i].sm_userGuid = this.sm_userGuid;
                    sm_loadingPlugins[i].sm_connector = this.sm_connector;
                    sm_loadingPlugins[i].sm_fullLoading = this.sm_fullLoading;

                    // A plugin that is not loadable still receives the shared values but gets
                    // neither the event nor an sm_load call.
                    if (sm_loadingPlugins[i].sm_isLoadable)
                    {
                        sm_onInitLoader(sm_loadingPlugins[i]);
                        sm_loadingPlugins[i].sm_load();
                    }
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex, sm_loadingPlugins[i].name);
                    // Wrapping the error with the plugin name and rethrowing ends the loop, so
                    // plugins later in the list are not loaded.
                    throw new Exception("can't init " + sm_loadingPlugins[i].name + " at the startup process", ex);
                }
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
            return;
        }

        /// <summary>
        /// Liefert alle starteruplugins und setzt eine proritiy aufgrund des Namens
        /// </summary>
        private void sm_loadStartupPlugin()
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            List<IPlugin> plugins = PluginLoader.instance().getInitializedClasses(typeof(IProgramDataLoad));
            sm_loadingPlugins = new List<IProgramDataLoad>(plugins.Count);

            for (int i = 0; i < plugins.Count; i++)
            {
                if (plugins[i] is IProgramDataLoad)
                {
                    sm_loadingPlugins.Add(plugins[i] as IProgramDataLoad);
                }
            }
            plugins = null;
            sm_loadingPlugins.Sort(delegate(IProgramDataLoad x, IProgramDataLoad y)
            {
                // Lower numbers load first, so a plugin with priority 50 would run before
                // SM_LoadSocialMap at 100. List.Sort is not stable, so plugins with equal
                // priorities have no fixed order.
                return x.sm_priotity.CompareTo(y.sm_priotity);
            }
            );
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        public SM_Window sm_window { get; set; }

        public SM_Data sm_data { get; set; }

        public bool sm_fullLoading {get; set; }

        public DataSet sm_elementData { get; set; }

        public void  sm_setElementData(ref DataSet dset)
        {
            // Only the reference is stored here, and plugins receive this DataSet at the next
            // sm_start.
            sm_elementData = dset;
 	    }

        public string sm_userGuid { get; set; }

        public string sm_aspectGuid { get; set; }

        public IDataConnector sm_connector { get; set; }
    }
}
