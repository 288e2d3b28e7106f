using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.WorkArea
{
    /// <summary>
    /// The rules the work area jobs rest on: which pairs may be coupled and in which view, the
    /// generations of the genogram, undo of a move, the paste of a cut object, a group's members.
    /// </summary>
    public class WorkAreaRulesTests
    {
        [Fact]
        public void PairsMayBeCoupledOnceAndAHiddenLineIsShownAgainInsteadOfASecond()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                SM_RelationLineData lines = session.sm_perspectiveData.sm_relationLineData;

                Assert.False(lines.sm_creatable(paar[0], paar[0]).sm_drawable);
                SM_RelationDrawInformation first = lines.sm_creatable(paar[1], paar[0]);
                Assert.True(first.sm_drawable);
                // two persons of the eco map: an eco-map line only, no popup
                Assert.Equal(SM_ViewStyles.EcoMap, first.sm_viewStyle);

                WorkAreaJobsTests.DropOnto(paar[1], paar[0]);
                SM_RelationLine line = lines.sm_relationLines.Single();
                // the same pair in either direction has its line already
                Assert.False(lines.sm_creatable(paar[0], paar[1]).sm_drawable);

                lines.sm_setVisiblity(line, false);
                SM_RelationDrawInformation again = lines.sm_creatable(paar[0], paar[1]);
                Assert.True(again.sm_activedHiddenRelationLine);
                Assert.Same(line, again.sm_relationLineForActivation);
            }
        }

        [Fact]
        public void AutomaticGenogramPutsEachPersonOnTheGenerationOfItsTypeFromTopToBottom()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // Großvater, Mann, Sohn
                WorkAreaJobsTests.Drop(session, "6bc07937-6b8e-434b-aea6-2d5090c89660", new Point(100, 100));
                WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.MANN, new Point(300, 100));
                WorkAreaJobsTests.Drop(session, "9003fd9c-94ed-469a-85db-edae29769ff5", new Point(500, 100));
                session.Click("_ToolStripButton_View_Genogram");
                session.Click("_ToolStripButton_View_GenogramAutomatic");

                List<SM_Objekte> genogram = session.sm_perspectiveData.sm_objektsData.sm_objekts.FindAll(o => o.sm_viewStyle == SM_ViewStyles.Genogram);
                Assert.Equal(3, genogram.Count);
                Dictionary<string, SM_Objekte> byGeneration = genogram.ToDictionary(o => o.sm_generationLine.sm_generationResult.sm_generationData.sm_name);
                Assert.Equal("Großvater", byGeneration["grandparents"].sm_objectDrawingData.sm_text);
                Assert.Equal("Mann", byGeneration["parents"].sm_objectDrawingData.sm_text);
                Assert.Equal("Sohn", byGeneration["children"].sm_objectDrawingData.sm_text);
                Assert.True(byGeneration["grandparents"].sm_generationLine.Top < byGeneration["parents"].sm_generationLine.Top);
                Assert.True(byGeneration["parents"].sm_generationLine.Top < byGeneration["children"].sm_generationLine.Top);
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void UndoOfAMoveRestoresTheStoredLocationOfTheCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                DataRow row = session.sm_perspectiveData.sm_objektsData.sm_tableObjectsCase.Rows.Find(mann.sm_guid);
                Assert.Equal(new Point(200, 200), new Point((int)row["position_x"], (int)row["position_y"]));
                session.sm_workArea.sm_addActivatedElement(mann, false);
                session.sm_workArea.sm_moveSelectedObjekts(-30, 25);
                Assert.Equal(new Point(170, 225), new Point((int)row["position_x"], (int)row["position_y"]));
                session.sm_workArea.sm_commandManager.undoLastCommand();
                Assert.Equal(new Point(200, 200), new Point((int)row["position_x"], (int)row["position_y"]));
            }
        }

        [Fact]
        public void CutObjectWaitsHiddenForThePasteAndIsShownAgainOnItsOwnPage()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                session.sm_workArea.sm_addActivatedElement(mann, false);
                session.sm_mainPanel.Cut();
                Assert.Contains(mann, session.sm_perspectiveData.sm_objektsData.sm_objekts);
                Assert.False(mann.sm_visible);
                // a cut object may go back to its own page
                Assert.True(session.sm_mainPanel.CanPaste);
                session.sm_mainPanel.Paste();
                Assert.True(mann.sm_visible);
                Assert.False(mann.sm_savingIgnoreState);
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, mann.sm_parentTabpage);
            }
        }

        [Fact]
        public void GroupLosesTheMemberThatIsTakenOut()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                SM_ObjectsGroupsData groups = session.sm_perspectiveData.sm_objectsGroupsData;
                SM_ObjekteGroupDefinitionModel template = groups.sm_objektsGroupsDefinitions.First(d => d.sm_name == "group");
                SM_ObjekteGroupResult group = groups.sm_createGroupResult(template, paar.Cast<SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts.SM_SocialMapElementDraft>().ToList(), session.sm_workArea.sm_historyGuid);
                Assert.Equal(2, group.sm_objekte.Count);
                Assert.True(groups.sm_removeObjekt(group, paar[0]));
                Assert.Equal(new[] { paar[1] }, group.sm_objekte);
            }
        }
    }
}
