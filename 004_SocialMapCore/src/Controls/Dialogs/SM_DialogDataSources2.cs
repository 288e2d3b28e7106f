/*
 * A four-page wizard dialog that creates, updates or deletes saved connection entries held by
 * SM_Data.sm_connectionFileHandler. The start page picks an action and an entry, which sets
 * _currentAction and _currentStation; every later page reads and changes these two fields. Edit
 * page one copies name, description and connector into _currentStation, and its Next hands that
 * entry to the chosen IDataConnector and hosts the connector's config control on page two. Finish
 * on page two stays disabled until a connection test sets sm_isConnected, and any config change or
 * Back clears it. Delete ends on the start page's own Finish.
 */
namespace SocialMap.Core.Controls.Dialogs
{
    using DevComponents.DotNetBar;
    using CALDARIX.Functions;
    using CALDARIX.Helpers;
    using SocialMap.Core.Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// The base dialog's OK and close buttons are hidden in InitializeComponent, so the wizard's
    /// Next, Back, Finish and Cancel buttons drive the whole dialog.
    /// </summary>
    public class SM_DialogDataSources2 : Core.Controls.Dialogs.Drafts.SM_DialogDraft
    {
        public const string LICENSE_MODULE_NAME = "manage_datasource";
        /// <summary>
        /// Entries read from the connection file handler the first time the start page is shown.
        /// Null means they are not loaded yet. The list is also the start combo's DataSource.
        /// </summary>
        private List<ConnectionFileArgument> _VorhandeneStationen;
        /// <summary>
        /// The entry being worked on. For Create it is a new ConnectionFileArgument. For Update and
        /// Delete it is the combo's selected item, a reference into the loaded list, so edits
        /// change that listed object directly.
        /// </summary>
        private ConnectionFileArgument _currentStation;
        /// <summary>
        /// Connector chosen on edit page one, set only by its Next handler and used by the
        /// connection test.
        /// </summary>
        private SocialMap.Core.Interfaces.Connector.IDataConnector _DataConnector;
        /// <summary>
        /// Holds Update, the enum's zero value, until a start-page radio button sets it.
        /// </summary>
        private SM_Action _currentAction;
        private IContainer components = null;
        private CALDARIX.Controls.Forms.WizardCALDARIX _wizard;
        private CALDARIX.Controls.Forms.WizardPageCALDARIX _wizardPageStart;
        private CALDARIX.Controls.Forms.WizardPageCALDARIX _wizardPageEdit1;
        private CALDARIX.Controls.Forms.WizardPageCALDARIX _wizardPageEdit2;
        private CALDARIX.Controls.Forms.RadioButtonCALDARIX _radioButtonStartUpdate;
        private CALDARIX.Controls.Forms.RadioButtonCALDARIX _radioButtonStartCreate;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboxStartStation;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelSelectStation;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textboxEdit1StationName;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelEditStationDescription;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelEditStationName;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textboxEdit1StationDescription;
        private CALDARIX.Controls.Forms.LinkLabelCALDARIX _linkLabelConnectorException;
        private DevComponents.DotNetBar.Controls.ProgressBarX _progressBarConnectorTest;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonConnectorTest;
        private DevComponents.DotNetBar.PanelEx _panelConnectorConfig;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxEdit1StationConnector;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelEditStationConnector;
        private CALDARIX.Controls.Forms.RadioButtonCALDARIX _radioButtonStartDelete;
        private DevComponents.DotNetBar.WizardPage _wizardPageWelcome;
        private CALDARIX.Controls.Forms.LabelCALDARIX label1;
        private CALDARIX.Controls.Forms.LabelCALDARIX label2;
        private CALDARIX.Controls.Forms.LabelCALDARIX label3;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxStartStationName;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelStartStationName;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelEditPage2Continue;

        /// <summary>
        /// Next is enabled only when name and description are non-empty and a connector is selected
        /// with non-empty display text. All three edit-page change handlers call this.
        /// </summary>
        private void sm_checkNextButtonOnEditWizardPage()
        {
            if (((!string.IsNullOrEmpty(this._textboxEdit1StationName.Text) && !string.IsNullOrEmpty(this._textboxEdit1StationDescription.Text)) && ((this._comboBoxEdit1StationConnector.SelectedIndex > -1) && !string.IsNullOrEmpty(this._comboBoxEdit1StationConnector.Text))))
            {
                this._wizardPageEdit1.NextButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                this._wizardPageEdit1.NextButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Moving from edit page one to page two binds the selected connector to _currentStation
        /// and shows that connector's config control in the panel.
        /// </summary>
        private void EventHandler_WizardPageEdit1_NextButtonClick(object sender, CancelEventArgs e)
        {
            CALDARIX.Functions.SystemFunctions.suspendLayout(this._panelConnectorConfig);
            this._DataConnector = (SocialMap.Core.Interfaces.Connector.IDataConnector)this._comboBoxEdit1StationConnector.SelectedItem;
            // Clearing first removes the config control of any connector chosen on an earlier
            // pass, so the panel hosts one control at most.
            this._panelConnectorConfig.Controls.Clear();
            if (this._DataConnector != null)
            {
                // Connector and config control both get the same _currentStation object, so
                // settings typed into the control land in the entry that is saved later.
                this._DataConnector.sm_connectionArguments = _currentStation;
                // Only the short type name is stored. The start page's Next later matches it back
                // against the connector list.
                this._currentStation.serverType = this._DataConnector.GetType().Name;
                this._DataConnector.sm_window = this.sm_window;
                if (this._DataConnector.sm_configControl != null)
                {
                    this._DataConnector.sm_configControl.sm_connectionArgument = this._currentStation;
                    // Unsubscribing before subscribing keeps a single handler when the user goes
                    // Back and Next again with the same connector.
                    this._DataConnector.sm_configControl.SM_SettingChanged -= this.EventHandler_ConfigControl_ContentChangedEventHandler;
                    this._DataConnector.sm_configControl.sm_tooTip = this.toolTip;
                    this._panelConnectorConfig.Controls.Add(this._DataConnector.sm_configControl);
                    this._DataConnector.sm_configControl.SM_SettingChanged += this.EventHandler_ConfigControl_ContentChangedEventHandler;
                    CALDARIX.Functions.SystemFunctions.resumeLayout(this._panelConnectorConfig);
                    // Any earlier test result is void once the connector is rebound, so Finish
                    // stays disabled until a new test.
                    this.sm_isConnected = false;
                    return;
                }
            }
            // Reached when no connector is selected or it has no config control. e.Cancel is not
            // set, so the wizard still moves on, with Finish and Test disabled.
            CALDARIX.Functions.SystemFunctions.resumeLayout(this._panelConnectorConfig);
            CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.connectorconfigerror", CALDARIX.Functions.MessageBoxenTypes.ErrorOK, this._DataConnector.ToString());
            this._wizardPageEdit2.FinishButtonEnabled = eWizardButtonState.False;
            this._buttonConnectorTest.Enabled = false;
        }

        private void EventHandler_textboxEdit1StationName_TextChanged(object sender, EventArgs e)
        {
            // Writes straight into _currentStation. For Update this renames the listed entry
            // object itself.
            this._currentStation.name = this._textboxEdit1StationName.Text;
            this.sm_checkNextButtonOnEditWizardPage();
        }

        private void EventHandler_textboxEdit1StationDescription_TextChanged(object sender, EventArgs e)
        {
            this._currentStation.description = this._textboxEdit1StationDescription.Text;
            this.sm_checkNextButtonOnEditWizardPage();
        }

        private void EventHandler_textboxEditStationConnector_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnEditWizardPage();
        }

        /// <summary>
        /// Registers the dialog's language resource, then builds the controls.
        /// </summary>
        public SM_DialogDataSources2()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogDataSources2.lang.xml");
            this.InitializeComponent();
            // The wizard's Cancel stands for the dialog's own, which is hidden: it closes the
            // dialog without saving.
            this.CancelButtonClick += this.EventHandler_ButtonCancel_Click;
        }

