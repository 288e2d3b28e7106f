/*
 * Edits the OSCI connection settings through four designer-built tabs: intermediary, server
 * certificates, own certificates and other options. sm_loadComponents wraps the base connection
 * argument in an SM_OsciConnectionFileArgument and binds each input control to one of its
 * properties, so edits go to that wrapper object. Every change event wired in the designer ends in
 * OnContentChanged. Picking a file in any certificate box moves the start folder of all seven file
 * boxes to that file's folder. Setting the tooltip pushes it down to every translatable child
 * control.
 */
using System;
using System.Windows.Forms;

namespace SocialMap.Connector.Osci.Controls.Maincontrols
{
    public partial class SM_OsciConnectorConfig : Core.Interfaces.Connector.SM_ConnectorConfig
    {
        /// <summary>
        /// Wrapper built from sm_connectionArgument on each successful sm_loadComponents; all data
        /// bindings point at this instance rather than at the base argument.
        /// </summary>
        SocialMap.Connector.Osci.Controller.SM_OsciConnectionFileArgument _connectionArgument;
        /// <summary>
        /// Backing field for sm_initialDirectory; it holds a directory, not a file path, once set
        /// through the property.
        /// </summary>
        private string _sm_initialDirectory;

        /// <summary>
        /// The language file is registered before InitializeComponent creates the controls that
        /// carry the translation keys and namespaces.
        /// </summary>
        public SM_OsciConnectorConfig()
            : base()
        {
            this.sm_addLanguageFile("SocialMap.Connector.Osci.Controls.Maincontrols.OsciConnectorConfig.lang.xml");
            this.InitializeComponent();
        }

