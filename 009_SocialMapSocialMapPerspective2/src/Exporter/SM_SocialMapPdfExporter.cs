using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using CALDARIX.Helpers;

using SocialMap;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Drawing;

using System.Drawing;
using System.Drawing.Imaging;

namespace SocialMap.SocialMapPerspective2.Exporter
{
    /// <summary>
    /// Plugin Class for pdf exporting
    /// <para>Export a case as pdf</para>
    /// </summary>
    public class SM_SocialMapPdfExporter : ISocialMapExporter, SocialMap.Core.Interfaces.Export.IExportConnector, CALDARIX.Interfaces.IPlugin, IDisposable, SocialMap.Core.Interfaces.Wizard.IWizardFinishListener, SocialMap.Core.Interfaces.IThirdPartyPlugin
    {
        #region variablen

        /// <summary>
        /// Qualitiy factor for export super high quality images
        /// </summary>
        private const float QUALITY_FACTOR = 2.0f;

        /// <summary>
        /// languafe namespace of this plugin
        /// </summary>
        private const string LANGUAGENAMESPACE = "socialmap.exporter.pdf";

        /// <summary>
        /// images to export
        /// </summary>
        private Metafile[] _sm_metaFiles;

        /// <summary>
        /// location to save file
        /// </summary>
        private string _filename;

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

        /// <summary>
        /// selects the autor of the pdf document
        /// true use the user description of the current user data
        /// false use the windows user name
        /// </summary>
        private bool _sm_useWinderUserAsAutor;

        /// <summary>
        /// sm window
        /// </summary>
        private SocialMap.Core.Controls.Window.SM_Window _sm_window;

        /// <summary>
        /// flag to show a socialmap watermark
        /// true show the watermark
        /// false hide the watermark
        /// </summary>
        private bool _sm_useWaterMark = true;

        /// <summary>
        /// flag to draw a border on pdf export
        /// </summary>
        private bool _sm_showBorder = true;

        /// <summary>
        /// flag to show generation lines on picture export
        /// </summary>
        private bool _sm_showGenerationLinesOnPicture = true;

        /// <summary>
        /// current tension for line curves drawing
        /// </summary>
        private float _sm_curveTension = 0.1f;

        /// <summary>
        /// flag to show username on picture export
        /// </summary>
        private bool _sm_showUsernameOnPicture = true;

        #endregion

        #region constructor
        /// <summary>
        /// Generate a new SM_SocialMapPdfExporter class instance
        /// </summary>
        public SM_SocialMapPdfExporter()
        {
            // The language file is loaded in the constructor so that the name and description
            // texts resolve when the plugin is listed.
            Language.Instance().sm_loadFile("SocialMap.SocialMapPerspective.Exporter.pdf.lang.xml");
        }

        #endregion

        #region properties

