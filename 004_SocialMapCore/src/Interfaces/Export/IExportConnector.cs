using System;
using System.Collections.Generic;
using CALDARIX.Interfaces;
using SM = SocialMap.Core.Controls.Window;
using SocialMap.Core.Controls.Dialogs;

namespace SocialMap.Core.Interfaces.Export {
    /// <summary>
    /// Export plugin. The core shows sm_wizardPages inside its export wizard, and sm_save then runs
    /// the export itself.
    /// </summary>
    public interface IExportConnector : CALDARIX.Interfaces.IPlugin {
        /// <summary>
        /// Diese Liste besitzt je einen Wizardpage für ein Wizard der dann im Core den 
        /// Export Prozess begleitet.
        /// </summary>
        List<SM_WizardPage> sm_wizardPages { get; }
        /// <summary>
        /// Das Plugin mit welchem Exportiert wird besitzt ein User Interface
        /// Diese wird im Wizard als ein Vorgang hinzugefügt
        /// </summary>
        Boolean sm_showable { get; }
        /// <summary>
        /// Startet den Export
        /// </summary>
        void sm_save();
        /// <summary>
        /// Name and description shown to the user when an exporter is picked.
        /// </summary>
        string sm_exporterName { get; }
        string sm_exporterDescription { get; }
        /// <summary>
        /// Main window handed in by the core, so the exporter can read the open case.
        /// </summary>
        SM.SM_Window sm_window { get; set; }
    }
}
