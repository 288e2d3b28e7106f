/*
 * Hooks into the program's data-loading sequence to request two language resource files for the
 * addiction anamnesis substance and behavior objects. The loader calls sm_load, which requests
 * both files only when sm_fullLoading has been set beforehand, and then marks the component as
 * loaded either way. The connector, window, data and DataSet properties are plain slots assigned
 * from outside, and none of them is read here.
 */
using System;
using SocialMap;
using CALDARIX.Helpers;
using System.Windows.Forms;
using CALDARIX.Interfaces;
using System.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Controls.Window;

namespace SocialMap.Core.Data.Load
{
    public class SM_LoadLanguageFile : ICore, IProgramDataLoad, IPlugin, IDisposable
    {
        #region ICore
        public IDataConnector sm_connector { get; set; }
        #endregion
        #region IProgramDataLoad
        /// <summary>
        /// Fixed load priority of 3000 reported to the data-loading sequence; how it ranks against
        /// other loaders depends on the caller.
        /// </summary>
        public ushort sm_priotity { get { return 3000; } }
        public bool sm_isLoadable { get { return true; } }
        public bool sm_fullLoading { get; set; }
        public DataSet sm_elementData { get; set; }
        public string sm_userGuid { get; set; }
        public string sm_aspectGuid { get; set; }
        /// <summary>
        /// Lädt die Sprachdatei
        /// </summary>
        public void sm_load()
        {
            // When sm_fullLoading is false, no file is requested, but sm_isLoaded still becomes
            // true below.
            if (sm_fullLoading)
            {
                Language.LoadFileAsync("SocialMap.AddictionAnamnesis.Controls.Objekts.Addiction.Substance.lang.xml");
                Language.LoadFileAsync("SocialMap.AddictionAnamnesis.Controls.Objekts.Addiction.Behavior.lang.xml");
            }
            sm_isLoaded = true;
        }
        public string sm_translationKey { get { return ""; } }
        /// <summary>
        /// Only sm_load can set this, so it stays false until sm_load has run once.
        /// </summary>
        public bool sm_isLoaded { get; private set; }
        /// <summary>
        /// Gibt die mindestens voraus gesetzte SM Version. Einige Funktionen dieser Plugin benutzen Funktioenn die erst ab einer bestimmten SM Version verfügbar sind.
        /// </summary>
        Version CALDARIX.Interfaces.IPlugin.minimumCoreVersion { get { return new Version(2, 2, 0, 0); } }
        #endregion

        #region IPlugin
        public string name { get { return "addictionlanguagefileinitializer"; } }
        #endregion

        /// <summary>Die Language Instanz</summary>
        public Language sm_language { get { return Language.Instance(); } }
        
        #region ICore interface

        public SM_Window sm_window { get; set; }
        public SM_Data sm_data { get; set; }

        #endregion

        #region ICore interface core override functions

        public override string ToString()
        {
            return name;
        }

        #endregion


        #region destructor core

        ~SM_LoadLanguageFile()
        {
            // Dispose only suppresses finalization, so calling it explicitly or through this
            // finalizer has the same single effect.
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
