/*
 * Drives SocialMapRemote against a session logged on to a network store at a temporary path. The
 * first test creates a case remotely, adds a person, saves it through the network save menu,
 * closes it, reopens it by the remote's case guid, and refills the collections to read the person
 * back. The second test checks that Remove and Dispose both take helpers and persons out of their
 * collection and out of the case's object list. Dispose deletes the store after each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Remote;
using SocialMap.Tests.Perspective.Jobs.Cases;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Remote
{
    /// <summary>
    /// The calls of SocialMapRemote, the perspective's interface for other programs: a new case,
    /// persons in it, a saved case opened again by its id, the collections filled from the case.
    /// </summary>
    public class RemoteJobsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own store file, which NetworkConnector logs the session on
        /// to.
        /// </summary>
        readonly string _store = Path.Combine(Path.GetTempPath(), "socialmap-remote-" + Guid.NewGuid() + ".socialmap");

        public void Dispose()
        {
            File.Delete(_store);
        }

        [Fact]
        public void ARemoteCaseWithAPersonIsSavedToTheNetworkAndOpenedAgainByItsId()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // the remote interface opens cases of a database by their id
                NetworkConnector.LoginOn(session, _store);
                // The remote is obtained for the running session's perspective, so its calls act
                // on that session's open case.
                SocialMapRemote remote = SocialMapRemote.GetInstance(session.sm_perspective);
                Assert.True(remote.IsSocialMapOpen);
                Assert.True(remote.NewCase("Familie Muster", "R-1"));
                // The remote's case guid must match the opened case model, because it is the key
                // used later to reopen the case.
                Assert.Equal(remote.sm_caseGuid, session.sm_mainPanel.sm_caseModel.sm_guid);

                // Add returns the new person's guid, which indexes the collection, and the person
                // is expected in the case objects at once.
                string mother = remote.PersonObjects.Add(SocialMapDefinedPersonObjects.Mother);
                remote.PersonObjects[mother].FirstName = "Anna";
                Assert.Contains(session.sm_perspectiveData.sm_objektsData.sm_objekts, objekt => objekt.sm_guid == mother);

                // The save dialog is accepted as it opens.
                session.Answer<SM_DialogCaseSave>(dialog =>
                {
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Case_Save_Network");
                session.Click("_ToolStripMenuItem_Project_Close");
                Assert.False(session.sm_mainPanel.sm_isCaseOpen);

                // Reopening goes through the remote by guid, not through a menu.
                remote.OpenCase(remote.sm_caseGuid);
                session.AssertNoUnexpectedDialogs();
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);
                // The collections are filled from the reopened case before counting; the person
                // then comes back at index 0 with the first name set before the save.
                remote.FillCollections();
                Assert.Equal(1, remote.PersonObjects.Count);
                Assert.Equal("Anna", remote.PersonObjects[0].FirstName);
            }
        }

        [Fact]
        public void HelpersAndPersonsOfARemoteCaseLeaveTheMapWhenTakenOffTheirListOrDisposed()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                NetworkConnector.LoginOn(session, _store);
                SocialMapRemote remote = SocialMapRemote.GetInstance(session.sm_perspective);
                Assert.True(remote.NewCase("Familie Muster", "R-2"));
                var objekts = session.sm_perspectiveData.sm_objektsData.sm_objekts;

                // one helper is taken off the list, the other one disposed
                string aunt = remote.Helper.Add(SocialMapDefinedHelper.HelperFeMale);
                string uncle = remote.Helper.Add(SocialMapDefinedHelper.HelperMale);
                // Remove takes a guid and leaves the other helper in the list and in the case
                // objects.
                remote.Helper.Remove(aunt);
                Assert.Equal(1, remote.Helper.Count);
                Assert.NotNull(remote.Helper[uncle]);
                Assert.Contains(objekts, objekt => objekt.sm_guid == uncle);
                // Disposing a collection item also takes it off its list, dropping the count to 0.
                remote.Helper[uncle].Dispose();
                Assert.Equal(0, remote.Helper.Count);

                // the same for the persons
                string mother = remote.PersonObjects.Add(SocialMapDefinedPersonObjects.Mother);
                string father = remote.PersonObjects.Add(SocialMapDefinedPersonObjects.Father);
                remote.PersonObjects.Remove(mother);
                Assert.Equal(1, remote.PersonObjects.Count);
                Assert.Contains(objekts, objekt => objekt.sm_guid == father);
                remote.PersonObjects[father].Dispose();
                Assert.Equal(0, remote.PersonObjects.Count);
                // None of the four guids may remain, so both Remove and Dispose must also delete
                // the object from the map.
                Assert.DoesNotContain(objekts, objekt => objekt.sm_guid == aunt || objekt.sm_guid == uncle
                    || objekt.sm_guid == mother || objekt.sm_guid == father);
                session.AssertNoUnexpectedDialogs();
            }
        }
    }
}
