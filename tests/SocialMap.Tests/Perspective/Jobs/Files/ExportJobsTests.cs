using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Exporter;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Files
{
    /// <summary>
    /// Export of the open case through the export wizard: as image, as PDF.
    /// </summary>
    public class ExportJobsTests : IDisposable
    {
        /// <summary>
        /// Each test has its own folder, deleted with all its contents in Dispose.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "socialmap-export-" + Guid.NewGuid());

        public ExportJobsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Project → Import/Export → Export: the wizard's exporter of this type, the work area page,
        /// the file; Finish.
        /// </summary>
        static void Export<T>(PerspectiveSession session, string file)
        {
            // Queues the answer to the export wizard that the menu item opens below.
            session.Answer<SM_Wizard>(wizard =>
            {
                ListBox exporters = PerspectiveSession.Field<ListBox>(wizard.sm_currentPage, "_ListBoxExporter");
                for (int i = 0; i < exporters.Items.Count; i++)
                {
                    // There is no break, so if several exporters are of type T the last one is
                    // selected.
                    if (exporters.Items[i] is T)
                    {
                        exporters.SelectedIndex = i;
                    }
                }
                // The Next handler is called directly. The cast below fails unless the wizard has
                // moved on to the page list.
                PerspectiveSession.Invoke(wizard, "sm_nextButton_Click", wizard, EventArgs.Empty);
                SM_WizardExporterTabpageList pages = (SM_WizardExporterTabpageList)wizard.sm_currentPage;
                // The first page of the list is the work area page.
                PerspectiveSession.Field<ListBox>(pages, "_ListBoxTabPages").SetSelected(0, true);
                PerspectiveSession.Field<Control>(pages, "sm_fileChooserBox").Text = file;
                // OK on the wizard is Finish, which writes the file.
                PerspectiveSession.Ok(wizard);
                return DialogResult.None;
            });
            session.Click("_ToolStripMenuItem_Project_ImportExport_Export");
            session.AssertNoUnexpectedDialogs();
            Assert.Equal(0, session.sm_pendingAnswers);
        }

        [Fact]
        public void ExportAsImageWritesThePageInTheFormatOfTheFileName()
        {
            string file = Path.Combine(_folder, "Familie Muster.jpg");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                session.DropObject(new Point(120, 90));
                Export<SM_SocialMapImageExporter>(session, file);
            }
            // The file is read only after the session has been disposed.
            using (Image image = Image.FromFile(file))
            {
                // The format is checked by the image's content, not by the file extension.
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                // The exported page is wider than it is high.
                Assert.True(image.Width > image.Height);
            }
        }

        [Fact]
        public void ExportAsPdfWritesOneLandscapePagePerWorkAreaPage()
        {
            string file = Path.Combine(_folder, "Familie Muster.pdf");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                session.DropObject(new Point(120, 90));
                Export<SM_SocialMapPdfExporter>(session, file);
            }
            // Import mode opens the document for reading its pages only.
            using (PdfSharp.Pdf.PdfDocument pdf = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                // The case has one work area page, so the PDF has one page.
                Assert.Equal(1, pdf.PageCount);
                Assert.True(pdf.Pages[0].Width.Point > pdf.Pages[0].Height.Point);
            }
        }
    }
}
