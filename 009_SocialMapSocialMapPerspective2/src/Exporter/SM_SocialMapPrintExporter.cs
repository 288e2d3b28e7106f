/*
 * Prints the social map one page at a time by rendering the work area to an array of metafiles and
 * drawing one image per printed page. sm_begin builds the export settings from this exporter's
 * flags, renders the images, resets the set of printed images and sizes the progress bar. The
 * caller then hands in the page's PrintPageEventArgs through sm_data and calls sm_save once per
 * page, directly or through sm_finishWizard. sm_end completes the progress bar and drops the
 * images. sm_begin must run before sm_save, because sm_save reads the image array and the printed
 * set that sm_begin creates.
 */
namespace SocialMap.SocialMapPerspective2.Exporter
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Drawing;

    using CALDARIX.Functions;
    using CALDARIX.Helpers;
    using CALDARIX.Interfaces;

    using SocialMap.Core.Controls.Dialogs;
    using SocialMap.Core.Controls.Window;
    using SocialMap.Core.Interfaces.Export;
    using SocialMap.Core.Interfaces.Wizard;

    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using SocialMap.SocialMapPerspective2.Models;

    using SocialMap;
    using SocialMap.SocialMapPerspective2;

    #endregion

    /// <summary>
    /// Exporter Plugins class sm_exporterName
    /// </summary>
    public class SM_SocialMapPrintExporter : Interfaces.ISocialMapExporter, IExportConnector, IPlugin, IDisposable, IWizardFinishListener
    {
        private const float QUALITY_FACTOR = 2.0f;

        /// <summary>
        /// Rendered pages, created by sm_begin and set to null by sm_end; sm_save draws them in
        /// array order.
        /// </summary>
        private Metafile[] _sm_metaFiles;

        /// <summary>
        /// Hash codes of the metafiles already drawn; sm_save draws the first image whose hash code
        /// is not yet in this list.
        /// </summary>
        private List<int> _StillPrinted;

        /// <summary>
        /// Cached on first access to sm_socialmapMainPanel.
        /// </summary>
        private SM_SocialMapPerspective2 _sm_socialmapPerspective = null;

        private List<SM_WizardPage> _wizardPages;

        private bool _sm_showBorder = true;

        private bool _sm_showGenerationLinesOnPicture = true;

        private float _sm_curveTension = 0.1f;

        private bool _sm_showUsernameOnPicture = true;

        private bool _sm_useWaterMark = true;

        /// <summary>
        /// Created once and reused, so the wizard always shows the same page instance.
        /// </summary>
        private SM_WizardExporterTabpageList listpage;

        /// <summary>
        /// Set through sm_data before each sm_save; sm_save uses its Graphics, margins and page
        /// settings.
        /// </summary>
        private PrintPageEventArgs _PrintPageEventArgs;

        private SM_Window _sm_window;

        #region SM_ImportExportInterface implementations
        public bool sm_useOnOpenCase
        {
            get
            {
                return true;
            }
        }

        public bool sm_useOnClosedCase
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region SM_ExporterInterface custom implementations
        /// <summary>
        /// gets the social map main panel 
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapMainPanel
        {
            get
            {
                if( _sm_socialmapPerspective == null )
                {
                    // The lookup goes through sm_window, so sm_window must be assigned before the
                    // panel is first needed.
                    _sm_socialmapPerspective = sm_window.sm_getPerspective( typeof( SM_SocialMapPerspective2 ) ) as SM_SocialMapPerspective2;
                }
                return _sm_socialmapPerspective;
            }
            set
            {
                // do nothing
            }
        }

        [DefaultValue( true )]
        public bool sm_showBorder
        {
            get
            {
                // While an importer is loaded, its export flag overwrites the stored field on
                // every read, so a value set earlier is replaced. With no importer, the last set
                // value or the initial true is returned.
                if( ( sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel ).sm_currentImporter != null )
                {
                    _sm_showBorder = (
                        sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel
                    ).sm_currentImporter.sm_showBorderOnExports;
                }

                return _sm_showBorder;
            }
            set
            {
                _sm_showBorder = value;
            }
        }

        [DefaultValue( true )]
        public bool sm_showGenerationLinesOnPicture
        {
            get
            {
                // Same rule as sm_showBorder: the importer's setting wins whenever an importer is
                // present.
                if( ( sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel ).sm_currentImporter != null )
                {
                    _sm_showGenerationLinesOnPicture = (
                        sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel
                    ).sm_currentImporter.sm_showGenerationLinesOnExport;
                }

                return _sm_showGenerationLinesOnPicture;
            }
            set
            {
                _sm_showGenerationLinesOnPicture = value;
            }
        }

        [DefaultValue( "SM_Variablen.STANDARD_EXPORT_TENSION" )]
        public float sm_curveTension
        {
            get
            {
                // Same rule as sm_showBorder; the importer's export tension replaces the stored
                // value.
                if( ( sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel ).sm_currentImporter != null )
                {
                    _sm_curveTension = (
                        sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel
                    ).sm_currentImporter.sm_tensionOnExport;
                }

                return _sm_curveTension;
            }
            set
            {
                _sm_curveTension = value;
            }
        }

        [DefaultValue( true )]
        public bool sm_showUsernameOnPicture
        {
            get
            {
                // Same rule as sm_showBorder, using the importer's user-name flag.
                if( ( sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel ).sm_currentImporter != null )
                {
                    _sm_showUsernameOnPicture = (
                        sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel
                    ).sm_currentImporter.sm_showUserNameOnExports;
                }

                return _sm_showUsernameOnPicture;
            }
            set
            {
                _sm_showUsernameOnPicture = value;
            }
        }

        [DefaultValue( true )]
        public bool sm_useWaterMark
        {
            get
            {
                // Same rule as sm_showBorder, using the importer's watermark flag.
                if( ( sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel ).sm_currentImporter != null )
                {
                    _sm_useWaterMark = (
                        sm_socialmapMainPanel.sm_mainControl as SM_SocialMapMainPanel
                    ).sm_currentImporter.sm_showWaterMarkOnExports;
                }

                return _sm_useWaterMark;
            }
            set
            {
                _sm_useWaterMark = value;
            }
        }

        /// <summary>
        /// gets possible file extensions as a List off FileExtensionData
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public List<FileExtensionData> sm_extensions
        {
            get
            {
                return null;
            } // get
        } // sm_extensions

        /// <summary>
        /// Gets extension wize pages
        /// </summary>
        public List<SM_WizardPage> sm_wizardPages
        {
            get
            {
                // The wizard page registers this exporter as its finish listener, so finishing the
                // wizard reaches sm_finishWizard and prints a page.
                if( _wizardPages == null )
                {
                    _wizardPages = new List<SM_WizardPage>();

                    if( listpage == null )
                    {
                        listpage = new SM_WizardExporterTabpageList();
                        listpage.sm_addWizardFinishListener( (IWizardFinishListener)this );
                    }
                }

                // The list is rebuilt on every read, so it always holds exactly the one page, even
                // if a caller changed the list it got before.
                _wizardPages.Clear();
                _wizardPages.Add( listpage );

                return _wizardPages;
            }
        }

        public bool sm_showable
        {
            get
            {
                return false;
            }
        }

        public void sm_begin()
        {
            // The work area supplies the base settings, and the lines below overwrite them with
            // this exporter's flags.
            SM_ImageExportInformation exportInformation = sm_socialmapMainPanel.sm_workArea.sm_getImageExportInformation( null );
            // A NaN tension keeps whatever tension the work area supplied.
            if( !float.IsNaN( sm_curveTension ) )
            {
                exportInformation.sm_curveTension = sm_curveTension;
            }
            exportInformation.sm_drawApplicationImageAsWaterMark = false;
            exportInformation.sm_drawApplicationNameAsWaterMark = sm_useWaterMark;
            exportInformation.sm_drawGenerationLines = sm_showGenerationLinesOnPicture;
            exportInformation.sm_drawBorder = sm_showBorder;
            // Clearing the name leaves no user name for the image to show.
            if( !sm_showUsernameOnPicture )
            {
                exportInformation.sm_userName = string.Empty;
            }

            // The bar first counts one step for rendering. It then restarts with Length + 2 steps:
            // one below, one per page drawn in sm_save and one in sm_end. For example, 3 images
            // give 5 steps: 1 + 3 + 1.
            sm_window.sm_progressBar.start( 1 );

            _sm_metaFiles = sm_socialmapMainPanel.sm_workArea.sm_getImage( false, exportInformation );

            sm_window.sm_progressBar.step();
            sm_window.sm_progressBar.start( _sm_metaFiles.Length + 2 );

            // A new list per job makes printing start again from the first image.
            _StillPrinted = new List<int>();
            sm_window.sm_progressBar.step();

            exportInformation = null;
        }

        public void sm_end()
        {
            sm_window.sm_progressBar.step();
            sm_window.sm_progressBar.end();

            _sm_metaFiles = null;
            _StillPrinted = null;
        }

        public void sm_save()
        {
            // Without page arguments there is no Graphics to draw on, so the call fails early.
            if( _PrintPageEventArgs == null )
            {
                throw new NullReferenceException( "the PrintPageEventArgs is null" );
            }

            GraphicFunctions.setHighQuality( _PrintPageEventArgs.Graphics );

            // Only the first image not yet printed is drawn, and the method then returns, so each
            // call fills exactly one page.
            for( int i = 0; i < _sm_metaFiles.Length; i++ )
            {
                if( !_StillPrinted.Contains( _sm_metaFiles[i].GetHashCode() ) )
                {
                    Rectangle source = new Rectangle( 0, 0, _sm_metaFiles[i].Width, _sm_metaFiles[i].Height );

                    int width = 0;
                    int height = 0;

                    int x = 0;
                    int y = 0;

                    // The image is fitted to the margin width while keeping its aspect ratio, and
                    // is fitted to the height instead if it comes out too tall. With margins
                    // 700x1000 and a 1000x2000 source, the height would be 1400. That exceeds
                    // 1000, so the size becomes 500x1000.
                    width = _PrintPageEventArgs.MarginBounds.Width;
                    height = ( (int)( ( (float)width / (float)source.Width ) * source.Height ) );

                    if( height > _PrintPageEventArgs.MarginBounds.Height )
                    {
                        height = _PrintPageEventArgs.MarginBounds.Height;
                        width = ( (int)( ( (float)height / (float)source.Height ) * source.Width ) );
                    }
                    x = _PrintPageEventArgs.MarginBounds.Location.X;
                    y = _PrintPageEventArgs.MarginBounds.Location.Y;

                    // The image is centered inside the margins only in landscape; in portrait it
                    // stays at the top-left margin corner.
                    if( _PrintPageEventArgs.PageSettings.Landscape )
                    {
                        x += ( _PrintPageEventArgs.MarginBounds.Width - width ) / 2;
                        y += ( _PrintPageEventArgs.MarginBounds.Height - height ) / 2;
                    }

                    Rectangle target = new Rectangle( x, y, width, height );

                    _PrintPageEventArgs.Graphics.DrawImage( _sm_metaFiles[i], target );

                    _StillPrinted.Add( _sm_metaFiles[i].GetHashCode() );
                    sm_window.sm_progressBar.step();
                    // This asks for another page unless this image has the last index. With 3
                    // images, drawing index 2 sets it to false.
                    _PrintPageEventArgs.HasMorePages = ( ( _sm_metaFiles.Length - 1 ) > i );
                    return;
                }   // was not already printed
            }   // loop trough all pictures
        }

        /// <summary>
        /// gets or sets the exporters data for beeing processed
        /// </summary>
        public object sm_data
        {
            get
            {
                return _PrintPageEventArgs;
            }
            set
            {
                // Values of any other type are ignored, and the previous page arguments stay in
                // use.
                if( value is PrintPageEventArgs )
                {
                    _PrintPageEventArgs = value as PrintPageEventArgs;
                }
            }
        }

        /// <summary>
        /// gets the exporter name
        /// </summary>
        public string sm_exporterName
        {
            get
            {
                return "socialmap-print-exporter";
            }
        }

        /// <summary>
        /// gets the exporter description
        /// </summary>
        public string sm_exporterDescription
        {
            get
            {
                return "print to printer";
            }
        }

        public SM_Window sm_window
        {
            get
            {
                return _sm_window;
            }
            set
            {
                _sm_window = value;
            }
        }
        #endregion

        #region IPlugin Member
        public System.Version minimumCoreVersion
        {
            get { return new Version(2, 1, 0, 1660); }
        }

        public string name
        {
            get { return "socialmap-print-exporter"; }
        }

        void IDisposable.Dispose()
        {
        }
        #endregion

        #region IWizardFinishListener Members

        /// <summary>
        /// Prints one page with the PrintPageEventArgs last set through sm_data, and always reports
        /// success.
        /// </summary>
        public bool sm_finishWizard()
        {
            sm_save();
            return true;
        }
        #endregion  // IWizardFinishListener Members
    }   // SM_SocialMapPrintExporter
}
