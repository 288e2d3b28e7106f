using System;
using CALDARIX.Interfaces;
using SM = SocialMap.Core.Controls.Window;

namespace SocialMap.Core.Interfaces.Import {
    /// <summary>
    /// Import plugin for one file type. Set sm_file and check sm_isValidFile before sm_open, and
    /// call sm_close when the import is done.
    /// </summary>
    public interface IImportConnector : IPlugin {


        /// <summary>
        /// Full path of the file to import.
        /// </summary>
        String sm_file { get; set; }
        /// <summary>
        /// Extensions this importer accepts. Entry 0 is the one used when a file name is built.
        /// </summary>
        String[] sm_extensions { get; }
        Boolean sm_isValidFile{ get; }
        void sm_open();
        void sm_close();
        /// <summary>
        /// Der Name des Datenquellenimportfiletypes z.B. sm_dataValue
        /// Der Name des eigentlichen bzw. Dateinamen des Imports soll durch some.ext +"."+ sm_extensions[0] bestimmt werden
        /// Z.B. wie hier Beispielseingabe: cool.kfz
        /// </summary>
        String sm_importerName { get; }

        /// <summary>
        /// Main window handed in by the core so that imported data can be passed to it.
        /// </summary>
        SM.SM_Window sm_window { get; set; }
    }
}
