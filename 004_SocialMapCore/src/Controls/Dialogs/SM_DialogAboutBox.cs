/*
 * Fills an about dialog, derived from SM_DialogDraft, with the application name and version, the
 * registration state, licence details from sm_data.sm_license and credits for third-party plugins.
 * The constructor registers a language file before building the controls. It then gives the listed
 * controls the form's own back colour. When the form loads, the three fill methods run and the
 * loading time is shown. The web and e-mail link labels hand their own text to Process.Start. Any
 * failure there is logged and shown only when logging is on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.Registration;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Properties;

namespace SocialMap.Core.Controls.Dialogs
{
    /// <summary>
    /// 	Description of SM_AboutBox.
    /// </summary>
    public partial class SM_DialogAboutBox : SM_DialogDraft
    {
        /// <summary>
        /// The long chained assignment below is evaluated right to left. Every label, text box and
        /// link label in it therefore ends up with the form's BackColor, replacing the separate
        /// colours set in InitializeComponent.
        /// </summary>
        public SM_DialogAboutBox()
        {
            // languagefile is loaded automatically when a control with a translationkey is initialized
            sm_addLanguageFile("WelleVan.Core.Controls.Dialogs.SM_DialogAboutbox.lang.xml");

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // backcolor
            sM_Label1.BackColor =
                sM_Label3.BackColor =
                    sM_Label4.BackColor =
                        sM_Label5.BackColor =
                            sM_Label6.BackColor =
                                sM_Label2.BackColor =
                                    this._TextBoxVersion.BackColor =
                                        this._TextBoxRegState.BackColor =
                                            _TextBoxProductName.BackColor =
                                                this._TextBoxPlugins.BackColor =
                                                    this._TextBoxAddress.BackColor =
                                                        this._TextBoxTel.BackColor =
                                                            _TextBoxFax.BackColor =
                                                                this._TextBoxRegState.BackColor =
                                                                    _TextBoxRegState.BackColor =
                                                                        _LinkLabelWebAddress.BackColor =
                                                                            this._LinkLabelEmail.BackColor =
                                                                                this._TextBoxLicense.BackColor = BackColor;
        }

        /// <summary>
        /// Clears the plugin box and writes one entry for each type that PluginLoader reports for
        /// IThirdPartyPlugin. Each type is created through its parameterless constructor.
        /// </summary>
        private void sm_fillPluginBox()
        {
            this._TextBoxPlugins.Text = string.Empty;
            this._TextBoxPlugins.Visible = true;

            List<Type> pPlugins =
                PluginLoader.instance().getPlugins(typeof (IThirdPartyPlugin));
            // A null list skips all writing, so the box stays empty and is disabled by the last
            // line.
            if (pPlugins != null)
            {
                // Suspending layout brackets the many appends below and is paired with
                // resumeLayout after the loop.
                this._TextBoxPlugins.suspendLayout();
                IThirdPartyPlugin pPlugin;

                for (int i = 0; i < pPlugins.Count; i++)
                {
                    try
                    {
                        // The as-cast gives null for a type that does not implement
                        // IThirdPartyPlugin. A constructor that throws is logged and also leaves
                        // null, so that type is skipped and the loop goes on with the next.
                        pPlugin = Activator.CreateInstance(pPlugins[i]) as IThirdPartyPlugin;
                    }
                    catch (Exception pException)
                    {
                        DebugLogbook.write(pException);
                        pPlugin = null;
                    }
                    if (pPlugin != null)
                    {
                        // seperator
                        if (this._TextBoxPlugins.Text.Length > 0)
                        {
                            // Checking the text length puts a blank line only between entries, so
                            // the first plugin starts at the top with no gap.
                            this._TextBoxPlugins.AppendText(Environment.NewLine + Environment.NewLine);
                        }

                        // name
                        this._TextBoxPlugins.AddRichText(pPlugin.sm_getThirdPartyName(), FontStyle.Bold);
                        this._TextBoxPlugins.AppendText(Environment.NewLine);

                        // infos
                        this._TextBoxPlugins.AddRichText(pPlugin.sm_getThirdPartyInfo(), FontStyle.Regular);
                    }
                }
                this._TextBoxPlugins.resumeLayout();
            }
            // The box is enabled only when more than one character was written. With no plugins,
            // or only failing ones, the text is empty and the box is disabled.
            this._TextBoxPlugins.Enabled = this._TextBoxPlugins.Text.Length > 1;
        }

        /// <summary>
        /// Shows the licence group box, which InitializeComponent leaves hidden, and rebuilds its
        /// text from sm_data.sm_license.SM_RegistrationObject. Labels come from the language file
        /// in this dialog's translation namespace.
        /// </summary>
        public void sm_fillLicenseBox()
        {
            _groupBox2.Visible = true;
            this._TextBoxLicense.ReadOnly = true;
            this._TextBoxLicense.Text = string.Empty;

            // Lizenzinfo sperren
            this._TextBoxLicense.suspendLayout();
            // The name line is written when either name part is present. With only a last name of
            // "Doe", it shows a leading space, " Doe".
            if (!string.IsNullOrEmpty(sm_data.sm_license.SM_RegistrationObject.SM_FirstName) ||
                !string.IsNullOrEmpty(sm_data.sm_license.SM_RegistrationObject.SM_LastName))
            {
                this._TextBoxLicense.AddRichText(sm_language.SM_GetText("license.name", translationNameSpace) + ": ",
                                                 FontStyle.Regular);
                this._TextBoxLicense.AddRichText(
                    sm_data.sm_license.SM_RegistrationObject.SM_FirstName + " " +
                    sm_data.sm_license.SM_RegistrationObject.SM_LastName, FontStyle.Bold);
                this._TextBoxLicense.AppendText(Environment.NewLine);
            }
            // The institution line is always written, even when the institution is empty.
            this._TextBoxLicense.AddRichText(sm_language.SM_GetText("license.institution", translationNameSpace) + ": ",
                                             FontStyle.Regular);
            this._TextBoxLicense.AddRichText(sm_data.sm_license.SM_RegistrationObject.SM_Institution,
                                             FontStyle.Bold);
            // E-mail and dates appear only for a Valid licence type. Any other type ends after the
            // institution.
            if (sm_data.sm_license.licenseType == LicenseTypes.Valid)
            {
                this._TextBoxLicense.AppendText(Environment.NewLine);
                this._TextBoxLicense.AddRichText(sm_language.SM_GetText("license.email", translationNameSpace) + ": ",
                                                 FontStyle.Regular);
                this._TextBoxLicense.AddRichText(sm_data.sm_license.SM_RegistrationObject.SM_Email, FontStyle.Bold);

                // The two line breaks leave a blank line between the e-mail and the date lines.
                this._TextBoxLicense.AppendText(Environment.NewLine);
                this._TextBoxLicense.AppendText(Environment.NewLine);

                // Each date line is skipped when its value is null or empty, so a licence without
                // an expiry date shows only the registration date.
                if (sm_data.sm_license.SM_RegistrationObject.SM_ProductRegistrationDate != string.Empty &&
                    sm_data.sm_license.SM_RegistrationObject.SM_ProductRegistrationDate != null)
                {
                    this._TextBoxLicense.AddRichText(
                        sm_language.SM_GetText("license.registrationdate", translationNameSpace) + ": ",
                        FontStyle.Regular);
                    this._TextBoxLicense.AddRichText(sm_data.sm_license.SM_RegistrationObject.SM_ProductRegistrationDate, FontStyle.Italic);
                    this._TextBoxLicense.AppendText(Environment.NewLine);
                }
                if (sm_data.sm_license.SM_RegistrationObject.SM_ProductExpiresDate != string.Empty &&
                    sm_data.sm_license.SM_RegistrationObject.SM_ProductExpiresDate != null)
                {
                    this._TextBoxLicense.AddRichText(
                        sm_language.SM_GetText("license.expiredate", translationNameSpace) + ": ",
                        FontStyle.Regular);
                    this._TextBoxLicense.AddRichText(sm_data.sm_license.SM_RegistrationObject.SM_ProductExpiresDate, FontStyle.Italic);
                    this._TextBoxLicense.AppendText(Environment.NewLine);
                }
            }
            this._TextBoxLicense.resumeLayout();
        }

        /// <summary>
        /// Fills the top group box from SM_Application and the licence.
        /// </summary>
        private void sm_fillSoftwareBox()
        {
            this._TextBoxProductName.Text = SM_Application.Name;
            // Builds a new bold font one point larger than the current one. With the designer's
            // 8.25 pt Tahoma, this gives 9.25 pt.
            this._TextBoxProductName.Font =
                new Font(this._TextBoxProductName.Font.FontFamily, this._TextBoxProductName.Font.Size + 1,
                         FontStyle.Bold);
            this._TextBoxVersion.Text = SM_Application.version + " " + SM_Application.ReleaseName;
            // When the product version name is null or empty, the regstate label and its text box
            // are both hidden.
            this._TextBoxRegState.Text = sm_data.sm_license.SM_RegistrationObject.SM_ProductVersionName;
            this.sM_Label2.Visible = this._TextBoxRegState.Visible =
                                     !string.IsNullOrEmpty(this._TextBoxRegState.Text);
        }

        #region Events

        /// <summary>
        /// Runs the three fill methods in this order: plugins, then software, then licence. The
        /// loading time is shown last, after all the content is in place.
        /// </summary>
        private void SM_AboutBox_Load(object sender, EventArgs e)
        {
            this.sm_fillPluginBox();
            sm_fillSoftwareBox();
            sm_fillLicenseBox();

            sm_showLoadingTime();
        }

        private void EventHandler_LinkLabelWebAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Passes the link text straight to Process.Start, so whatever the label shows is
                // opened.
                Process.Start(this._LinkLabelWebAddress.Text);
            }
            catch (Exception e1)
            {
                DebugLogbook.write(e1);
                // The exception is always logged; the message box appears only when
                // DebugLogbook.useLog is true.
                if (DebugLogbook.useLog)
                {
                    SM_MessageBoxFunctions.showMessageBox(e1);
                }
            }
        }

        private void EventHandler_LinkLabelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The "mailto:" prefix makes Process.Start hand the address to the system's mail
                // handler instead of treating it as a file name.
                Process.Start("mailto:" + this._LinkLabelEmail.Text);
            }
            catch (Exception e1)
            {
                DebugLogbook.write(e1);
                if (DebugLogbook.useLog)
                {
                    SM_MessageBoxFunctions.showMessageBox(e1);
                }
            }
        }

        private void sm_callSkypeButton_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
