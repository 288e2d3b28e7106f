/*
 * Drives the case commands of the perspective's menu through a scripted session. Each test starts
 * a session, queues answers for the dialogs a command will open (file choosers, save, properties,
 * messages), then clicks a menu item or presses a key. It checks the case model, the work area and
 * the file written. Helpers build a saved case with one object and a hypothesis, and reopen a case
 * from its file so a test can see what was actually stored. The case file path is unique per test
 * instance and is deleted in Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Cases
{
    /// <summary>
    /// Cases from the perspective's menu: new, save, save under another name, open, properties,
    /// close.
    /// </summary>
    public class CaseJobsTests : IDisposable
    {
        /// <summary>
        /// These two role keys are compared with the roles read back from the file in the
        /// access-control test, in the order OWNER then READER.
        /// </summary>
        const string OWNER = "8C7D2D2A-EBF5-46C5-951D-3C65399D6B08";
        const string READER = "49c40ae3-c587-4cb1-982e-33c4380a5806";
        /// <summary>
        /// File.Delete does not throw when the file does not exist, so tests that never save still
        /// dispose cleanly.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-case-" + Guid.NewGuid() + ".socialmap");

        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Queues an answer for the next save dialog: it types the notice into the history
        /// information box and presses OK itself.
        /// </summary>
        static void AnswerSave(PerspectiveSession session, string notice)
        {
            session.Answer<SM_DialogCaseSave>(dialog =>
            {
                PerspectiveSession.Field<Control>(dialog, "_TextBoxHistoryInformation").Text = notice;
                PerspectiveSession.Ok(dialog);
                return DialogResult.None;
            });
        }

        [Fact]
        public void NewCaseShowsItsWorkSurface()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_CaseModel caseModel = session.NewCase("Familie Muster", "A-1");
                Assert.Equal("Familie Muster", caseModel.sm_name);
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);
                // The work area holds the new case's key, which shows the surface was opened for
                // this case.
                Assert.Equal(caseModel.sm_guid, session.sm_workArea.sm_caseGuid);
            }
        }

        [Fact]
        public void CtrlSSavesTheNewCaseToTheChosenFile()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // the case menu was opened for New, before the case existed
                session.NewCase("Familie Muster", "A-1");
                // an unset phase leaves the save dialog's phase box without a selection
                session.sm_mainPanel.sm_historyModel.sm_phase = null;
                // The file answer and the save answer are queued in the order the save asks for
                // them: the file first, then the notice.
                session.AnswerFile(_file);
                AnswerSave(session, "erstes Gespräch");
                session.Press(Keys.Control | Keys.S);
                session.AssertNoUnexpectedDialogs();
                // Zero pending answers shows that both queued dialogs actually appeared and were
                // answered.
                Assert.Equal(0, session.sm_pendingAnswers);
                Assert.True(File.Exists(_file));
                Assert.True(session.sm_workArea.sm_isSaved);
            }
        }

        /// <summary>a new case with a person and a hypothesis, saved to the file</summary>
        SM_CaseModel SavedCase(PerspectiveSession session)
        {
            SM_CaseModel caseModel = session.NewCase("Familie Muster", "A-1");
            // Dropping at (120, 90) puts one object on the surface, which the reopen test expects
            // to find as the only object.
            session.DropObject(new System.Drawing.Point(120, 90));
            // The hypothesis is stored under the current history key, which is how the reopen test
            // reads it back.
            session.sm_perspectiveData.sm_caseHypothesis.sm_set(session.sm_workArea.sm_historyGuid, "Vater trinkt");
            session.AnswerFile(_file);
            AnswerSave(session, "erstes Gespräch");
            // The file is chosen through the queued file answer, which is why the test asserts it
            // exists right after the click.
            session.Click("_ToolStripMenuItem_Case_Save_Local");
            Assert.True(File.Exists(_file));
            return caseModel;
        }

        [Fact]
        public void ACaseClosedAndOpenedFromItsFileHasItsContent()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_CaseModel saved = SavedCase(session);
                session.Click("_ToolStripMenuItem_Project_Close");
                Assert.False(session.sm_mainPanel.sm_isCaseOpen);

                session.AnswerFile(_file);
                session.Click("_ToolStripMenuItem_Case_Open_Local");
                session.AssertNoUnexpectedDialogs();
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);
                SM_CaseModel opened = session.sm_mainPanel.sm_caseModel;
                Assert.Equal(saved.sm_guid, opened.sm_guid);
                Assert.Equal("Familie Muster", opened.sm_name);
                Assert.Equal("A-1", opened.sm_recordKey);
                Assert.Equal("erstes Gespräch", session.sm_mainPanel.sm_historyModel.sm_saveNotice);
                // The hypothesis is read under the history key of the reopened case, so it must
                // have come from the file.
                Assert.Equal("Vater trinkt", session.sm_perspectiveData.sm_caseHypothesis.sm_get(session.sm_workArea.sm_historyGuid));
                Assert.Single(session.sm_perspectiveData.sm_objektsData.sm_objekts);
                // The reloaded object control is placed on the work area's tab page, not merely
                // present in the data.
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, session.sm_perspectiveData.sm_objektsData.sm_objekts[0].Parent);
            }
        }

        /// <summary>closes the case and opens it again from its file</summary>
        static SM_CaseModel Reopen(PerspectiveSession session, string file)
        {
            // The case is closed with no answer queued for a prompt, and the next line checks that
            // it closed.
            session.Click("_ToolStripMenuItem_Project_Close");
            Assert.False(session.sm_mainPanel.sm_isCaseOpen);
            session.AnswerFile(file);
            session.Click("_ToolStripMenuItem_Case_Open_Local");
            session.AssertNoUnexpectedDialogs();
            Assert.True(session.sm_mainPanel.sm_isCaseOpen);
            return session.sm_mainPanel.sm_caseModel;
        }

        [Fact]
        public void CasePropertiesRenameASavedCaseInItsFile()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SavedCase(session);
                // The properties dialog is opened by the Rename menu item; the handler sets both
                // the name and the record key.
                session.Answer<SM_DialogCaseProperties>(dialog =>
                {
                    PerspectiveSession.Field<Control>(dialog, "_textBoxCaseName").Text = "Familie Beispiel";
                    PerspectiveSession.Field<Control>(dialog, "_textBoxRecordKey").Text = "B-2";
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Project_CurrentProject_Rename");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal("Familie Beispiel", session.sm_mainPanel.sm_caseModel.sm_name);

                // Reopening shows the rename was written to the file, not only to the model in
                // memory.
                SM_CaseModel opened = Reopen(session, _file);
                Assert.Equal("Familie Beispiel", opened.sm_name);
                Assert.Equal("B-2", opened.sm_recordKey);
            }
        }

        [Fact]
        public void AccessControlGivesTheUserAnotherRoleOnTheSavedCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SavedCase(session);
                // The edit-rights button opens the access-control dialog from inside the
                // properties dialog, so its answer is queued second, in the order the dialogs
                // open.
                session.Answer<SM_DialogCaseProperties>(dialog =>
                {
                    ListView users = PerspectiveSession.Field<ListView>(dialog, "_listViewAccessControl");
                    users.Items[PerspectiveSession.ADMIN].Selected = true;
                    PerspectiveSession.Field<Button>(dialog, "_buttonEditRights").PerformClick();
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Answer<SM_DialogCaseAccessControlEdit>(dialog =>
                {
                    // Items are looked up by role key; checking READER adds that role to the
                    // selected user.
                    PerspectiveSession.Field<ListView>(dialog, "_listViewRoles").Items[READER].Checked = true;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Project_CurrentProject_Rename");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(0, session.sm_pendingAnswers);

                SM_CaseModel opened = Reopen(session, _file);
                // The user keeps the OWNER role and gains READER, both read from the reopened
                // file.
                Assert.Equal(new[] { OWNER, READER }, opened.sm_getAccessControlForUser(PerspectiveSession.ADMIN).sm_caseRoles.ConvertAll(role => role.sm_guid).ToArray());
            }
        }

        [Fact]
        public void ClosingAChangedCaseAsksCancelKeepsItOpenNoClosesItUnsaved()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The changed flag is set directly, so closing must ask about the unsaved changes.
                session.sm_workArea.sm_isChangedContent = true;

                // Cancel to the prompt leaves the case open; the second attempt answers No and
                // closes it without saving.
                session.AnswerMessage(DialogResult.Cancel);
                session.Click("_ToolStripMenuItem_Project_Close");
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);

                session.AnswerMessage(DialogResult.No);
                session.Click("_ToolStripMenuItem_Project_Close");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(0, session.sm_pendingAnswers);
                Assert.False(session.sm_mainPanel.sm_isCaseOpen);
                Assert.False(session.sm_mainPanel.sm_showSurface);
                // A close without saving also hides the surface and drops the case model.
                Assert.Null(session.sm_mainPanel.sm_caseModel);
            }
        }

        [Fact]
        public void CancelOnExitWithAChangedCaseKeepsTheProgramAndTheCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                session.sm_workArea.sm_isChangedContent = true;

                session.AnswerMessage(DialogResult.Cancel);
                // Cancel to the unsaved-changes prompt on exit keeps the window, the logon, the
                // open case and its changed flag.
                session.Click("_ToolStripMenuItem_Project_ApplicationExit");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(0, session.sm_pendingAnswers);
                Assert.True(session.sm_window.Visible);
                Assert.True(session.sm_data.sm_userData.SM_UserAngemeldet());
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);
                Assert.True(session.sm_workArea.sm_isChangedContent);
            }
        }

        [Fact]
        public void SaveUnderAnotherNameMovesTheCaseToTheNewFileAndSavesThereLater()
        {
            string other = Path.Combine(Path.GetTempPath(), "socialmap-case-" + Guid.NewGuid() + ".socialmap");
            try
            {
                using (PerspectiveSession session = PerspectiveSession.Start())
                {
                    SM_CaseModel saved = SavedCase(session);
                    session.AnswerFile(other);
                    AnswerSave(session, "zweites Gespräch");
                    session.Click("_ToolStripMenuItem_Case_Save_LocalUnder");
                    Assert.True(File.Exists(other));
                    // After Save As, the connector's file points at the new file, which later
                    // plain saves use.
                    Assert.Equal(other, session.sm_perspectiveData.sm_connectorData.sm_flatFile);

                    // a later save goes to the new file without asking for one
                    DateTime written = File.GetLastWriteTimeUtc(other);
                    // The pause lets the second write get a later timestamp even where the file
                    // system stores write times coarsely.
                    System.Threading.Thread.Sleep(1100);
                    AnswerSave(session, "drittes Gespräch");
                    // No file answer is queued, so a file dialog here would count as unexpected,
                    // and none appears.
                    session.Click("_ToolStripMenuItem_Case_Save_Local");
                    session.AssertNoUnexpectedDialogs();
                    Assert.Equal(0, session.sm_pendingAnswers);
                    Assert.True(File.GetLastWriteTimeUtc(other) > written);

                    SM_CaseModel opened = Reopen(session, other);
                    Assert.Equal(saved.sm_guid, opened.sm_guid);
                    Assert.Equal("drittes Gespräch", session.sm_mainPanel.sm_historyModel.sm_saveNotice);
                }
            }
            finally
            {
                File.Delete(other);
            }
        }

        [Fact]
        public void ASaveAfterAFailedSaveFollowsTheLastSavedHistory()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SavedCase(session);
                Reopen(session, _file);
                // The history key after reopening is the last history that was saved successfully.
                string saved = session.sm_workArea.sm_historyGuid;
                // another program holds the file open: the save fails and its error is shown
                using (File.Open(_file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    AnswerSave(session, "zweites Gespräch");
                    session.Answer<SM_DialogException>(dialog => DialogResult.OK);
                    session.Click("_ToolStripMenuItem_Case_Save_Local");
                }
                AnswerSave(session, "drittes Gespräch");
                session.Click("_ToolStripMenuItem_Case_Save_Local");

                Reopen(session, _file);
                Assert.Equal(0, session.sm_pendingAnswers);
                Assert.Equal("drittes Gespräch", session.sm_mainPanel.sm_historyModel.sm_saveNotice);
                // The history saved last has as its parent the history saved before the failure,
                // so the failed save left no history in the chain. The key is inserted into the
                // filter text by concatenation.
                Assert.Equal(saved, session.sm_perspectiveData.sm_elementData.Tables["history"].Select("guid = '" + session.sm_workArea.sm_historyGuid + "'")[0]["fk_history"]);
            }
        }

        [Fact]
        public void ANewCaseCannotTakeTheNameOfTheCaseInTheFile()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_CaseModel saved = SavedCase(session);
                session.Answer<SM_DialogCaseNew>(dialog =>
                {
                    // The name matches the case already in the file, so pressing OK gives a
                    // warning instead of creating the case.
                    PerspectiveSession.Field<Control>(dialog, "_textboxCaseName").Text = "Familie Muster";
                    PerspectiveSession.Field<Control>(dialog, "_textBoxRecordKey").Text = "C-3";
                    PerspectiveSession.Ok(dialog);
                    // the dialog is still open after its warning
                    return dialog.Visible ? DialogResult.Cancel : DialogResult.None;
                });
                // This answers the name-exists warning raised from inside the new-case dialog.
                session.AnswerMessage(DialogResult.OK);
                session.Click("_ToolStripMenuItem_Project_New");
                session.AssertNoUnexpectedDialogs();
                // The warning is identified by its localized text, looked up with the same
                // language key the program uses.
                Assert.Contains(session.sm_answeredDialogs, dialog => dialog.EndsWith(Language.GetText("socialmap.newcasewindow.messages.casename_exists")));
                // The current case is still the very same model instance, so no new case replaced
                // it.
                Assert.Same(saved, session.sm_mainPanel.sm_caseModel);
            }
        }

        [Fact]
        public void ACaseSavedToTheNetworkIsOpenedFromThere()
        {
            string store = Path.Combine(Path.GetTempPath(), "socialmap-network-" + Guid.NewGuid() + ".socialmap");
            try
            {
                using (PerspectiveSession session = PerspectiveSession.Start())
                {
                    // Logging on points the flat-file connector at the store file, which becomes
                    // the network location.
                    NetworkConnector.LoginOn(session, store);
                    Assert.True(session.sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector);
                    SM_CaseModel saved = session.NewCase("Familie Muster", "A-1");
                    AnswerSave(session, "im Netz");
                    session.Click("_ToolStripMenuItem_Case_Save_Network");
                    session.AssertNoUnexpectedDialogs();
                    Assert.True(File.Exists(store));
                    // The case went only to the store, never to the local case file.
                    Assert.False(File.Exists(_file));
                    session.Click("_ToolStripMenuItem_Project_Close");

                    session.Answer<SM_DialogCaseOpen2>(dialog =>
                    {
                        TreeView cases = PerspectiveSession.Field<TreeView>(dialog, "_treeViewCases");
                        // Tree nodes are keyed by case key, so the saved case's node can be
                        // selected directly.
                        cases.SelectedNode = cases.Nodes[saved.sm_guid];
                        PerspectiveSession.Ok(dialog);
                        return DialogResult.None;
                    });
                    session.Click("_ToolStripMenuItem_Case_Open_Network");
                    session.AssertNoUnexpectedDialogs();
                    Assert.Equal(0, session.sm_pendingAnswers);
                    Assert.Equal(saved.sm_guid, session.sm_mainPanel.sm_caseModel.sm_guid);
                    Assert.Equal("Familie Muster", session.sm_mainPanel.sm_caseModel.sm_name);
                    Assert.Equal("im Netz", session.sm_mainPanel.sm_historyModel.sm_saveNotice);
                }
            }
            finally
            {
                File.Delete(store);
            }
        }
    }
}
