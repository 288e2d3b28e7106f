using System;
using System.IO;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Files
{
    /// <summary>
    /// Import: a case file given to the program at its start is opened by the perspective's
    /// default opener (SM_SocialMapDefaultOpener).
    /// </summary>
    public class ImportJobsTests : IDisposable
    {
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-import-" + Guid.NewGuid() + ".socialmap");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void ACaseFileGivenAtTheStartIsOpenedByTheDefaultOpener()
        {
            string caseGuid;
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                caseGuid = session.NewCase("Familie Muster", "A-1").sm_guid;
                session.DropObject(new System.Drawing.Point(120, 90));
                session.AnswerFile(_file);
                session.Answer<SM_DialogCaseSave>(dialog =>
                {
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Case_Save_Local");
            }
            Assert.True(File.Exists(_file));

            // the start argument /f: names the file (a path of its own starting with "/" would be
            // read as a switch)
            using (PerspectiveSession session = PerspectiveSession.Start("/f:" + _file))
            {
                session.AssertNoUnexpectedDialogs();
                Assert.IsType<SocialMap.SocialMapPerspective2.Helper.SM_SocialMapDefaultOpener>(session.sm_mainPanel.sm_currentImporter);
                Assert.True(session.sm_mainPanel.sm_isCaseOpen);
                Assert.Equal(caseGuid, session.sm_mainPanel.sm_caseModel.sm_guid);
                Assert.Equal("Familie Muster", session.sm_mainPanel.sm_caseModel.sm_name);
                Assert.Single(session.sm_perspectiveData.sm_objektsData.sm_objekts);
            }
        }
    }
}
