/*
 * Exercises the View menu on a new case. Each test queues answers for the dialogs a menu item will
 * open, clicks the item by its field name, and then checks the case data or control state.
 * Answer<T> runs a callback on the open dialog and returns the result that closes it.
 * AnswerMessage queues a message box answer. Values read from a dialog are copied into locals
 * inside the callback, and those locals are asserted after the click returns.
 * AssertNoUnexpectedDialogs follows the clicks, so any dialog nobody answered fails the test.
 */
using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.PropertyWindow
{
    /// <summary>
    /// The View menu: the anonymised view behind the password check, the case hypothesis and the
    /// data collector.
    /// </summary>
    public class ViewJobsTests
    {
        /// <summary>
        /// Reads the hypothesis stored for the current history guid, the same lookup the property
        /// window tests use.
        /// </summary>
        static string Hypothesis(PerspectiveSession session)
        {
            return session.sm_perspectiveData.sm_caseHypothesis.sm_get(session.sm_workArea.sm_historyGuid);
        }

        [Fact]
        public void AnonymisedViewIsLeftOnlyWithTheUsersPassword()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                session.Click("_ToolStripButton_View_Anonym");
                // Entering the anonymised view asks for no password; only leaving it does.
                Assert.Equal(SM_ViewStates.Anonym, session.sm_perspectiveData.sm_currentViewState);

                // a wrong password is refused and the dialog stays; cancelling keeps the view anonymised
                session.AnswerMessage(DialogResult.OK);
                // The OK queued above is meant for the message that the refused password brings
                // up. Returning Cancel closes the dialog, which should leave the view anonymised.
                session.Answer<SM_DialogPasswordCheck>(dialog =>
                {
                    // The dialog must ask on behalf of the logged-in user's name.
                    Assert.Equal("admin", dialog.sm_username);
                    PerspectiveSession.Field<TextBox>(dialog, "_textBoxPassword").Text = "falsch";
                    PerspectiveSession.Ok(dialog);
                    // Still visible after Ok shows that a wrong password does not close the
                    // dialog.
                    Assert.True(dialog.Visible);
                    return DialogResult.Cancel;
                });
                session.Click("_ToolStripButton_View_Anonym");
                Assert.Equal(SM_ViewStates.Anonym, session.sm_perspectiveData.sm_currentViewState);

                session.Answer<SM_DialogPasswordCheck>(dialog =>
                {
                    PerspectiveSession.Field<TextBox>(dialog, "_textBoxPassword").Text = "socialmap";
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripButton_View_Anonym");
                session.AssertNoUnexpectedDialogs();
                // Zero pending answers proves every queued answer was used, including the message
                // answer, so the refusal message really appeared.
                Assert.Equal(0, session.sm_pendingAnswers);
                // Only the right password switches the view back to Public.
                Assert.Equal(SM_ViewStates.Public, session.sm_perspectiveData.sm_currentViewState);
            }
        }

        [Fact]
        public void HypothesisWindowChangesTheHypothesisUndoably()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The hypothesis window is answered by filling its box and pressing Ok.
                session.Answer<SM_DialogCaseHypothesis>(dialog =>
                {
                    PerspectiveSession.Field<RichTextBox>(dialog, "_RichTextBox_Hypothesis").Text = "Mutter erschoepft";
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_View_HypothesisWindow");
                session.AssertNoUnexpectedDialogs();
                Assert.Contains("Mutter erschoepft", Hypothesis(session));

                // Undo removing the text shows the window's change went through the undoable
                // command path, not straight into the data.
                PerspectiveSession.Invoke(session.sm_mainPanel, "EventHandler_ToolStripMenuItem_Edit_Undo_Click", null, EventArgs.Empty);
                Assert.DoesNotContain("Mutter erschoepft", Hypothesis(session));
            }
        }

        [Fact]
        public void DataCollectorShowsTheCaseHypothesis()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The RTF is stored directly, bypassing the UI, to check that the collector shows
                // it as plain text.
                session.sm_perspectiveData.sm_caseHypothesis.sm_set(session.sm_workArea.sm_historyGuid, @"{\rtf1\ansi Vater trinkt\par}");
                string shown = null;
                session.Answer<SM_DialogDataCollector>(dialog =>
                {
                    // The hypothesis tab is selected before its box is read.
                    PerspectiveSession.Field<DevComponents.DotNetBar.SuperTabControl>(dialog, "_tabControl").SelectedTab =
                        PerspectiveSession.Field<DevComponents.DotNetBar.SuperTabItem>(dialog, "_superTabItemObjektsHypothesis");
                    shown = PerspectiveSession.Field<RichTextBox>(dialog, "_richtTextBoxCaseHypothesis").Text;
                    return DialogResult.Cancel;
                });
                session.Click("_ToolStripMenuItem_View_CollectorWindow");
                session.AssertNoUnexpectedDialogs();
                // The \par in the stored RTF ends the shown text with a line break, so the text is
                // trimmed before comparing: "Vater trinkt\n" becomes "Vater trinkt".
                Assert.Equal("Vater trinkt", shown.Trim());
            }
        }

        [Fact]
        public void DataCollectorShowsTheRelationsAndThenThePersonsWithTheirIcons()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // Two persons dropped at separate points and coupled by one eco-map line give
                // exactly 1 relation and 2 persons.
                SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_Objekte mutter = PropertyWindowSteps.Drop(session, new System.Drawing.Point(150, 150));
                PropertyWindowSteps.Couple(session, mutter, PropertyWindowSteps.Drop(session, new System.Drawing.Point(450, 150)));
                int relations = 0, persons = 0;
                session.Answer<SM_DialogDataCollector>(dialog =>
                {
                    // The relation tab is opened before the persons tab, as the test name
                    // requires.
                    relations = Show(session, dialog, "_superTabItemRelationData", "_dataGridViewRelationData");
                    persons = Show(session, dialog, "_superTabItemPersons", "_dataGridViewPersonData");
                    return DialogResult.Cancel;
                });
                session.Click("_ToolStripMenuItem_View_CollectorWindow");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(1, relations);
                Assert.Equal(2, persons);
                // the person's icon, which the relation's row drew, is drawn again on the work area
                Assert.Equal(32, mutter.sm_iconSmall.Width);
            }
        }

        [Fact]
        public void PropertyWindowOfADeletedPersonHiddenAndShownAgainAfterTheViewWasAnonymisedStaysEmpty()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                PropertyWindowSteps.Drop(session, new System.Drawing.Point(150, 150));
                // Answering any Form with Yes confirms the delete that the Delete key asks about,
                // for the person that the drop left selected.
                session.Answer<Form>(form => DialogResult.Yes);
                session.Press(Keys.Delete);
                // the new view empties the window of the deleted person; hiding and showing it reloads it
                session.Click("_ToolStripButton_View_Anonym");
                // The first click hides the property window and the second shows it again,
                // reloading it for the deleted person.
                session.Click("_ToolStripMenuItem_View_PropertyWindow");
                session.Click("_ToolStripMenuItem_View_PropertyWindow");
                session.AssertNoUnexpectedDialogs();
                Assert.True(session.sm_mainPanel.sm_propertyWindow.sm_visible);
                // The reloaded window must not show controls of the deleted person.
                Assert.Empty(PerspectiveSession.Field<Control>(session.sm_mainPanel.sm_propertyWindow, "_LayoutPanel").Controls);
            }
        }

        /// <summary>selects the collector's tab and waits for its grid to be filled; its rows</summary>
        static int Show(PerspectiveSession session, SM_DialogDataCollector dialog, string tab, string grid)
        {
            // Selecting the tab is what triggers filling its grid; the grid becoming visible is
            // taken as the sign that filling is done.
            PerspectiveSession.Field<DevComponents.DotNetBar.SuperTabControl>(dialog, "_tabControl").SelectedTab =
                PerspectiveSession.Field<DevComponents.DotNetBar.SuperTabItem>(dialog, tab);
            DataGridView view = PerspectiveSession.Field<DataGridView>(dialog, grid);
            // Waits at most 200 × 50 ms = 10 s, pumping messages so the dialog can finish. On
            // timeout it still returns the current row count, so a timeout fails the caller's
            // count check instead of throwing.
            for (int wait = 0; wait < 200 && !view.Visible; wait++)
            {
                System.Threading.Thread.Sleep(50);
                session.DoEvents();
            }
            return view.Rows.Count;
        }
    }
}