        /// <summary>
        /// Add and remove go straight to the wizard's own Cancel event, so subscribers are attached
        /// to the wizard's button.
        /// </summary>
        public event CancelEventHandler CancelButtonClick
        {
            add { this._wizard.CancelButtonClick += value; }
            remove { this._wizard.CancelButtonClick -= value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Page order is Welcome, Start, Edit1, Edit2. Start and Edit1 begin with Next disabled.
        /// The start page's station selector and name box start hidden until a radio button shows
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogDataSources2));
            this._wizard = new CALDARIX.Controls.Forms.WizardCALDARIX(this.components);
            this._wizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
            this.label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._wizardPageStart = new CALDARIX.Controls.Forms.WizardPageCALDARIX(this.components);
            this._textBoxStartStationName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelStartStationName = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._radioButtonStartDelete = new CALDARIX.Controls.Forms.RadioButtonCALDARIX(this.components);
            this._comboxStartStation = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._labelSelectStation = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._radioButtonStartUpdate = new CALDARIX.Controls.Forms.RadioButtonCALDARIX(this.components);
            this._radioButtonStartCreate = new CALDARIX.Controls.Forms.RadioButtonCALDARIX(this.components);
            this._wizardPageEdit1 = new CALDARIX.Controls.Forms.WizardPageCALDARIX(this.components);
            this._comboBoxEdit1StationConnector = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._labelEditStationConnector = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textboxEdit1StationName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelEditStationDescription = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelEditStationName = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textboxEdit1StationDescription = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._wizardPageEdit2 = new CALDARIX.Controls.Forms.WizardPageCALDARIX(this.components);
            this._labelEditPage2Continue = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._panelConnectorConfig = new DevComponents.DotNetBar.PanelEx();
            this._linkLabelConnectorException = new CALDARIX.Controls.Forms.LinkLabelCALDARIX(this.components);
            this._progressBarConnectorTest = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this._buttonConnectorTest = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this._wizard.SuspendLayout();
            this._wizardPageWelcome.SuspendLayout();
            this._wizardPageStart.SuspendLayout();
            this._wizardPageEdit1.SuspendLayout();
            this._wizardPageEdit2.SuspendLayout();
            this.SuspendLayout();
            // _LabelLoadingTime
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 317);
            // _buttonOk
            this._buttonOk.Location = new System.Drawing.Point(426, 317);
            // _buttonCancel
            this._buttonCancel.Location = new System.Drawing.Point(509, 317);
            // _wizard
            this._wizard.BackColor = System.Drawing.SystemColors.Control;
            this._wizard.Cursor = System.Windows.Forms.Cursors.Default;
            this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizard.FinishButtonTabIndex = 3;
            this._wizard.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this._wizard.FooterStyle.BackColorGradientAngle = 90;
            this._wizard.FooterStyle.BorderBottomWidth = 1;
            this._wizard.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this._wizard.FooterStyle.BorderLeftWidth = 1;
            this._wizard.FooterStyle.BorderRightWidth = 1;
            this._wizard.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._wizard.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this._wizard.FooterStyle.BorderTopWidth = 1;
            this._wizard.FooterStyle.Class = "";
            this._wizard.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizard.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this._wizard.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuText;
            this._wizard.ForeColor = System.Drawing.SystemColors.ControlText;
            this._wizard.FormAcceptButton = DevComponents.DotNetBar.eWizardFormAcceptButton.NextOrFinish;
            this._wizard.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._wizard.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._wizard.HeaderStyle.BackColorGradientAngle = 90;
            this._wizard.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this._wizard.HeaderStyle.BorderBottomWidth = 1;
            this._wizard.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this._wizard.HeaderStyle.BorderLeftWidth = 1;
            this._wizard.HeaderStyle.BorderRightWidth = 1;
            this._wizard.HeaderStyle.BorderTopWidth = 1;
            this._wizard.HeaderStyle.Class = "";
            this._wizard.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizard.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this._wizard.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuText;
            this._wizard.HelpButtonVisible = false;
            this._wizard.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this._wizard.Location = new System.Drawing.Point(0, 0);
            this._wizard.Name = "_wizard";
            this._wizard.Size = new System.Drawing.Size(592, 348);
            this._wizard.TabIndex = 23;
            this._wizard.translationNameSpace = "dialogdatasources2";
            this._wizard.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this._wizardPageWelcome,
            this._wizardPageStart,
            this._wizardPageEdit1,
            this._wizardPageEdit2});
            // _wizardPageWelcome
            this._wizardPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._wizardPageWelcome.BackColor = System.Drawing.Color.White;
            this._wizardPageWelcome.Controls.Add(this.label1);
            this._wizardPageWelcome.Controls.Add(this.label2);
            this._wizardPageWelcome.Controls.Add(this.label3);
            this._wizardPageWelcome.InteriorPage = false;
            this._wizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this._wizardPageWelcome.Name = "_wizardPageWelcome";
            this._wizardPageWelcome.Size = new System.Drawing.Size(592, 302);
            this._wizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
            this._wizardPageWelcome.Style.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_wizardPageWelcome.Style.BackgroundImage")));
            this._wizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Center;
            this._wizardPageWelcome.Style.Class = "";
            this._wizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageWelcome.StyleMouseDown.Class = "";
            this._wizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageWelcome.StyleMouseOver.Class = "";
            this._wizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageWelcome.TabIndex = 10;
            // label1
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F);
            this.label1.Location = new System.Drawing.Point(210, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 66);
            this.label1.TabIndex = 0;
            this.label1.Text = "title";
            this.label1.toolTip = this._sm_toolTip;
            this.label1.translationKey = "title";
            this.label1.translationNameSpace = "dialogdatasources2.welcomepage";
            // label2
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(210, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(367, 170);
            this.label2.TabIndex = 1;
            this.label2.Text = "description";
            this.label2.toolTip = this._sm_toolTip;
            this.label2.translationKey = "description";
            this.label2.translationNameSpace = "dialogdatasources2.welcomepage";
            // label3
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(210, 279);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "continue";
            this.label3.toolTip = this._sm_toolTip;
            this.label3.translationKey = "continue";
            this.label3.translationNameSpace = "dialogdatasources2.welcomepage";
            // _wizardPageStart
            this._wizardPageStart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._wizardPageStart.Controls.Add(this._textBoxStartStationName);
            this._wizardPageStart.Controls.Add(this._labelStartStationName);
            this._wizardPageStart.Controls.Add(this._radioButtonStartDelete);
            this._wizardPageStart.Controls.Add(this._comboxStartStation);
            this._wizardPageStart.Controls.Add(this._labelSelectStation);
            this._wizardPageStart.Controls.Add(this._radioButtonStartUpdate);
            this._wizardPageStart.Controls.Add(this._radioButtonStartCreate);
            this._wizardPageStart.Location = new System.Drawing.Point(7, 72);
            this._wizardPageStart.Name = "_wizardPageStart";
            this._wizardPageStart.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this._wizardPageStart.NextButtonVisible = DevComponents.DotNetBar.eWizardButtonState.True;
            this._wizardPageStart.Size = new System.Drawing.Size(578, 218);
            this._wizardPageStart.Style.Class = "";
            this._wizardPageStart.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageStart.StyleMouseDown.Class = "";
            this._wizardPageStart.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageStart.StyleMouseOver.Class = "";
            this._wizardPageStart.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageStart.TabIndex = 0;
            this._wizardPageStart.translationKey = "title";
            this._wizardPageStart.translationNameSpace = "dialogdatasources2.startpage";
            this._wizardPageStart.BeforePageDisplayed += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.EventHandler_WizardPageStart_BeforePageDisplayed);
            this._wizardPageStart.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.EventHandler_WizardPageStart_NextButtonClick);
            this._wizardPageStart.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.EventHandler_WizardPageStart_FinishButtonClick);
            // _textBoxStartStationName
            this._textBoxStartStationName.Location = new System.Drawing.Point(183, 42);
            this._textBoxStartStationName.Name = "_textBoxStartStationName";
            this._textBoxStartStationName.Size = new System.Drawing.Size(218, 20);
            this._textBoxStartStationName.TabIndex = 2;
            this._textBoxStartStationName.TextChanged += new System.EventHandler(this.EventHandler_TextBoxStartStationName_TextChanged);
            // _labelStartStationName
            this._labelStartStationName.AutoEllipsis = true;
            this._labelStartStationName.BackColor = System.Drawing.Color.Transparent;
            this._labelStartStationName.Location = new System.Drawing.Point(57, 41);
            this._labelStartStationName.Name = "_labelStartStationName";
            this._labelStartStationName.Size = new System.Drawing.Size(120, 23);
            this._labelStartStationName.TabIndex = 0;
            this._labelStartStationName.Text = "station";
            this._labelStartStationName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelStartStationName.toolTip = this._sm_toolTip;
            this._labelStartStationName.translationKey = "create";
            this._labelStartStationName.translationNameSpace = "dialogdatasources2.startpage.station";
            this._labelStartStationName.Visible = false;
            // _radioButtonStartDelete
            this._radioButtonStartDelete.AutoSize = true;
            this._radioButtonStartDelete.BackColor = System.Drawing.Color.Transparent;
            this._radioButtonStartDelete.Location = new System.Drawing.Point(34, 150);
            this._radioButtonStartDelete.Name = "_radioButtonStartDelete";
            this._radioButtonStartDelete.Size = new System.Drawing.Size(54, 17);
            this._radioButtonStartDelete.TabIndex = 3;
            this._radioButtonStartDelete.Text = "delete";
            this._radioButtonStartDelete.toolTip = this._sm_toolTip;
            this._radioButtonStartDelete.translationKey = "delete";
            this._radioButtonStartDelete.translationNameSpace = "dialogdatasources2.startpage.action";
            this._radioButtonStartDelete.UseVisualStyleBackColor = false;
            this._radioButtonStartDelete.CheckedChanged += new System.EventHandler(this.EventHandler_RadioButtonStartDelete_CheckedChanged);
            // _comboxStartStation
            this._comboxStartStation.Location = new System.Drawing.Point(183, 182);
            this._comboxStartStation.Name = "_comboxStartStation";
            this._comboxStartStation.Size = new System.Drawing.Size(218, 21);
            this._comboxStartStation.TabIndex = 5;
            this._comboxStartStation.Visible = false;
            this._comboxStartStation.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ComboxStartStation_SelectedIndexChanged);
            // _labelSelectStation
            this._labelSelectStation.AutoEllipsis = true;
            this._labelSelectStation.BackColor = System.Drawing.Color.Transparent;
            this._labelSelectStation.Location = new System.Drawing.Point(57, 180);
            this._labelSelectStation.Name = "_labelSelectStation";
            this._labelSelectStation.Size = new System.Drawing.Size(120, 23);
            this._labelSelectStation.TabIndex = 0;
            this._labelSelectStation.Text = "station";
            this._labelSelectStation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelSelectStation.toolTip = this._sm_toolTip;
            this._labelSelectStation.translationKey = "delete";
            this._labelSelectStation.translationNameSpace = "dialogdatasources2.startpage.station";
            this._labelSelectStation.Visible = false;
            // _radioButtonStartUpdate
            this._radioButtonStartUpdate.AutoSize = true;
            this._radioButtonStartUpdate.BackColor = System.Drawing.Color.Transparent;
            this._radioButtonStartUpdate.Location = new System.Drawing.Point(34, 80);
            this._radioButtonStartUpdate.Name = "_radioButtonStartUpdate";
            this._radioButtonStartUpdate.Size = new System.Drawing.Size(58, 17);
            this._radioButtonStartUpdate.TabIndex = 2;
            this._radioButtonStartUpdate.Text = "update";
            this._radioButtonStartUpdate.toolTip = this._sm_toolTip;
            this._radioButtonStartUpdate.translationKey = "update";
            this._radioButtonStartUpdate.translationNameSpace = "dialogdatasources2.startpage.action";
            this._radioButtonStartUpdate.UseVisualStyleBackColor = false;
            this._radioButtonStartUpdate.CheckedChanged += new System.EventHandler(this.EventHandler_RadioButtonStartUpdate_CheckedChanged);
            // _radioButtonStartCreate
            this._radioButtonStartCreate.AutoSize = true;
            this._radioButtonStartCreate.BackColor = System.Drawing.Color.Transparent;
            this._radioButtonStartCreate.Location = new System.Drawing.Point(34, 10);
            this._radioButtonStartCreate.Name = "_radioButtonStartCreate";
            this._radioButtonStartCreate.Size = new System.Drawing.Size(55, 17);
            this._radioButtonStartCreate.TabIndex = 1;
            this._radioButtonStartCreate.Text = "create";
            this._radioButtonStartCreate.toolTip = this._sm_toolTip;
            this._radioButtonStartCreate.translationKey = "create";
            this._radioButtonStartCreate.translationNameSpace = "dialogdatasources2.startpage.action";
            this._radioButtonStartCreate.UseVisualStyleBackColor = false;
            this._radioButtonStartCreate.CheckedChanged += new System.EventHandler(this.EventHandler_RadioButtonStartCreate_CheckedChanged);
            // _wizardPageEdit1
            this._wizardPageEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._wizardPageEdit1.Controls.Add(this._comboBoxEdit1StationConnector);
            this._wizardPageEdit1.Controls.Add(this._labelEditStationConnector);
            this._wizardPageEdit1.Controls.Add(this._textboxEdit1StationName);
            this._wizardPageEdit1.Controls.Add(this._labelEditStationDescription);
            this._wizardPageEdit1.Controls.Add(this._labelEditStationName);
            this._wizardPageEdit1.Controls.Add(this._textboxEdit1StationDescription);
            this._wizardPageEdit1.Location = new System.Drawing.Point(7, 72);
            this._wizardPageEdit1.Name = "_wizardPageEdit1";
            this._wizardPageEdit1.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            this._wizardPageEdit1.Size = new System.Drawing.Size(578, 218);
            this._wizardPageEdit1.Style.Class = "";
            this._wizardPageEdit1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit1.StyleMouseDown.Class = "";
            this._wizardPageEdit1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit1.StyleMouseOver.Class = "";
            this._wizardPageEdit1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit1.TabIndex = 8;
            this._wizardPageEdit1.translationKey = "title";
            this._wizardPageEdit1.translationNameSpace = "dialogdatasources2.editpage1";
            this._wizardPageEdit1.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.EventHandler_WizardPageEdit1_NextButtonClick);
            // _comboBoxEdit1StationConnector
            this._comboBoxEdit1StationConnector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxEdit1StationConnector.FormattingEnabled = true;
            this._comboBoxEdit1StationConnector.Location = new System.Drawing.Point(183, 130);
            this._comboBoxEdit1StationConnector.Name = "_comboBoxEdit1StationConnector";
            this._comboBoxEdit1StationConnector.ReadOnly = true;
            this._comboBoxEdit1StationConnector.Size = new System.Drawing.Size(305, 21);
            this._comboBoxEdit1StationConnector.TabIndex = 38;
            this._comboBoxEdit1StationConnector.SelectedIndexChanged += new System.EventHandler(this.EventHandler_textboxEditStationConnector_SelectedIndexChanged);
            // _labelEditStationConnector
            this._labelEditStationConnector.AutoSize = true;
            this._labelEditStationConnector.BackColor = System.Drawing.Color.Transparent;
            this._labelEditStationConnector.Location = new System.Drawing.Point(34, 130);
            this._labelEditStationConnector.Name = "_labelEditStationConnector";
            this._labelEditStationConnector.Size = new System.Drawing.Size(55, 13);
            this._labelEditStationConnector.TabIndex = 37;
            this._labelEditStationConnector.Text = "connector";
            this._labelEditStationConnector.toolTip = this._sm_toolTip;
            this._labelEditStationConnector.translationKey = "connector";
            this._labelEditStationConnector.translationNameSpace = "dialogdatasources2.editpage1";
            // _textboxEdit1StationName
            this._textboxEdit1StationName.Location = new System.Drawing.Point(183, 10);
            this._textboxEdit1StationName.Name = "_textboxEdit1StationName";
            this._textboxEdit1StationName.Size = new System.Drawing.Size(218, 20);
            this._textboxEdit1StationName.TabIndex = 26;
            this._textboxEdit1StationName.TextChanged += new System.EventHandler(this.EventHandler_textboxEdit1StationName_TextChanged);
            // _labelEditStationDescription
            this._labelEditStationDescription.AutoEllipsis = true;
            this._labelEditStationDescription.BackColor = System.Drawing.Color.Transparent;
            this._labelEditStationDescription.Location = new System.Drawing.Point(34, 53);
            this._labelEditStationDescription.Name = "_labelEditStationDescription";
            this._labelEditStationDescription.Size = new System.Drawing.Size(132, 21);
            this._labelEditStationDescription.TabIndex = 24;
            this._labelEditStationDescription.Text = "stationdescription";
            this._labelEditStationDescription.toolTip = this._sm_toolTip;
            this._labelEditStationDescription.translationKey = "description";
            this._labelEditStationDescription.translationNameSpace = "dialogdatasources2.editpage1";
            // _labelEditStationName
            this._labelEditStationName.BackColor = System.Drawing.Color.Transparent;
            this._labelEditStationName.Location = new System.Drawing.Point(34, 10);
            this._labelEditStationName.Name = "_labelEditStationName";
            this._labelEditStationName.Size = new System.Drawing.Size(131, 21);
            this._labelEditStationName.TabIndex = 25;
            this._labelEditStationName.Text = "stationname";
            this._labelEditStationName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelEditStationName.toolTip = this._sm_toolTip;
            this._labelEditStationName.translationKey = "name";
            this._labelEditStationName.translationNameSpace = "dialogdatasources2.editpage1";
            // _textboxEdit1StationDescription
            this._textboxEdit1StationDescription.Location = new System.Drawing.Point(183, 53);
            this._textboxEdit1StationDescription.Multiline = true;
            this._textboxEdit1StationDescription.Name = "_textboxEdit1StationDescription";
            this._textboxEdit1StationDescription.Size = new System.Drawing.Size(218, 57);
            this._textboxEdit1StationDescription.TabIndex = 27;
            this._textboxEdit1StationDescription.TextChanged += new System.EventHandler(this.EventHandler_textboxEdit1StationDescription_TextChanged);
            // _wizardPageEdit2
            this._wizardPageEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._wizardPageEdit2.Controls.Add(this._labelEditPage2Continue);
            this._wizardPageEdit2.Controls.Add(this._panelConnectorConfig);
            this._wizardPageEdit2.Controls.Add(this._linkLabelConnectorException);
            this._wizardPageEdit2.Controls.Add(this._progressBarConnectorTest);
            this._wizardPageEdit2.Controls.Add(this._buttonConnectorTest);
            this._wizardPageEdit2.Location = new System.Drawing.Point(7, 72);
            this._wizardPageEdit2.Name = "_wizardPageEdit2";
            this._wizardPageEdit2.Size = new System.Drawing.Size(578, 218);
            this._wizardPageEdit2.Style.Class = "";
            this._wizardPageEdit2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit2.StyleMouseDown.Class = "";
            this._wizardPageEdit2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit2.StyleMouseOver.Class = "";
            this._wizardPageEdit2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._wizardPageEdit2.TabIndex = 9;
            this._wizardPageEdit2.translationKey = "title";
            this._wizardPageEdit2.translationNameSpace = "dialogdatasources2.editpage2";
            this._wizardPageEdit2.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.EventHandler_wizardPageEdit2_BackButtonClick);
            this._wizardPageEdit2.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.EventHandler_wizardPageEdit2_FinishButtonClick);
            // _labelEditPage2Continue
            this._labelEditPage2Continue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelEditPage2Continue.AutoEllipsis = true;
            this._labelEditPage2Continue.BackColor = System.Drawing.Color.Transparent;
            this._labelEditPage2Continue.Location = new System.Drawing.Point(411, 197);
            this._labelEditPage2Continue.Name = "_labelEditPage2Continue";
            this._labelEditPage2Continue.Size = new System.Drawing.Size(162, 13);
            this._labelEditPage2Continue.TabIndex = 41;
            this._labelEditPage2Continue.Text = "continue";
            this._labelEditPage2Continue.toolTip = this._sm_toolTip;
            this._labelEditPage2Continue.translationKey = "finischhelp";
            this._labelEditPage2Continue.translationNameSpace = "dialogdatasources2.editpage2";
            // _panelConnectorConfig
            this._panelConnectorConfig.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this._panelConnectorConfig.Location = new System.Drawing.Point(28, 3);
            this._panelConnectorConfig.Margin = new System.Windows.Forms.Padding(0);
            this._panelConnectorConfig.Name = "_panelConnectorConfig";
            this._panelConnectorConfig.Size = new System.Drawing.Size(380, 210);
            this._panelConnectorConfig.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this._panelConnectorConfig.Style.BorderColor.Color = System.Drawing.Color.Black;
            this._panelConnectorConfig.Style.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            this._panelConnectorConfig.TabIndex = 0;
            // _linkLabelConnectorException
            this._linkLabelConnectorException.AutoSize = true;
            this._linkLabelConnectorException.BackColor = System.Drawing.Color.Transparent;
            this._linkLabelConnectorException.Enabled = false;
            this._linkLabelConnectorException.Location = new System.Drawing.Point(411, 148);
            this._linkLabelConnectorException.Name = "_linkLabelConnectorException";
            this._linkLabelConnectorException.Size = new System.Drawing.Size(53, 13);
            this._linkLabelConnectorException.TabIndex = 40;
            this._linkLabelConnectorException.TabStop = true;
            this._linkLabelConnectorException.Text = "exception";
            this._linkLabelConnectorException.toolTip = this._sm_toolTip;
            this._linkLabelConnectorException.translationKey = "exception";
            this._linkLabelConnectorException.translationNameSpace = "dialogdatasources2.editpage2";
            this._linkLabelConnectorException.Visible = false;
            this._linkLabelConnectorException.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_linkLabelConnectorException_LinkClicked);
            // _progressBarConnectorTest
            this._progressBarConnectorTest.BackgroundStyle.Class = "";
            this._progressBarConnectorTest.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._progressBarConnectorTest.Location = new System.Drawing.Point(492, 174);
            this._progressBarConnectorTest.Name = "_progressBarConnectorTest";
            this._progressBarConnectorTest.Size = new System.Drawing.Size(81, 14);
            this._progressBarConnectorTest.Step = 33;
            this._progressBarConnectorTest.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
            this._progressBarConnectorTest.TabIndex = 35;
            this._progressBarConnectorTest.Visible = false;
            // _buttonConnectorTest
            this._buttonConnectorTest.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonConnectorTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonConnectorTest.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonConnectorTest.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonConnectorTest.Location = new System.Drawing.Point(411, 168);
            this._buttonConnectorTest.Name = "_buttonConnectorTest";
            this._buttonConnectorTest.Size = new System.Drawing.Size(75, 23);
            this._buttonConnectorTest.TabIndex = 38;
            this._buttonConnectorTest.Text = "test";
            this._buttonConnectorTest.toolTip = this._sm_toolTip;
            this._buttonConnectorTest.translationKey = "test";
            this._buttonConnectorTest.translationNameSpace = "dialogdatasources2.editpage2";
            this._buttonConnectorTest.Click += new System.EventHandler(this.EventHandler_ButtonConnectorTesten_Click);
            // SM_DialogDataSources2
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 348);
            this.Controls.Add(this._wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SM_DialogDataSources2";
            this.sm_showCloseButton = false;
            this.sm_showOKButton = false;
            this.translationKey = "text";
            this.translationNameSpace = "dialogdatasources2";
            this.Controls.SetChildIndex(this._wizard, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this._wizard.ResumeLayout(false);
            this._wizardPageWelcome.ResumeLayout(false);
            this._wizardPageStart.ResumeLayout(false);
            this._wizardPageStart.PerformLayout();
            this._wizardPageEdit1.ResumeLayout(false);
            this._wizardPageEdit1.PerformLayout();
            this._wizardPageEdit2.ResumeLayout(false);
            this._wizardPageEdit2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Any edit in the connector's config control invalidates the last test: the progress bar
        /// is reset and Finish is disabled.
        /// </summary>
        private void EventHandler_ConfigControl_ContentChangedEventHandler(object sender, EventArgs e)
        {
            this._progressBarConnectorTest.Value = 0;
            this.sm_isConnected = false;
        }

        /// <summary>
        /// Going back to edit page one also voids the test, because the connector may be changed
        /// there.
        /// </summary>
        private void EventHandler_wizardPageEdit2_BackButtonClick(object sender, CancelEventArgs e)
        {
            this._progressBarConnectorTest.Value = 0;
            this.sm_isConnected = false;
        }

        /// <summary>
        /// Create adds _currentStation to the handler and Update updates it there. The file is then
        /// written: success closes the dialog, and a false result leaves it open for another try.
        /// </summary>
        private void EventHandler_wizardPageEdit2_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (this._currentAction == SM_Action.Create)
            {
                SM_Data.sm_connectionFileHandler.add(this._currentStation);
            }
            else if (this._currentAction == SM_Action.Update)
            {
                SM_Data.sm_connectionFileHandler.update(this._currentStation);
            }

            // Delete saves nothing here; removal is done by the start page's Finish.
            if (this._currentAction == SM_Action.Delete)
            {
                return;
            }

            try
            {
                if (SM_Data.sm_connectionFileHandler.writeToFile())
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.save.ok", MessageBoxenTypes.OK);
                    this.Close();
                }
                else
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.save.failed", MessageBoxenTypes.ErrorOK);
                }
            }
            catch (Exception ex)
            {
                // Write exceptions are logged. The message shows the all-users settings directory,
                // where the file is written.
                DebugLogbook.write(ex);
                CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.write_error", MessageBoxenTypes.ErrorOK, SocialMap.Core.Functions.SM_Enviroment.getAllUserSettingsDirectory());
            }
        }

        /// <summary>
        /// Shows the exception from the last failed test. If none is stored, the link has nothing
        /// to show and is hidden.
        /// </summary>
        private void EventHandler_linkLabelConnectorException_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this._sm_connectorException != null)
            {
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(this._sm_connectorException);
            }
            else
            {
                this._linkLabelConnectorException.Visible = false;
            }
        }

        private Exception _sm_connectorException;
        /// <summary>
        /// Setting a non-null exception shows and enables the link. Setting null hides and disables
        /// it, as a successful test does.
        /// </summary>
        public Exception sm_connectorException
        {
            get { return this._sm_connectorException; }
            set
            {
                this._linkLabelConnectorException.Visible = value != null;
                this._linkLabelConnectorException.Enabled = value != null;
                this._sm_connectorException = value;
            }
        }

        /// <summary>
        /// Backing field of sm_isConnected. Always set it through the property so the Finish button
        /// follows it.
        /// </summary>
        private bool _sm_isConnected;
        /// <summary>
        /// Runs five progress steps: check the connector, reopen it, ask whether the configured
        /// database exists, then close, switch to that database, open and close again. A step that
        /// fails throws, and the catch block records the failure.
        /// </summary>
        private void EventHandler_ButtonConnectorTesten_Click(object sender, EventArgs e)
        {
            try
            {
                ProgressbarHandler progressbarHandler = new ProgressbarHandler(this._progressBarConnectorTest);
                progressbarHandler.start(5);
                this.sm_isConnected = false;
                if (this._DataConnector == null)
                {
                    throw new NullReferenceException("the connector is null");
                }
                progressbarHandler.step();

                if (this._DataConnector.sm_isOpen)
                {
                    this._DataConnector.sm_close();
                }
                this._DataConnector.sm_open();
                // Recorded after the first open succeeds, even if the database check below then
                // fails.
                this._currentStation.lastConnected = DateTime.Now;
                // Finish is enabled here already. If a later step throws, the catch block sets it
                // false again.
                this.sm_isConnected = true;
                progressbarHandler.step();
                if (this._DataConnector.sm_isOpen)
                {
                    object existsDataBase = this._DataConnector.sm_readValue(SocialMap.Core.Interfaces.Connector.SM_ReadValueCommands.ExistsDatabase, this._DataConnector.sm_configControl.sm_connectionArgument.dataBaseName);
                    // The result must parse to exactly 1. For example "1" passes, "0" throws
                    // NotSupportedException, and non-numeric text makes int.Parse throw. Both
                    // cases end in the catch block as a failed test.
                    if (existsDataBase != null && int.Parse(existsDataBase.ToString()) == 1)
                    {
                        this._DataConnector.sm_close();
                        progressbarHandler.step();
                        // The second open uses the configured database name, so success also
                        // proves that database can be opened.
                        this._DataConnector.sm_connectionArguments.dataBaseName = this._DataConnector.sm_configControl.sm_connectionArgument.dataBaseName;
                        this._DataConnector.sm_open();
                        progressbarHandler.step();
                        this._DataConnector.sm_close();
                        progressbarHandler.step();
                        this.sm_isConnected = true;
                        this.sm_connectorException = null;
                        CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.test.ok", MessageBoxenTypes.OK);
                    }
                    else
                    {
                        throw new NotSupportedException(string.Format("can't find SocialMap database \"{0}\"", this._DataConnector.sm_configControl.sm_connectionArgument.dataBaseName));
                    }
                }
                else
                {
                    // The connector reported no error but is not open, so its stored exception is
                    // rethrown, or a generic one if it has none.
                    if (this._DataConnector.sm_lastException != null)
                    {
                        throw this._DataConnector.sm_lastException;
                    }
                    else
                    {
                        throw new NotSupportedException("unknown error");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure disables Finish, stores the exception behind the link and shows
                // one generic failure message.
                this.sm_isConnected = false;
                this.sm_connectorException = ex;
                CALDARIX.Functions.MessageBoxFunctions.showMessageBox(this.translationNameSpace + ".messages.test.failed", MessageBoxenTypes.ErrorOK);
            }
        }

        /// <summary>
        /// The setter mirrors the value onto edit page two's Finish button, so Finish is enabled
        /// exactly while the last test succeeded.
        /// </summary>
        public bool sm_isConnected
        {
            get { return this._sm_isConnected; }
            set
            {
                this._sm_isConnected = value;
                if (value)
                {
                    this._wizardPageEdit2.FinishButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    this._wizardPageEdit2.FinishButtonEnabled = eWizardButtonState.False;
                }
            }
        }

        /// <summary>
        /// Shows or hides the station combo with its label, and the name box with its label, as
        /// pairs; hidden controls are also disabled. A comboBoxTopLocation of 0 or less keeps the
        /// current position. Update passes 110 and Delete 180, placing the combo under their radios
        /// at 80 and 150. wizardEnd swaps Next for Finish, which is used for Delete.
        /// </summary>
        private void sm_showSelectStation(bool showComboBox, bool schowTextBox, bool wizardEnd, int comboBoxTopLocation)
        {
            if (comboBoxTopLocation > 0)
            {
                this._comboxStartStation.Top = this._labelSelectStation.Top = comboBoxTopLocation;
            }
            this._comboxStartStation.Visible = this._comboxStartStation.Enabled = showComboBox;
            this._labelSelectStation.Visible = this._labelSelectStation.Enabled = showComboBox;

            this._textBoxStartStationName.Visible = this._textBoxStartStationName.Enabled = schowTextBox;
            this._labelStartStationName.Visible = this._labelStartStationName.Enabled = schowTextBox;

            if (wizardEnd)
            {
                this._wizardPageStart.NextButtonVisible = eWizardButtonState.False;
                this._wizardPageStart.FinishButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                this._wizardPageStart.NextButtonVisible = eWizardButtonState.True;
                this._wizardPageStart.FinishButtonEnabled = eWizardButtonState.False;
            }
        }

        /// <summary>
        /// Derives _currentAction from the checked radio button. Update needs a selected entry to
        /// enable Next, Delete needs one to enable Finish, and Create needs a non-empty name to
        /// enable Next.
        /// </summary>
        private void sm_checkNextButtonOnStartWizardPage()
        {
            if (this._radioButtonStartUpdate.Checked)
            {
                this._currentAction = SM_Action.Update;
                if (this._comboxStartStation.SelectedIndex > -1)
                {
                    this._wizardPageStart.NextButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    this._wizardPageStart.NextButtonEnabled = eWizardButtonState.False;
                }
            }
            else if (this._radioButtonStartDelete.Checked)
            {
                this._currentAction = SM_Action.Delete;
                if (this._comboxStartStation.SelectedIndex > -1)
                {
                    this._wizardPageStart.FinishButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    this._wizardPageStart.FinishButtonEnabled = eWizardButtonState.False;
                }
            }
            else if (this._radioButtonStartCreate.Checked)
            {
                this._currentAction = SM_Action.Create;
                // A new entry is created on every call while Create is checked. The name-box
                // handler therefore calls this first and only then copies the name, or the typed
                // name would be lost.
                this._currentStation = new global::CALDARIX.Helpers.ConnectionFileArgument();
                if (!string.IsNullOrEmpty(this._textBoxStartStationName.Text))
                {
                    this._wizardPageStart.NextButtonEnabled = eWizardButtonState.True;
                }
                else
                {
                    this._wizardPageStart.NextButtonEnabled = eWizardButtonState.False;
                }
            }
        }

        /// <summary>
        /// Loads entries only on the first display, so returning to this page keeps the current
        /// choices.
        /// </summary>
        private void EventHandler_WizardPageStart_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (this._VorhandeneStationen == null)
            {
                this._VorhandeneStationen = SM_Data.sm_connectionFileHandler.connectionArgs;
                // Update and Delete are offered only when at least one entry exists.
                this._radioButtonStartDelete.Enabled = this._radioButtonStartUpdate.Enabled = this._VorhandeneStationen != null && this._VorhandeneStationen.Count > 0;
                this._comboxStartStation.DataSource = this._VorhandeneStationen;
                // Checking Create raises its CheckedChanged, which sets the action, creates the
                // entry and shows the name box.
                this._radioButtonStartCreate.Checked = true;
            }
        }

        /// <summary>
        /// Fills edit page one from _currentStation and preselects its connector.
        /// </summary>
        private void EventHandler_WizardPageStart_NextButtonClick(object sender, CancelEventArgs e)
        {
            this._textboxEdit1StationName.Text = this._currentStation.name;
            this._textboxEdit1StationDescription.Text = this._currentStation.description;
            if (this._comboBoxEdit1StationConnector.DataSource == null)
            {
                // The connector list is fetched only once and then reused on later passes.
                this._comboBoxEdit1StationConnector.DataSource = SM_Data.sm_getConnectors();
            }
            if ((this._comboBoxEdit1StationConnector.DataSource != null) && (!string.IsNullOrEmpty(this._currentStation.serverType)))
            {
                List<SocialMap.Core.Interfaces.Connector.IDataConnector> sourceList = this._comboBoxEdit1StationConnector.DataSource as List<SocialMap.Core.Interfaces.Connector.IDataConnector>;
                // Matches by short type name, full type name, or a stored value that contains the
                // short name. For example, a stored value of "X.SqlConnector" matches a type named
                // SqlConnector. If nothing matches, Find returns null, no connector is selected
                // and Next stays disabled.
                this._comboBoxEdit1StationConnector.SelectedItem = sourceList.Find(match =>
                        match.GetType().Name == this._currentStation.serverType ||
                        match.GetType().ToString() == this._currentStation.serverType ||
                        this._currentStation.serverType.Contains(match.GetType().Name));
            }
            // For Create the name was already typed on the start page, so focus goes to the
            // description.
            if (this._currentAction == SM_Action.Create)
            {
                this._textboxEdit1StationDescription.Select();
            }
            else
            {
                this._textboxEdit1StationName.Select();
            }
        }

        /// <summary>
        /// Finish here only acts for Delete with an entry selected. The user must confirm, then the
        /// entry is removed and the file is written. A failed write leaves the dialog open.
        /// </summary>
        private void EventHandler_WizardPageStart_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (this._currentAction == SM_Action.Delete && this._currentStation != null)
            {
                if (CALDARIX.Functions.MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.remove", MessageBoxenTypes.QuestionYesNo, this._currentStation.name) == System.Windows.Forms.DialogResult.Yes)
                {
                    SocialMap.Core.Data.SM_Data.sm_connectionFileHandler.remove(this._currentStation);
                    if (SocialMap.Core.Data.SM_Data.sm_connectionFileHandler.writeToFile())
                    {
                        CALDARIX.Functions.MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.remove.ok", MessageBoxenTypes.OK);
                        this.Close();
                    }
                    else
                    {
                        CALDARIX.Functions.MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.remove.failed", MessageBoxenTypes.ErrorOK);
                    }
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the radio that loses the check and the one that gains it.
        /// The action is rechecked either way, but the layout changes only on the one that gains
        /// it.
        /// </summary>
        private void EventHandler_RadioButtonStartUpdate_CheckedChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnStartWizardPage();
            if (this._radioButtonStartUpdate.Checked)
            {
                this.sm_showSelectStation(true, false, false, 110);
                this._labelSelectStation.translationKey = "update";
                this._comboxStartStation.Select();
                // Takes the entry already selected, because no SelectedIndexChanged fires when the
                // combo just becomes visible.
                this._currentStation = this._comboxStartStation.SelectedItem as ConnectionFileArgument;
            }
        }

        private void EventHandler_RadioButtonStartCreate_CheckedChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnStartWizardPage();
            if (this._radioButtonStartCreate.Checked)
            {
                this.sm_showSelectStation(false, true, false, -1);
                this._textBoxStartStationName.Select();
            }
        }

        /// <summary>
        /// Delete shows the combo lower, at 180, and switches the start page to Finish, since
        /// deletion needs no edit pages.
        /// </summary>
        private void EventHandler_RadioButtonStartDelete_CheckedChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnStartWizardPage();
            if (this._radioButtonStartDelete.Checked)
            {
                this.sm_showSelectStation(true, false, true, 180);
                this._labelSelectStation.translationKey = "delete";
                this._comboxStartStation.Select();
                this._currentStation = this._comboxStartStation.SelectedItem as ConnectionFileArgument;
            }
        }

        /// <summary>
        /// Runs the button check before updating _currentStation. This is safe because the check
        /// reads only the combo's index for Update and Delete.
        /// </summary>
        private void EventHandler_ComboxStartStation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnStartWizardPage();
            this._currentStation = this._comboxStartStation.SelectedItem as ConnectionFileArgument;
        }

        /// <summary>
        /// Must follow the check call, which replaces _currentStation for Create. The null test
        /// covers Update and Delete when nothing is selected.
        /// </summary>
        private void EventHandler_TextBoxStartStationName_TextChanged(object sender, EventArgs e)
        {
            this.sm_checkNextButtonOnStartWizardPage();
            if (this._currentStation != null)
            {
                this._currentStation.name = this._textBoxStartStationName.Text;
            }
        }

        /// <summary>
        /// Stored as a byte. Update is the zero value and so the default.
        /// </summary>
        private enum SM_Action : byte
        {
            Update,
            Create,
            Delete
        }
    }
}
