/*
 * Drives the property window's controls on a new case and checks what reaches the case data. One
 * test types a hypothesis into the hypothesis entry's rich text box, then undoes and redoes it
 * through the main panel's Edit handlers. The other attaches a text file through the document
 * view, saves and reopens the case, checks the stored document row, and deletes it, answering the
 * confirmation with Yes. Helpers reach private fields and handlers by name through
 * PerspectiveSession.Field and Invoke. xUnit makes a new instance per test, so each test gets its
 * own temporary paths, which Dispose removes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.PropertyWindow
{
    /// <summary>
    /// The property window of the work area: the case hypothesis and the documents of the history,
    /// as its controls write them to the case.
    /// </summary>
    public class PropertyWindowJobsTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps repeated or parallel runs apart. Reopen saves the case here, and
        /// File.Delete does not throw in the hypothesis test, where neither file is created.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-case-" + Guid.NewGuid() + ".socialmap");
        readonly string _document = Path.Combine(Path.GetTempPath(), "bericht-" + Guid.NewGuid() + ".txt");

        public void Dispose()
        {
            File.Delete(_file);
            File.Delete(_document);
        }

        /// <summary>
        /// The document view is the private _DocumentView field of the document entry, and Entry
        /// fails the test if that entry is not shown.
        /// </summary>
        static SM_DocumentView DocumentView(PerspectiveSession session)
        {
            return PerspectiveSession.Field<SM_DocumentView>(PropertyWindowSteps.Entry<SM_PropertyWindowDocumentView>(session), "_DocumentView");
        }

        /// <summary>the file chosen in the document view and taken in with its save button</summary>
        static void Attach(SM_DocumentView view, string file)
        {
            // Fills the address box as if a file had been picked, then calls the save handler with
            // a null sender, so the handler must not depend on its sender.
            PerspectiveSession.Field<TextBox>(view, "SM_AdressTextBox").Text = file;
            PerspectiveSession.Invoke(view, "EventHandler_SaveButton_Click", null, EventArgs.Empty);
        }

        static string Hypothesis(PerspectiveSession session)
        {
            // The hypothesis is stored per history, keyed by the work area's current history guid.
            return session.sm_perspectiveData.sm_caseHypothesis.sm_get(session.sm_workArea.sm_historyGuid);
        }

        [Fact]
        public void HypothesisTypedInThePropertyWindowReachesTheCaseAndIsUndone()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                RichTextBox box = PerspectiveSession.Field<RichTextBox>(PropertyWindowSteps.Entry<SM_PropertyWindowCaseHypothesis>(session), "_richTextBox");
                Assert.False(box.ReadOnly);

                // No save step follows, so the text must reach the case through the box's own
                // change handling.
                box.Text = "Vater trinkt";
                Assert.Contains("Vater trinkt", Hypothesis(session));

                // Undo removing the text, and Redo bringing it back, show that the edit went
                // through the undoable command path.
                PerspectiveSession.Invoke(session.sm_mainPanel, "EventHandler_ToolStripMenuItem_Edit_Undo_Click", null, EventArgs.Empty);
                Assert.DoesNotContain("Vater trinkt", Hypothesis(session));
                PerspectiveSession.Invoke(session.sm_mainPanel, "EventHandler_ToolStripMenuItem_Edit_Redo_Click", null, EventArgs.Empty);
                Assert.Contains("Vater trinkt", Hypothesis(session));
            }
        }

        [Fact]
        public void DocumentAttachedToTheHistoryIsSavedWithItsContentAndDeleted()
        {
            // The content is written before the session starts, so the attach step reads it from
            // disk.
            File.WriteAllText(_document, "Bericht vom Hausbesuch");
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                Attach(DocumentView(session), _document);
                // After the save and reopen, the checks below run on rows loaded from the file,
                // not on the rows created in memory.
                PropertyWindowSteps.Reopen(session, _file);

                // Select() with no filter returns every row, so Single also rules out a duplicate
                // document.
                DataRow[] documents = session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.documents.ToString()].Select();
                Assert.Single(documents);
                Assert.Equal(session.sm_workArea.sm_historyGuid, documents[0]["fk_history"]);
                // Name and extension are stored apart, without the dot: "<name>.txt" is kept as
                // filename "<name>" and extension "txt".
                Assert.Equal(Path.GetFileNameWithoutExtension(_document) + ".txt", documents[0]["filename"] + "." + documents[0]["extension"]);
                // The content is stored as Base64 of the file's UTF-8 bytes.
                Assert.Equal("Bericht vom Hausbesuch", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(documents[0]["content"].ToString())));

                SM_DocumentView view = DocumentView(session);
                SM_DocumentEntry entry = PerspectiveSession.Field<Panel>(view, "_FlowLayoutPanelEntries").Controls.OfType<SM_DocumentEntry>().Single();
                // The Yes is queued before the click, because the delete handler asks for
                // confirmation while it runs.
                session.AnswerMessage(DialogResult.Yes);
                PerspectiveSession.Invoke(entry, "EventHandler_ButtonDelete_Click", null, EventArgs.Empty);
                session.AssertNoUnexpectedDialogs();
                Assert.Empty(session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.documents.ToString()].Select());
                // Besides the data row, the view's own row count must drop to 0.
                Assert.Equal(0, view.SM_RowCount);
            }
        }
    }
}