        /// <summary>
        /// flag to set if exporter uses onOpenEvent
        /// Exporter would use onOpenEvent if this flag is set
        /// false export directy depend plugins
        /// true use onExport event to export
        /// </summary> 
        public bool sm_useOnOpenCase
        {
            // The exporter is driven by the open case event, never by the closed case event.
            get { return true; }
        }
        /// <summary>
        /// gets or sets the location to save the file
        /// </summary> 
        public string sm_filename
        {
            get { return _filename; }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // Only the file name part is made OS compatible; the directory is kept as
                    // given. A bare name has an empty directory and stays relative.
                    _filename = Path.Combine(Path.GetDirectoryName(value), CALDARIX.Functions.SystemFunctions.getOSCompatibleFileName(Path.GetFileName(value)));
                }
                else
                {
                    // Null and empty values are both stored as an empty string, which makes
                    // sm_save skip writing the file.
                    _filename = String.Empty;
                }
            }
        }

        /// <summary>
        /// gets or sets a flag to show a waterMark with SocialMap advertising bitmap
        /// true, show watermark
        /// false, hide watermark
        /// default value true
        /// </summary>
        [DefaultValue(true)]
        public bool sm_showWaterMarkOnPicture
        {
            get
            {
                // While an importer is set, its export setting overwrites the stored field on
                // every read. A value given to the setter only holds when no importer is present.
                if ((sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter != null)
                {
                    _sm_useWaterMark = (sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter.sm_showWaterMarkOnExports;
                }

                return _sm_useWaterMark;
            }
            set
            {
                _sm_useWaterMark = value;
            }
        }

        /// <summary>
        /// gets or sets a flag to show a border
        /// true, show border
        /// false, hide border
        /// default value true
        /// </summary>
        [DefaultValue(true)]
        public bool sm_showBorder
        {
            get
            {
                // As with the watermark, the importer setting replaces the stored border flag on
                // each read.
                if ((sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter != null)
                {
                    _sm_showBorder = (sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter.sm_showBorderOnExports;
                }

                return _sm_showBorder;
            }
            set
            {
                _sm_showBorder = value;
            }
        }

        /// <summary>
        /// flag to set if exporter uses onClosedEvent
        /// Exporter would use onClosedEvent if this flag is set
        /// false export directy depend plugins
        /// true use onClosed event to export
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
                    // Looked up lazily from sm_window, so sm_window must be set before the first
                    // read. The setter ignores its value.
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
                if ((_wizardPages) == null)
                {
                    _wizardPages = new List<Core.Controls.Dialogs.SM_WizardPage>();

                    if (_listpage == null)
                    {
                        // The list page is created once and registered as finish listener once.
                        // This means a finished wizard calls sm_finishWizard once, however often
                        // the pages are requested.
                        _listpage = new SM_WizardExporterTabpageList();
                        _listpage.sm_addWizardFinishListener(this);
                    }
                }

                // The returned list is rebuilt on every read and always holds exactly the one list
                // page.
                _wizardPages.Clear();
                _wizardPages.Add(_listpage);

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
        /// gets or sets the flag to use user name as autor
        /// </summary>
        public bool sm_useWinderUserAsAutor
        {
            get { return _sm_useWinderUserAsAutor; }
            set { _sm_useWinderUserAsAutor = value; }
        }

        /// <summary>
        /// sets the given pdf document properties
        /// </summary>
        /// <param name="document">document to set properties for</param>
        public void sm_setPdfDocumentInformation(PdfSharp.Pdf.PdfDocument document)
        {

            // True takes the user description from the application user data; false takes the
            // Windows account name.
            if (sm_useWinderUserAsAutor)
            {
                document.Info.Author = sm_window.sm_data.sm_userData.SM_UserDescription;
            }
            else
            {
                document.Info.Author = Environment.UserName;
            }

            // For example, this gives "SocialMap Pdf Exporter 2.0.0.1465".
            document.Info.Creator = this.name + " " + this.minimumCoreVersion;

            // Creation and modification dates are read separately and can differ by the time
            // between the two calls.
            document.Info.CreationDate = DateTime.Now;

            document.Info.Subject = "SocialMap Case Export";

            document.Info.ModificationDate = DateTime.Now;
        }

        /// <summary>
        /// gets a pdf text annotation with some pdf metadatas
        /// </summary>
        public PdfTextAnnotation sm_pdfTextAnnotation
        {
            get
            {
                // A new annotation is built on every read.
                PdfTextAnnotation textAnot = new PdfTextAnnotation();
                textAnot.Subject = "SocialMap Case Export";
                textAnot.Contents = "SocialMap Screen Content";
                textAnot.Icon = PdfTextAnnotationIcon.Note;
                return textAnot;
            }
        }

        /// <summary>
        /// gets or sets data section for this plugin
        /// not used and in this case null
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object sm_data
        {
            get
            {
                return null;
            }
            set
            {
                // not supported
            }
        }

        #endregion

        /// <summary>
        /// gets the selected metafiles as array of bitmaps
        /// </summary>
        /// <returns>metafiles as array of bitmaps</returns>
        public Bitmap[] sm_getImages()
        {
            // _sm_metaFiles must already be filled by sm_save before this is called.
            Bitmap[] fileList = new Bitmap[_sm_metaFiles.Length];
            for (int i = 0; i < _sm_metaFiles.Length; i++)
            {
                // Renders the metafile at QUALITY_FACTOR times its size, so an 800 by 600 metafile
                // becomes a 1600 by 1200 bitmap.
                fileList[i] = new Bitmap(_sm_metaFiles[i], (int)(_sm_metaFiles[i].Width * QUALITY_FACTOR), (int)(_sm_metaFiles[i].Height * QUALITY_FACTOR));
                // The metafile is disposed once it is rasterised. This method must therefore run
                // only once per set of metafiles gathered in sm_save.
                _sm_metaFiles[i].Dispose();
                sm_window.sm_progressBar.step();
            }
            return fileList;
        }

        /// <summary>
        /// gets or sets a flag to show generation lines in picture exports
        /// <para>true show generation lines</para>
        /// <para>false hide generation lines</para>
        /// <para>default value</para>
        /// </summary>
        [DefaultValue(true)]
        public bool sm_showGenerationLinesOnPicture
        {
            get
            {
                if ((sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter != null)
                {
                    // As with the watermark, the importer setting replaces the stored generation
                    // line flag on each read.
                    _sm_showGenerationLinesOnPicture = (sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter.sm_showGenerationLinesOnExport;
                }

                return _sm_showGenerationLinesOnPicture;
            }
            set
            {
                _sm_showGenerationLinesOnPicture = value;
            }
        }

        /// <summary>
        /// gets or sets the current tension for line curves drawing
        /// </summary>
        [DefaultValue("SM_Variablen.STANDARD_EXPORT_TENSION")]
        public float sm_curveTension
        {
            get
            {
                if ((sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter != null)
                {
                    // As with the watermark, the importer tension replaces the stored value on
                    // each read.
                    _sm_curveTension = (sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter.sm_tensionOnExport;
                }

                return _sm_curveTension;
            }
            set
            {
                _sm_curveTension = value;
            }
        }

        /// <summary>
        /// gets or sets a flag to show the user name on picture export
        /// </summary>
        [DefaultValue(true)]
        public bool sm_showUsernameOnPicture
        {
            get
            {
                if ((sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter != null)
                {
                    // As with the watermark, the importer setting replaces the stored user name
                    // flag on each read.
                    _sm_showUsernameOnPicture = (sm_socialmapMainPanel.sm_mainControl as Controls.Maincontrols.SM_SocialMapMainPanel).sm_currentImporter.sm_showUserNameOnExports;
                }

                return _sm_showUsernameOnPicture;
            }
            set
            {
                _sm_showUsernameOnPicture = value;
            }
        }

        /// <summary>
        /// save the current Socialmap case with this plugin
        /// </summary>
        public void sm_save()
        {
            List<Controls.Maincontrols.Drafts.SM_SocialMapTabPageDraft> selectedTabPages = new List<Controls.Maincontrols.Drafts.SM_SocialMapTabPageDraft>();
            // Without a list page the file name is left as it was and the tab list stays empty.
            if (_listpage != null)
            {
                selectedTabPages = _listpage.sm_getExportingTabPages();
                sm_filename = _listpage.sm_selectedFilename;
            }

            //select images from Socialmap workareas
            SM_ImageExportInformation info = sm_socialmapMainPanel.sm_workArea.sm_getImageExportInformation(null);

            //setting readed information into exporter
            if (sm_curveTension != float.NaN)
            {
                info.sm_curveTension = sm_curveTension;
            }

            // The application image watermark is always off. Only the name watermark follows the
            // watermark flag.
            info.sm_drawApplicationImageAsWaterMark = false;
            info.sm_drawApplicationNameAsWaterMark = sm_showWaterMarkOnPicture;
            info.sm_drawGenerationLines = sm_showGenerationLinesOnPicture;
            info.sm_drawBorder = sm_showBorder;

            // The user name is only cleared here. Otherwise it keeps whatever the work area put
            // into the export information.
            if (!sm_showUsernameOnPicture)
            {
                info.sm_userName = String.Empty;
            }

            // With no tab chosen, or when no wizard list page exists, the overload without a tab
            // list is used.
            _sm_metaFiles = selectedTabPages.Count == 0 ? sm_socialmapMainPanel.sm_workArea.sm_getImage(false, info) : sm_socialmapMainPanel.sm_workArea.sm_getImage(selectedTabPages, info, false);

            // This is thrown before the progress bar is started, so no end call is needed on this
            // path.
            if (_sm_metaFiles == null || _sm_metaFiles.Length == 0)
            {
                throw new Exception("images empty or null");
            }

            // One step per metafile converted in sm_getImages, one per page drawn, one before
            // conversion and one after saving. For example, 3 tabs give 3 * 2 + 2 = 8 steps.
            sm_window.sm_progressBar.start(_sm_metaFiles.Length * 2 + 2);

            sm_window.sm_progressBar.step();

            using (PdfDocument doc = new PdfDocument())
            {
                sm_setPdfDocumentInformation(doc);

                PdfPage page = null;
                XGraphics gfx = null;

                RectangleF src;
                RectangleF dest;

                Bitmap[] imageList = sm_getImages();
                for (int i = 0; i < imageList.Length; i++)
                {
                    // Null entries produce no page and no progress step.
                    if (imageList[i] != null)
                    {
                        page = doc.AddPage();

                        // A square image counts as portrait.
                        if (imageList[i].Width > imageList[i].Height)
                        {
                            page.Orientation = PdfSharp.PageOrientation.Landscape;
                        }
                        else
                        {
                            page.Orientation = PdfSharp.PageOrientation.Portrait;
                        }

                        src = new RectangleF(0, 0, imageList[i].Width, imageList[i].Height);

                        float destWidth;
                        float destHeight;

                        destWidth = (float)page.Width.Point;
                        // Fit to page width first, keeping the aspect ratio. For example, a 2000
                        // by 1000 image on an 842 by 595 point landscape page gives 842 by 421.
                        destHeight = (float)page.Width.Point / imageList[i].Width * imageList[i].Height;

                        // If the width fit is too tall, fit to the page height instead. For
                        // example, a 1000 by 2000 image on a 595 by 842 point portrait page first
                        // gives 595 by 1190, which becomes 421 by 842.
                        if (destHeight > (float)page.Height.Point)
                        {
                            destHeight = (float)page.Height.Point;
                            destWidth = (float)page.Height.Point / imageList[i].Height * imageList[i].Width;
                        }

                        // Centres the image on the page. In the 842 by 421 example the offset is
                        // (0, 87).
                        dest = new RectangleF(((float)page.Width.Point - destWidth) / 2, ((float)page.Height.Point - destHeight) / 2, destWidth, destHeight);

                        gfx = XGraphics.FromPdfPage(page);

                        // The source rectangle is in bitmap pixels and the target in points. The
                        // bitmap is rendered at QUALITY_FACTOR scale, so it is shrunk onto the
                        // page at a higher pixel density.
                        MemoryStream png = new MemoryStream();
                        imageList[i].Save(png, ImageFormat.Png);
                        png.Position = 0;
                        gfx.DrawImage(XImage.FromStream(png), new XRect(dest.X, dest.Y, dest.Width, dest.Height), new XRect(src.X, src.Y, src.Width, src.Height), XGraphicsUnit.Point);

                        // Each page gets its own graphics object, which is released before the
                        // next page is added.
                        gfx.Dispose();

                        // Each bitmap is released as soon as its page is drawn, so only one is
                        // held at a time during the loop.
                        imageList[i].Dispose();

                        sm_window.sm_progressBar.step();
                    }
                }

                page = null;

                imageList = null;

                gfx = null;

                // With an empty file name the document is built but not written. The progress bar
                // still completes.
                if (!String.IsNullOrEmpty(sm_filename))
                {
                    doc.Save(sm_filename);
                }

                sm_window.sm_progressBar.step();
            }

            sm_window.sm_progressBar.end();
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
            // A new list is built on every read, so changes made by a caller are not kept.
            get { return new List<FileExtensionData> { new FileExtensionData("pdf - Portable Document Format", new string[] { "pdf" }) }; }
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
        public SocialMap.Core.Controls.Window.SM_Window sm_window
        {
            get { return _sm_window; }
            set { _sm_window = value; }
        }

        /// <summary>
        /// gets the exporters name as string
        /// </summary>
        /// <returns>exporters name</returns>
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
            get
            {
                return new Version(2, 0, 0, 1465);
            }
        }

        /// <summary>
        /// gets the name of this plugin
        /// </summary>
        public string name
        {
            get { return "SocialMap Pdf Exporter"; }
        }

        #endregion

        #region IWizardExportConnector Members

        /// <summary>
        /// plugin finished message
        /// </summary>
        /// <returns>true on success, otherwise false</returns>
        public bool sm_finishWizard()
        {
            // This always reports success. Any exception from sm_save reaches the wizard caller
            // instead of a false result.
            sm_save();
            return true;
        }

        #endregion

        #region IThirdPartyLibraryPlugin Members

        /// <summary>
        /// gets the name of using third party library
        /// </summary>
        /// <returns>gets PdfSharp</returns>
        public string sm_getThirdPartyName()
        {
            return "PdfSharp";
        }

        /// <summary>
        /// gets short facts about the used library
        /// </summary>
        /// <returns>short information</returns>
        public string sm_getThirdPartyInfo()
        {
            return "A .NET library for processing PDF" + System.Environment.NewLine +
                "Version: " + "1.0.898.0" + System.Environment.NewLine +
                "http://pdfsharp.com";
        }

        #endregion

        /// <summary>
        /// deallocats the object
        /// </summary>
        ~SM_SocialMapPdfExporter()
        {
            Dispose();
        }

        /// <summary>
        /// disposes the object
        /// </summary>
        public void Dispose()
        {
            // Only references are dropped here. After an export the metafiles have already been
            // disposed in sm_getImages.
            if (_sm_metaFiles != null)
            {
                for (int i = 0; i < _sm_metaFiles.Length; i++)
                {
                    _sm_metaFiles[i] = null;
                }
            }

            _sm_metaFiles = null;

            // The finalizer only calls Dispose, so once Dispose has run there is nothing left for
            // it to do.
            GC.SuppressFinalize(this);
        }
    }
}
