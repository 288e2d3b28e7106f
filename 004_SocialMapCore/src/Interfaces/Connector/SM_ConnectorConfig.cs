using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Maincontrols;

namespace SocialMap.Core.Interfaces.Connector
{
    /// <summary>
    /// Basisklasse der Konfigurationsseiten der Connectoren (IDataConnector.sm_configControl): sie
    /// bearbeiten die Station in sm_connectionArgument und melden jede Änderung mit SM_SettingChanged.
    /// </summary>
    public class SM_ConnectorConfig : SM_ControlDraft
    {
        private ConnectionFileArgument _sm_connectionArgument;
        private ToolTip _sm_tooTip;

        /// <summary>
        /// Wird ausgelöst, wenn eine Einstellung der Station geändert wurde.
        /// </summary>
        public event EventHandler SM_SettingChanged;

        /// <summary>
        /// Die bearbeitete Station.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ConnectionFileArgument sm_connectionArgument
        {
            get { return _sm_connectionArgument; }
            set { _sm_connectionArgument = value; }
        }

        /// <summary>
        /// Der ToolTip des Dialogs, in dem die Seite steht.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ToolTip sm_tooTip
        {
            get { return _sm_tooTip; }
            set { _sm_tooTip = value; }
        }

        /// <summary>
        /// Meldet eine geänderte Einstellung.
        /// </summary>
        protected void OnContentChanged()
        {
            if (SM_SettingChanged != null)
            {
                SM_SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Beim Laden werden die Bestandteile der Seite mit der Station geladen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!sm_isDesigneMode)
            {
                sm_loadComponents();
            }
        }
    }
}
