using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Exporter
{
    /// <summary>
    /// Raised when the image exporter needs a named pipe, with the details passed in e.
    /// </summary>
    public delegate void SM_ImageExporterNamePipeNeeded(SM_SocialMapImageExporter sender, SM_NamedPipeEventArgs e);

    /// <summary>
    /// Plugin Class for image exporting
    /// <para>Export the tab pages of a case as image files (one file per tab page)</para>
    /// </summary>
    public class SM_SocialMapImageExporter : ISocialMapExporter, SocialMap.Core.Interfaces.Wizard.IWizardFinishListener
    {
        #region variablen

        /// <summary>
        /// language namespace of this plugin
        /// </summary>
        private const string LANGUAGENAMESPACE = "socialmap.exporter.image";

        /// <summary>
        /// SocialMap perspective using as main window
        /// </summary>
        private SM_SocialMapPerspective2 _sm_socialmapPerspective;

        /// <summary>
        /// wizard pages for wizard use
        /// </summary>
        private List<SocialMap.Core.Controls.Dialogs.SM_WizardPage> _wizardPages;

        /// <summary>
        /// page for wizard using
        /// </summary>
        private SM_WizardExporterTabpageList _listpage;

        #endregion

        #region constructor

        /// <summary>
        /// Generate a new SM_SocialMapImageExporter class instance
        /// </summary>
        public SM_SocialMapImageExporter()
        {
            Language.Instance().sm_loadFile("SocialMap.SocialMapPerspective.Exporter.image.lang.xml");
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs before an image is saved; a handler may change the file name of the tab page
        /// </summary>
        public event SM_ImageExporterNamePipeNeeded sm_namePipeNeeded;

        #endregion

        #region properties

        /// <summary>
        /// the exporter is used on an open case
        /// </summary>
        public bool sm_useOnOpenCase
        {
            get { return true; }
        }

        /// <summary>
        /// the exporter is not used on a closed case
        /// </summary>
        public bool sm_useOnClosedCase
        {
            get { return false; }
        }

        /// <summary>
        /// gets or sets the link to SocialMap main panel
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapMainPanel
        {
            get
            {
                if (_sm_socialmapPerspective == null)
                {
                    _sm_socialmapPerspective = sm_window.sm_getPerspective(typeof(SM_SocialMapPerspective2)) as SM_SocialMapPerspective2;
                }
                return _sm_socialmapPerspective;
            }
            set
            { }
        }

        /// <summary>
        /// gets the wizard pages to show in export wizard
        /// </summary>
        public List<SocialMap.Core.Controls.Dialogs.SM_WizardPage> sm_wizardPages
        {
            get
            {
                if (_wizardPages == null)
                {
                    _wizardPages = new List<SocialMap.Core.Controls.Dialogs.SM_WizardPage>();
                    _listpage = new SM_WizardExporterTabpageList();
                    _listpage.sm_addWizardFinishListener(this);
                    _wizardPages.Add(_listpage);
                }
                return _wizardPages;
            }
        }

        /// <summary>
        /// plugin showable at current case status
        /// </summary>
        public bool sm_showable
        {
            get { return true; }
        }

        /// <summary>
        /// not used and in this case null
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object sm_data
        {
            get { return null; }
            set { }
        }

        #endregion

        /// <summary>
        /// the image format of a file extension, png for unknown extensions
        /// </summary>
        private static ImageFormat sm_getImageFormat(string extension)
        {
            switch (extension.TrimStart('.').ToLower())
            {
                case "jpg":
                case "jpeg":
                    return ImageFormat.Jpeg;
                case "bmp":
                    return ImageFormat.Bmp;
                case "gif":
                    return ImageFormat.Gif;
                case "tif":
                case "tiff":
                    return ImageFormat.Tiff;
                default:
                    return ImageFormat.Png;
            }
        }

        /// <summary>
        /// saves the selected tab pages of the current case as image files
        /// </summary>
        public void sm_save()
        {
            List<SM_SocialMapTabPageDraft> pages = new List<SM_SocialMapTabPageDraft>();
            string filename = string.Empty;
            if (_listpage != null)
            {
                pages = _listpage.sm_getExportingTabPages();
                filename = _listpage.sm_selectedFilename;
            }
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }
            if (pages.Count == 0)
            {
                pages = sm_socialmapMainPanel.sm_workArea.sm_tabpages;
            }

            string path = Path.GetDirectoryName(filename);
            string extension = Path.GetExtension(filename);
            string name = Path.GetFileNameWithoutExtension(filename);
            ImageFormat format = sm_getImageFormat(extension);

            SM_ImageExportInformation info = sm_socialmapMainPanel.sm_workArea.sm_getImageExportInformation(null);
            foreach (SM_SocialMapTabPageDraft page in pages)
            {
                // one file per tab page; with several pages the tab text is added to the name
                SM_NamedPipeEventArgs e = new SM_NamedPipeEventArgs(page, pages.Count == 1 ? name : name + "_" + CALDARIX.Functions.SystemFunctions.getOSCompatibleFileName(page.Text), extension, path);
                if (sm_namePipeNeeded != null)
                {
                    sm_namePipeNeeded(this, e);
                }

                Metafile[] images = sm_socialmapMainPanel.sm_workArea.sm_getImage(new List<SM_SocialMapTabPageDraft> { page }, info, false);
                foreach (Metafile image in images)
                {
                    using (Bitmap bitmap = new Bitmap(image, image.Width, image.Height))
                    {
                        bitmap.Save(Path.Combine(e.sm_filePath, e.sm_fileName + e.sm_fileExtension), format);
                    }
                    image.Dispose();
                }
            }
        }

        #region IExportConnector Members

        /// <summary>
        /// gets the exporter name
        /// </summary>
        public string sm_exporterName
        {
            get { return Language.GetText("name", LANGUAGENAMESPACE); }
        }

        /// <summary>
        /// gets the supported export extensions
        /// </summary>
        public List<FileExtensionData> sm_extensions
        {
            get
            {
                return new List<FileExtensionData>
                {
                    new FileExtensionData("png - Portable Network Graphics", new string[] { "png" }),
                    new FileExtensionData("jpg - JPEG", new string[] { "jpg", "jpeg" }),
                    new FileExtensionData("bmp - Bitmap", new string[] { "bmp" }),
                    new FileExtensionData("gif - Graphics Interchange Format", new string[] { "gif" }),
                    new FileExtensionData("tif - Tagged Image File Format", new string[] { "tif", "tiff" })
                };
            }
        }

        /// <summary>
        /// gets the plugins description as string
        /// </summary>
        public string sm_exporterDescription
        {
            get { return Language.GetText("description", LANGUAGENAMESPACE); }
        }

        /// <summary>
        /// gets or sets the main window of the application
        /// </summary>
        public SocialMap.Core.Controls.Window.SM_Window sm_window { get; set; }

        /// <summary>
        /// gets the exporters name as string
        /// </summary>
        public override string ToString()
        {
            return sm_exporterName;
        }

        #endregion

        #region SM_Plugin Members

        /// <summary>
        /// gets the minimumCoreVersion needed by this plugin
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 0, 0, 1465); }
        }

        /// <summary>
        /// gets the name of this plugin
        /// </summary>
        public string name
        {
            get { return "SocialMap Image Exporter"; }
        }

        #endregion

        #region IWizardFinishListener Members

        /// <summary>
        /// plugin finished message
        /// </summary>
        public bool sm_finishWizard()
        {
            sm_save();
            return true;
        }

        #endregion

        /// <summary>
        /// disposes the object
        /// </summary>
        public void Dispose()
        {
            _wizardPages = null;
            _listpage = null;
        }
    }
}
