/*
 * Shows the two case dialogs modelessly, with no taskbar entry, and calls their private
 * sm_onOkButtonClick by reflection. This checks the OK rules without a modal loop. Case gives the
 * histories creation dates one day apart in argument order, so the last GUID passed is the newest.
 * The open-case tests cover preselection, the choice of the newest history, refusal without a
 * selection and the text filter. The properties tests cover trimming, the three change flags and
 * refusal of a blank record key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Controls
{
    /// <summary>
    /// The rules of the two case dialogs the controls half wrote: which history "open case"
    /// opens, and what "case properties" takes over on OK.
    /// </summary>
    public class CaseDialogsTests
    {
        /// <summary>
        /// Sets up the language instance before any dialog is created in a test.
        /// </summary>
        public CaseDialogsTests()
        {
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null and the
        /// call throw, and a wrong type makes the cast throw.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// The handler's bool result says whether the dialog accepted its input; the tests assert
        /// it directly.
        /// </summary>
        static bool Ok(Form dialog)
        {
            return (bool)dialog.GetType().GetMethod("sm_onOkButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
        }

        /// <summary>
        /// History i is dated i days after a fixed start. With "h1-old" and "h1-new", the second
        /// one is therefore the newer.
        /// </summary>
        static SM_CaseModel Case(string guid, string recordKey, string name, params string[] historyGuids)
        {
            SM_CaseModel caseModel = new SM_CaseModel();
            caseModel.sm_guid = guid;
            caseModel.sm_recordKey = recordKey;
            caseModel.sm_caseName = name;
            for (int i = 0; i < historyGuids.Length; i++)
            {
                SM_HistoryModel history = new SM_HistoryModel(caseModel);
                history.sm_guid = historyGuids[i];
                history.sm_creationDate = new DateTime(2020, 1, 1).AddDays(i);
                caseModel.sm_histories.Add(history);
            }
            return caseModel;
        }

        /// <summary>
        /// Case c1 has an older and a newer history, and c2 has one. The tests read the dialog's
        /// tree right after Show and expect it filled with one node per case.
        /// </summary>
        static SM_DialogCaseOpen2 OpenDialog(string caseGuid, string historyGuid)
        {
            SM_DialogCaseOpen2 dialog = new SM_DialogCaseOpen2();
            dialog.sm_cases = new List<SM_CaseModel>
            {
                Case("c1", "A-1", "Familie Muster", "h1-old", "h1-new"),
                Case("c2", "B-2", "Familie Beispiel", "h2")
            };
            dialog.sm_caseGuid = caseGuid;
            dialog.sm_historyGuid = historyGuid;
            dialog.ShowInTaskbar = false;
            dialog.Show();
            return dialog;
        }

        [Fact]
        public void OpenCasePreselectsTheOpenHistoryAndOpensIt()
        {
            using (SM_DialogCaseOpen2 dialog = OpenDialog("c1", "h1-old"))
            {
                Assert.True(Ok(dialog));
                Assert.Equal("c1", dialog.sm_openingCase);
                Assert.Equal("h1-old", dialog.sm_openingHistory);
            }
        }

        [Fact]
        public void OpenCaseOpensTheNewestHistoryOfAChosenCaseAndNothingWithoutAChoice()
        {
            using (SM_DialogCaseOpen2 dialog = OpenDialog(null, null))
            {
                TreeView tree = Field<TreeView>(dialog, "_treeViewCases");
                // With nothing preset and no node selected, OK is refused and no history is
                // chosen.
                Assert.False(Ok(dialog));
                Assert.Null(dialog.sm_openingHistory);

                // Case nodes are keyed by the case GUID, so the node can be picked by "c1".
                tree.SelectedNode = tree.Nodes["c1"];
                Assert.True(Ok(dialog));
                Assert.Equal("c1", dialog.sm_openingCase);
                Assert.Equal("h1-new", dialog.sm_openingHistory);
            }
        }

        [Fact]
        public void OpenCaseFiltersByRecordKeyAndName()
        {
            using (SM_DialogCaseOpen2 dialog = OpenDialog(null, null))
            {
                TreeView tree = Field<TreeView>(dialog, "_treeViewCases");
                Assert.Equal(2, tree.Nodes.Count);

                // The lower-case "beispiel" still matches "Familie Beispiel", so the filter
                // ignores case and leaves only c2.
                Field<TextBox>(dialog, "_textBoxFilter").Text = "beispiel";
                Assert.Single(tree.Nodes.Find("c2", false));
                Assert.Equal(1, tree.Nodes.Count);

                // The filter also matches on the record key: "A-1" leaves only c1.
                Field<TextBox>(dialog, "_textBoxFilter").Text = "A-1";
                Assert.Equal("c1", tree.Nodes[0].Name);
            }
        }

        [Fact]
        public void CasePropertiesTakesTheChangedHeaderAndNoticeAndReportsWhatChanged()
        {
            SM_CaseModel caseModel = Case("c1", "A-1", "Familie Muster", "h1");
            SM_HistoryModel history = caseModel.sm_histories[0];
            history.sm_saveNotice = "erstes Gespräch";

            using (SM_DialogCaseProperties dialog = new SM_DialogCaseProperties())
            {
                dialog.sm_caseController = caseModel;
                dialog.sm_historyController = history;
                dialog.ShowInTaskbar = false;
                dialog.Show();

                // Without the perspective's phases the history part stays read-only.
                Assert.False(Field<Control>(dialog, "_textBoxHistoryNotice").Enabled);

                // Spaces at both ends are trimmed before the name is taken over, as the next
                // asserts show.
                Field<TextBox>(dialog, "_textBoxCaseName").Text = "  Familie Muster-Beispiel ";
                Assert.True(Ok(dialog));
                Assert.True(dialog.sm_isCaseDataChanged);
                // Only the case data flag is set; rights and history count as unchanged.
                Assert.False(dialog.sm_isCaseRightsChanged);
                Assert.False(dialog.sm_isHistoryDataChanged);
                Assert.Equal("Familie Muster-Beispiel", caseModel.sm_caseName);
                Assert.Equal("A-1", caseModel.sm_recordKey);
                Assert.Equal("erstes Gespräch", history.sm_saveNotice);
            }
        }

        [Fact]
        public void CasePropertiesRefusesAnEmptyRecordKeyAndChangesNothingWhenUntouched()
        {
            SM_CaseModel caseModel = Case("c1", "A-1", "Familie Muster", "h1");
            using (SM_DialogCaseProperties dialog = new SM_DialogCaseProperties())
            {
                dialog.sm_caseController = caseModel;
                dialog.ShowInTaskbar = false;
                dialog.Show();

                // OK with nothing edited is accepted but reports no change to the case data.
                Assert.True(Ok(dialog));
                Assert.False(dialog.sm_isCaseDataChanged);

                // A record key of only whitespace is refused, and the model keeps its old key.
                Field<TextBox>(dialog, "_textBoxRecordKey").Text = " ";
                Assert.False(Ok(dialog));
                Assert.Equal("A-1", caseModel.sm_recordKey);
            }
        }
    }
}