        /// <summary>
        /// Lädt Komponenten anhand der ConnectionArgumente
        /// </summary>
        public override void sm_loadComponents()
        {
            // The base class runs first, and this method reads sm_connectionArgument only after
            // that call.
            base.sm_loadComponents();

            // With no connection argument the whole control is disabled and no bindings or
            // handlers are added, so nothing can be edited.
            if (sm_connectionArgument == null)
            {
                this.Enabled = false;
                return;
            }

            this.Enabled = true;

            // Bindings are added right after this, so they attach to the new wrapper and not to
            // the base argument.
            this._connectionArgument = new SocialMap.Connector.Osci.Controller.SM_OsciConnectionFileArgument(sm_connectionArgument);
            
            //============================
            // SenderOwn
            //============================
            // pubKeyCert (sig)      => Sender
            _fileSelectBoxSenderPublicSignatureFile.DataBindings.Add("Text", this._connectionArgument, "osci_publicSignatureFile");
            // Public certificate boxes accept only the "cer" extension, while the private key
            // boxes below accept "p12".
            this._fileSelectBoxSenderPublicSignatureFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "cer" }));
            // Each file box reports its chosen file here, which moves the shared start folder of
            // all the boxes.
            this._fileSelectBoxSenderPublicSignatureFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);

            // privKey (sig)         => Sender
            _fileSelectBoxSenderPrivateSignatureFile.DataBindings.Add("Text", this._connectionArgument, "osci_privateSignatureFile");
            this._fileSelectBoxSenderPrivateSignatureFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "p12" }));
            this._fileSelectBoxSenderPrivateSignatureFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);
            // The PIN box is limited to 8 characters and masked with '*' by the designer settings.
            _textBoxSenderPrivateSignaturePin.DataBindings.Add("Text", this._connectionArgument, "osci_privateSignaturePin");

            // pubKeyCert (cry)      => Sender
            _fileSelectBoxSenderPublicCypherFile.DataBindings.Add("Text", this._connectionArgument, "osci_publicCipherFile");
            this._fileSelectBoxSenderPublicCypherFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "cer" }));
            this._fileSelectBoxSenderPublicCypherFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);
            // privKey (cry)         => Sender
            _fileSelectBoxSenderPrivateCypherFile.DataBindings.Add("Text", this._connectionArgument, "osci_privateCipherFile");
            this._fileSelectBoxSenderPrivateCypherFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "p12" }));
            this._fileSelectBoxSenderPrivateCypherFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);
            _textBoxSenderPrivateCypherPin.DataBindings.Add("Text", this._connectionArgument, "osci_privateCipherPin");

            //============================
            // Intermediary
            //============================
            _textBoxIntermediarAddress.DataBindings.Add("Text", this._connectionArgument, "osci_intermediaryAddress");
            // This box has the same "cer" filter and the same folder handler as the sender
            // certificate boxes.
            _fileSelectBoxIntermediaryCypherFile.DataBindings.Add("Text", this._connectionArgument, "osci_intermediaryCipherFile");
            this._fileSelectBoxIntermediaryCypherFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "cer" }));
            this._fileSelectBoxIntermediaryCypherFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);

            //============================
            // Server
            //============================
            _fileSelectBoxRecipientCypherFile.DataBindings.Add("Text", this._connectionArgument, "osci_recipientCipherFile");
            this._fileSelectBoxRecipientCypherFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "cer" }));
            this._fileSelectBoxRecipientCypherFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);

            // The server signature box is handled the same way as the server cipher box above it.
            _fileSelectBoxRecipientSignatureFile.DataBindings.Add("Text", this._connectionArgument, "osci_recipientSignatureFile");
            this._fileSelectBoxRecipientSignatureFile.extensions.Add(new CALDARIX.Helpers.FileExtensionData("certifcate", new string[] { "cer" }));
            this._fileSelectBoxRecipientSignatureFile.fileLocationChanged += new EventHandler(EventHandler_fileSelectBox_fileLocationChanged);

            //============================
            // OtherConfig
            //============================
            _checkBoxOverrideLocalUser.DataBindings.Add("Checked", this._connectionArgument, "cache_overrideLocalUser");
            // The designer limits the interval to 0–60 and the timeout to 20–240, and sets
            // defaults of 1 and 35 that the bound values then replace.
            _integerInputPollingInterval.DataBindings.Add("Value", this._connectionArgument, "cache_PollingInterval");
            _integerInputPollingTimeout.DataBindings.Add("Value", this._connectionArgument, "cache_PollingTimeout");
            
            //============================
            // Allgemein
            //============================
            sm_initialDirectory = Core.Functions.SM_Enviroment.getMyDocumentsDirectory();

            // Only while the debug logbook is on and no intermediary address is set, a fixed
            // default address is written into the wrapper.
            if (CALDARIX.Helpers.DebugLogbook.useLog && string.IsNullOrEmpty(this._connectionArgument.osci_intermediaryAddress))
            {
                this._connectionArgument.osci_intermediaryAddress = "http://203.0.113.10:8080/osci-manager-entry/externalentry";
            }
        }

        /// <summary>
        /// Setzt den initialen Pfad.
        /// </summary>
        private void EventHandler_fileSelectBox_fileLocationChanged(object sender, EventArgs e)
        {
            // An empty selection keeps the last directory. This handler is only attached to
            // FileSelectBoxCALDARIX instances, so the cast does not yield null here.
            if (string.IsNullOrEmpty((sender as CALDARIX.Controls.Forms.FileSelectBoxCALDARIX).selectedFileName))
            {
                return;
            }

            // The full file path is passed in, and the property setter reduces it to its folder.
            this.sm_initialDirectory = (sender as CALDARIX.Controls.Forms.FileSelectBoxCALDARIX).selectedFileName;
        }

        /// <summary>
        /// Wird der Inhalt der Komponente verändert so wird dieses Event gefeuert
        /// </summary>
        private void EventHandler_AnythingChanged(object sender, EventArgs e)
        {
            // Every text, checked and value change in the designer is routed here, so all edits
            // raise a single content-changed notification.
            this.OnContentChanged();
        }

        /// <summary>
        /// Setzt das Tooltip
        /// </summary>
        public override ToolTip sm_tooTip
        {
            get
            {
                return base.sm_tooTip;
            }
            set
            {
                base.sm_tooTip = value;
                // The base stores the tooltip first, so the recursive walk reads the new value
                // through the getter.
                sm_setToolTip(this.Controls);
            }
        }

        /// <summary>
        /// Setzt das Tooltip per Rekursion für alle in diesem Steuerelement enthaltenen Controls
        /// </summary>
        /// <param name="cc"></param>
        private void sm_setToolTip(Control.ControlCollection cc)
        {
            foreach (Control c in cc)
            {
                // Only controls that implement ITranslate get the tooltip, and other controls are
                // left as they are.
                if (c is CALDARIX.Interfaces.ITranslate)
                {
                    (c as CALDARIX.Interfaces.ITranslate).toolTip = this.sm_tooTip;
                }

                // The walk goes down into child collections so that controls nested in tab panels
                // are reached too.
                if (c.Controls.Count > 0)
                {
                    sm_setToolTip(c.Controls);
                }
            }
        }

        /// <summary>
        /// Gibt das aktuelle Verzeichnis zurück.
        /// Setzt ebenso alle Pfade für die FileSelectboxen
        /// </summary>
        private string sm_initialDirectory
        {
            get
            {
                return this._sm_initialDirectory;
            }
            set
            {
                // This first check is done on the raw value, so passing the stored directory again
                // does nothing.
                if (this._sm_initialDirectory != value)
                {
                    // A path such as C:\certs\key.p12 becomes C:\certs, and the second check then
                    // stops repeated picks from the same folder.
                    value = System.IO.Path.GetDirectoryName(value);

                    if (this._sm_initialDirectory != value)
                    {
                        // The chained assignment gives the field and all seven file boxes the same
                        // directory in a single statement.
                        this._sm_initialDirectory = this._fileSelectBoxRecipientSignatureFile.initialDirectory = this._fileSelectBoxRecipientCypherFile.initialDirectory =
                        this._fileSelectBoxIntermediaryCypherFile.initialDirectory = this._fileSelectBoxSenderPrivateCypherFile.initialDirectory = this._fileSelectBoxSenderPublicCypherFile.initialDirectory =
                        this._fileSelectBoxSenderPrivateSignatureFile.initialDirectory = this._fileSelectBoxSenderPublicSignatureFile.initialDirectory = value;
                    }
                }
            }
        }
    }
}
